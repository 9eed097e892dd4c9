/*
 * Labels one bottom tab from the language table, using the index its parent assigns. Create writes
 * to mpText, which Start fills from the first Text found on this object or its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMainBottomData : CMold
{
    public int mIndex;
    public Text mpText;
    public Image mOn;

    void Start()
    {
        mpText = gameObject.GetComponentInChildren<Text>();
    }

    public override void Create()
    {
        mpText.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[mIndex];
    }
}
