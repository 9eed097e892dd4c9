/// <summary>
/// Effect sounds played by name from CMeditationPanel. Each value is the index of its own source in
/// the scene's effect bundle (CEffectMgr), after the indexes the code plays by number (0 to 33).
/// </summary>
public class SfxItem
{
    public const int UI_Clik_1 = 34;
    public const int Skill_1 = 35;
    public const int Skill_2 = 36;
    public const int Skill_3 = 37;
    public const int Skill_4 = 38;
    public const int Skill_5 = 39;
    public const int Heal_4 = 40;
}
