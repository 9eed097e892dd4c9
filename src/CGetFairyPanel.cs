/*
 * Shows the popup for a newly obtained fairy: Create plays a sound, fills the title, name and
 * description in the current language, and places a copy of that fairy's object under mpFairy.
 */
using UnityEngine;
using UnityEngine.UI;


public class CGetFairyPanel : CMold
{
    public CPopUpMold mpPopUpMold;
    public Text mpTitle;

    public Transform mpFairy;
    public Text mpFairyName;
    public Text mpContent;
    private CFairyObj mpFairyObj;

    public override void Create(int tIndex)
    {
        CEffectMgr.GetInst().Play(32);
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[30];
        mpFairyName.text = CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[tIndex].title[CGamePlayerMgr.GetInst().mLanguageType];
        mpContent.text = CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[tIndex].Script[CGamePlayerMgr.GetInst().mLanguageType];

        // Any earlier copy is destroyed first so only one preview exists; the new one sits at the
        // local origin at unit scale, and animator speed 0 holds it still.
        if (mpFairyObj != null)
        {
            Destroy(mpFairyObj.gameObject);
        }
        mpFairyObj = Instantiate(mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.mFairyObjArray[tIndex],mpFairy);
        mpFairyObj.transform.localPosition = new Vector3(0, 0, 0);
        mpFairyObj.transform.localScale = new Vector3(1, 1, 1);
        mpFairyObj.Create(tIndex);
        mpFairyObj.gameObject.SetActive(true);
        mpFairyObj.mpAnimator.speed = 0;

    }

    public void OnClickbtn_Close()
    {
        // The preview is removed before the popup group closes.
        if (mpFairyObj != null)
        {
            Destroy(mpFairyObj.gameObject);
        }
        mpPopUpMold.Close();
    }
}
