/// <summary>
/// Effect sound indexes grouped by kind; each value is the index of its own source in the scene's
/// effect bundle (CEffectMgr).
/// </summary>
public class CEffectMgrEnum
{
    public class eSfxList
    {
        // The reward box opening in CBoxPanel.
        public const int MGSE_3D_Box_Open = 41;
    }
}
