/// <summary>
/// What CSkillLevelUpPanel is opened to pay for; cast to int it is that panel's mType.
/// </summary>
public enum PaymentType
{
    // A meditation skill level-up (mType 0).
    Cat = 0,
    // The meditation skill charge, bought once with gems (mType 2).
    Common = 2,
}
