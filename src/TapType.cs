/// <summary>
/// Phase of a tap passed to CMeditationPanel.Skill_1Tap; a finished tap (End) is the one that
/// counts toward the Tap skill.
/// </summary>
public enum TapType
{
    Start = 0,
    End = 1,
}
