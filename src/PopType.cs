/// <summary>
/// Slots of CPopUpMold.mpPopupArray opened by name. The numbered slots the other callers open stay
/// as they are (0 settings, 1 garden, 2 fairy setting, 3 fairy shop, 4 quest, 5 yoga start,
/// 7 album, 8 webtoon, 10 new fairy).
/// </summary>
public enum PopType
{
    // The costume panel, CCosTumePanel.
    Cosmo_Info = 6,
    // The gem payment popup, CSkillLevelUpPanel.
    CatSkillLevelUp = 11,
}
