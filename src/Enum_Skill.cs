/// <summary>
/// Meditation skill slots; cast to int they index mSkillSaveData, mMeditationSkillAns.skill and the
/// skill buttons.
/// </summary>
public enum Enum_Skill
{
    Tap = 0,
    LightningClicker = 1,
    AutoClicker = 2,
    UnityAds = 3,
}
