/// <summary>
/// Effect sounds of the level-up rules in CCalculation; cast to int, each value is the index of its
/// own source in the scene's effect bundle (CEffectMgr).
/// </summary>
public enum EffectSoundList
{
    LevelUp = 44,
}
