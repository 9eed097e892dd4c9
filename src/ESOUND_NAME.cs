/// <summary>
/// Settings panel sounds; cast to int, each value is the index of its own source in the scene's
/// effect bundle (CEffectMgr).
/// </summary>
public enum ESOUND_NAME
{
    touch = 42,
    delete_gard = 43,
}
