/*
 * Fills the album popup with a localized title and goal count, then each slot's title and its
 * locked or unlocked state from saved outing data. Unlocked slots are counted for the acquired and
 * remaining labels. A slot click opens the webtoon panel on that slot's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CAlbumPanel : CMold
{
    public Text mpTitle;
    public Text mpGoal;
    public Text mpGet;
    public Text mpNotAcquired;
    public CAlbum[] mpAlbumArray;
    public CPopUpMold mpPopUpMold;
    public override void Create()
    {
        CEffectMgr.GetInst().Play(14);
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[23];
        mpGoal.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[15] + mpAlbumArray.Length;
        int tGet = 0;
        // Slot i, outing entry i and save entry i are matched by position, so both data lists need
        // at least as many entries as mpAlbumArray.
        for(int i=0;i<mpAlbumArray.Length;i++)
        {
            mpAlbumArray[i].mpTitle.text=CGamePlayerMgr.GetInst().mOutingDataAns.outing[i].title[CGamePlayerMgr.GetInst().mLanguageType];
            if(CGamePlayerMgr.GetInst().mOutingSaveData[i].mIsOpen == true)
            {
                mpAlbumArray[i].mpAlbumBtn.enabled = true;
                mpAlbumArray[i].mpIcon.gameObject.SetActive(true);
                mpAlbumArray[i].mpHold.gameObject.SetActive(false);
                tGet++;
            }
            else{
                mpAlbumArray[i].mpAlbumBtn.enabled = false;
                mpAlbumArray[i].mpIcon.gameObject.SetActive(false);
                mpAlbumArray[i].mpHold.gameObject.SetActive(true);
            }
            // These labels are rewritten on every pass, so they end with the final count: with 10
            // slots and 3 open, acquired shows 3 and remaining shows 7.
            mpGet.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[16] + tGet;
            mpNotAcquired.text =CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[17]+((mpAlbumArray.Length-tGet))+string.Empty;
        }
    }
    public void OnClickbtn_WebToonView(int tIndex)
    {
        mpPopUpMold.mpWebToonPanel.Open();
        mpPopUpMold.mpWebToonPanel.Create(tIndex);
        mpPopUpMold.mpWebToonPanel.SetCut(tIndex);
    }
}
