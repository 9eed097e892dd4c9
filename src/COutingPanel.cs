/*
 * Drives a list of outing bars, with each index shared across mpOutingData, the player manager's
 * save arrays and the outing and fairy tables. Create fills each bar's texts and sets its state.
 * SetOutingData puts a bar into one of three states: opened, unlockable or locked. OnClickbtn_Get
 * marks an outing opened and saves outing and fairy data as JSON unless in test mode. It then
 * refreshes the matching outing and fairy bars, opens a popup and sets the webtoon cut.
 */
using UnityEngine;
using UnityEngine.UI;

public class COutingPanel : CMold
{
    public CMainBottomPanel mpMainBottomPanel;

    /// <summary>
    /// SetOutingDataList reads the outing and fairy tables at every index up to this array's
    /// length, so those tables must be at least this long.
    /// </summary>
    public CPublicBarData[] mpOutingData;

    public override void Create()
    {
        SetOutingDataList();
    }

    public void OnClickbtn_Album()
    {
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();//씬 팝업창 오픈
        // Open is called on the popup at slot 7 before Create, the same order used for slot 8
        // below.
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[7].Open();

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[7].Create();
    }

    public void OnClickbtn_Get(int tIndex)
    {
        // The flag is set before saving so the JSON below includes it, and before SetOutingData so
        // the bar shows the opened state.
        CGamePlayerMgr.GetInst().mOutingSaveData[tIndex].mIsOpen = true;

        // In test mode the change stays in memory only.
        if (!CGamePlayerMgr.GetInst().mIsTestMode)
        {
            //31. outing저장
            if (CGamePlayerMgr.GetInst().mOutingSaveData != null)
            {
                PlayerPrefs.SetString("OutingSaveData", JsonHelper.ToJson<COutingSaveData>(CGamePlayerMgr.GetInst().mOutingSaveData));
            }

            //32. fairy저장
            if (CGamePlayerMgr.GetInst().mFairySaveData != null)
            {
                PlayerPrefs.SetString("FairySaveData", JsonHelper.ToJson<CUnit>(CGamePlayerMgr.GetInst().mFairySaveData));
            }
        }

        // Only this index is refreshed; other bars keep their current state.
        SetOutingData(tIndex);
        mpMainBottomPanel.mpFairyPanel.SetFairyBarData(tIndex);

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();//씬 팝업창 오픈
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[8].Open();

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[8].Create(tIndex);

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpWebToonPanel.SetCut(tIndex);// 웹툰 컷 연결
    }

    public void SetOutingData(int tIndex)
    {
        if (CGamePlayerMgr.GetInst().mOutingSaveData[tIndex].mIsOpen)
        {
            mpOutingData[tIndex].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[13];
            mpOutingData[tIndex].mpHold.gameObject.SetActive(false);// 잠금바 꺼주기
            // The button stays visible but cannot be tapped; the unlockable branch shows it again
            // without changing interactable.
            mpOutingData[tIndex].mpBtn.interactable = false;//버튼 비활성화
        }
        else if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsOpen && CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mLevel >= CGamePlayerMgr.GetInst().mOutingDataAns.outing[tIndex].Open0
            && CGamePlayerMgr.GetInst().mGarden.mLevel >= CGamePlayerMgr.GetInst().mOutingDataAns.outing[tIndex].Open1)
        {
            // Reached only when the outing is not yet opened and the fairy at the same index is
            // open. The fairy's level must be at least Open0 and the garden level at least Open1.
            // For example, Open0 = 5 and Open1 = 3 need fairy Lv. 5 and garden Lv. 3.
            mpOutingData[tIndex].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[12];
            mpOutingData[tIndex].mpHold.gameObject.SetActive(false);// 잠금바 꺼주기
            mpOutingData[tIndex].mpBtn.gameObject.SetActive(true);
        }
        else
        {
            mpOutingData[tIndex].mpBtn.gameObject.SetActive(false);
            mpOutingData[tIndex].mpHold.gameObject.SetActive(true);//잠금바
        }
    }

    public void SetOutingDataList()
    {
        for (int i = 0; i < mpOutingData.Length; i++)
        {
            mpOutingData[i].mpTitle.text = CGamePlayerMgr.GetInst().mOutingDataAns.outing[i].title[CGamePlayerMgr.GetInst().mLanguageType];
            // The first line shows Open1 and the second shows Open0, the two thresholds checked in
            // SetOutingData.
            mpOutingData[i].mpDec.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[10] + " Lv. " + CGamePlayerMgr.GetInst().mOutingDataAns.outing[i].Open1
                + "\n" + CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[i].title[CGamePlayerMgr.GetInst().mLanguageType] + "  Lv. " + CGamePlayerMgr.GetInst().mOutingDataAns.outing[i].Open0;
            SetOutingData(i);
        }
    }
}
