/*
 * Popup that starts a yoga session for the index stored by SetIndex. The session is paid either by
 * a rewarded ad (request type 2) or by one token from mToken[0], whose count Create shows. The
 * token path blocks input on the yoga panel, disables the exit button, spends the token and starts
 * the session before closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CYogaStart : CMold
{
    public CPopUpMold mpPopUpMold;
    private int mIndex;

    public Text mpContent;
    public Text mpCurrentToken;

    public Text mpAdText;
    public Text mpTokenText;

    public override void Create()
    {
        mpContent.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[18];
        mpCurrentToken.text = "( " + CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[19] + " : "+ CGamePlayerMgr.GetInst().mToken[0] +" )";

        mpAdText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[20];
        mpTokenText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[21];
    }

    public void SetIndex(int tIndex)
    {
        mIndex = tIndex;
    }

    public void OnClickbtn_Ad()
    {
        mpPopUpMold.mpMainScene.mpUnityAds.ShowRewardedAd(2, mIndex);
        
    }

    public void OnClickbtn_ToKen()
    {
        // With no tokens, nothing happens and the popup stays open.
        if(CGamePlayerMgr.GetInst().mToken[0] > 0)
        {
            mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.mpNoTouchPanel.SetActive(true);
            mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomBtn.mpExitBtn.enabled = false;

            CGamePlayerMgr.GetInst().mToken[0]--;

            mpPopUpMold.mpMainScene.mpMainMold.PlayYoga(mIndex);
            mpPopUpMold.Close();
        }
      
    }
}
