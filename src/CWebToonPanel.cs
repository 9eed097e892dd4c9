/*
 * Shows one outing's webtoon in a popup and grants that outing's fairy buff the first time it is
 * finished. Create swaps the saved background track (PlayerPrefs "MusicIndex") for the webtoon
 * track, fills texts from the popup language table, scrolls to the top and shows the reading
 * views. SetCut loads the cut images separately. On completion, a fairy that already has the buff
 * only closes the popup and restores the music. Otherwise the buff is stored, the views are
 * hidden, and a reward popup appears whose OK button closes the popup and restores the music.
 */
using UnityEngine;
using UnityEngine.UI;

public class CWebToonPanel : CMold
{
    /// <summary>
    /// Set in Create and used both as the outing row and as the fairy save-data slot.
    /// </summary>
    public int mFairIndex;

    public CPopUpMold mpPopUpMold;

    public Text mpTitle;
    public Text mpCompleteText;
    public GameObject mpBg;
    public GameObject mpTitleObj;
    public GameObject mpLine;
    public GameObject mpComplete;
    public GameObject mpCut;
    public Image[] mpCutArray;                          //웹툰 이미지들
    public Image[] mpCut_TextArray;                     //명상 원리 텍스트 이미지들
    public GameObject mpViewContent;

    public GameObject mpFairBuffPopup;
    public Text mpPopUptitle;
    public Text mpPopUpContent;
    public Text mpPopUpOk;

    public override void Create(int tIndex)
    {
        CBgmMgr.GetInst().Stop(PlayerPrefs.GetInt("MusicIndex"));
        CBgmMgr.GetInst().Play((int)EBGMINDEX.webtoon); //배경음 플레이
        mpFairBuffPopup.SetActive(false);
        mpTitle.text = (CGamePlayerMgr.GetInst().mOutingDataAns.outing[tIndex].title[CGamePlayerMgr.GetInst().mLanguageType]);
        mpCompleteText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[27];

        mpPopUptitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[28];
        mpPopUpContent.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[29];
        mpPopUpOk.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[2];

        // Keeps x and sets y and z to 0, so each opening starts at the top of the strip.
        mpViewContent.transform.localPosition = new Vector3(mpViewContent.transform.localPosition.x, 0);

        mpBg.SetActive(true);
        mpTitleObj.SetActive(true);
        mpLine.SetActive(true);
        mpComplete.SetActive(true);
        mpCut.SetActive(true);

        mFairIndex = tIndex;
    }

    //웹툰 설정
    public void SetCut(int tIndex)
    {
        for(int i = 0; i<mpCutArray.Length; i++)
        {
            // Resource paths are one-based: tIndex 0 and i 1 load "WebToon/1-2" and
            // "WebToon/1-2-text". mpCut_TextArray must be at least as long as mpCutArray.
            mpCutArray[i].sprite = Resources.Load<Sprite>("WebToon/" + (tIndex + 1) + "-" + (i + 1));

            mpCut_TextArray[i].sprite = Resources.Load<Sprite>("WebToon/" + (tIndex + 1) + "-" + (i + 1) + "-text");
        }
    }


    public void OnClickbtn_Complete()
    {
        // An mBuff above 1 means the buff was already granted, because the else branch stores 2. A
        // repeat read therefore only closes the popup.
        if(CGamePlayerMgr.GetInst().mFairySaveData[mFairIndex].mBuff > 1)
        {
            mpPopUpMold.Close();                                //완독할 시 창 닫음
            CBgmMgr.GetInst().Stop((int)EBGMINDEX.webtoon);
            CBgmMgr.GetInst().Play(PlayerPrefs.GetInt("MusicIndex")); //배경음 플레이
        }
        else
        {
            CGamePlayerMgr.GetInst().mFairySaveData[mFairIndex].mBuff = 2;


            mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpFairyPanel.SetFairyBarData(mFairIndex);
            mpBg.SetActive(false);
            mpTitleObj.SetActive(false);
            mpLine.SetActive(false);
            mpComplete.SetActive(false);
            mpCut.SetActive(false);
            mpFairBuffPopup.SetActive(true);
        }
       
    }


    public void OnClickbtn_PopUpOK()
    {
        CEffectMgr.GetInst().Play(19);
        CBgmMgr.GetInst().Stop((int)EBGMINDEX.webtoon);
        CBgmMgr.GetInst().Play(PlayerPrefs.GetInt("MusicIndex")); //배경음 플레이
        mpPopUpMold.Close();                                //완독할 시 창 닫음
    }
}
