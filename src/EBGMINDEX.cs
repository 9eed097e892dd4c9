/// <summary>
/// Music played outside the player's music list; cast to int it indexes the scene's music bundle
/// (CBgmMgr). The list's tracks use 0 to 3 and 6 on (see CMuSicMold), and 4 is the prologue's
/// track (CPrologMold), so the webtoon's track is 5.
/// </summary>
public enum EBGMINDEX
{
    webtoon = 5,
}
