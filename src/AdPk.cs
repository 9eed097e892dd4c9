/// <summary>
/// Reward types passed to CUnityAds.ShowRewardedAd; they match the mType cases of its result
/// handler (0 meditation skill, 1 shop gems, 2 yoga start).
/// </summary>
public class AdPk
{
    // Resets the chosen meditation skill through CMeditationPanel.SetAD.
    public const int Meditation_Skill = 0;
}
