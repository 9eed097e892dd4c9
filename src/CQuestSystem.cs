/*
 * Updates quest progress in CGamePlayerMgr.mQuestSaveData and lights the mpNew marker in the top
 * UI when a quest reaches its goal. DayEvent advances slots 0 to 2 once per calendar day, using
 * the yyyyMMdd date stored in PlayerPrefs under toDay. Each Q_ method handles one later slot and
 * skips it once mIsComPlete is set: some add one and clamp at the goal, others only compare a
 * counter other code raises, as CFairyPanel does for slot 5 before Q_Fairy. Reaching a goal clears
 * mIsGet.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CQuestSystem : MonoBehaviour
{
    public CMainMold mpMainMold;

    public CQuestPanel mpQuestPanel;

    public void DayEvent()
    {
        // Dates are compared as yyyyMMdd integers, which sort in calendar order.
        // PlayerPrefs.GetInt gives 0 for a missing key, so the very first call also counts as a
        // new day.
        int Today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
        if (PlayerPrefs.GetInt("toDay") < Today)
        {
            // Slot 0 has mIsGet cleared on every new day, and its counter rises by one per day
            // until it reaches mValue.
            CGamePlayerMgr.GetInst().mQuestSaveData[0].mIsGet = false;
            mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            if (CGamePlayerMgr.GetInst().mQuestSaveData[0].mValue > CGamePlayerMgr.GetInst().mQuestSaveData[0].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[0].mCurrentValue++;
            }
            //숙제퀘스트는 값이 동일 하여야 하므로 어제 풀인지도 체크해서 풀 은 아닐땐 초기화 시킵니다.
            int YesterDay = int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            // Slot 1 counts consecutive days. It advances only if the last recorded day was
            // yesterday, or if it has not started yet. After a missed day a run not yet complete
            // starts again at 1, today.
            if (YesterDay == PlayerPrefs.GetInt("toDay") || CGamePlayerMgr.GetInst().mQuestSaveData[1].mCurrentValue == 0)
            {
                // When the streak reaches mValue, mIsGet is cleared; with mValue 7 the seventh day
                // in a row does it.
                if (CGamePlayerMgr.GetInst().mQuestSaveData[1].mValue > CGamePlayerMgr.GetInst().mQuestSaveData[1].mCurrentValue)
                { 
                    
                    CGamePlayerMgr.GetInst().mQuestSaveData[1].mCurrentValue++;
                    if (CGamePlayerMgr.GetInst().mQuestSaveData[1].mValue == CGamePlayerMgr.GetInst().mQuestSaveData[1].mCurrentValue)
                    {
                        CGamePlayerMgr.GetInst().mQuestSaveData[1].mIsGet = false;
                    }
                }
            }
            else if (CGamePlayerMgr.GetInst().mQuestSaveData[1].mValue > CGamePlayerMgr.GetInst().mQuestSaveData[1].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[1].mCurrentValue = 1;
            }

            Debug.Log(CGamePlayerMgr.GetInst().mQuestSaveData[2].mValue);
            // Slot 2 rises by one per new day whether or not days were missed, and clears mIsGet
            // on the day it reaches mValue.
            if (CGamePlayerMgr.GetInst().mQuestSaveData[2].mValue > CGamePlayerMgr.GetInst().mQuestSaveData[2].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[2].mCurrentValue++;
                if (CGamePlayerMgr.GetInst().mQuestSaveData[2].mValue == CGamePlayerMgr.GetInst().mQuestSaveData[2].mCurrentValue)
                {
                    CGamePlayerMgr.GetInst().mQuestSaveData[2].mIsGet = false;
                }
            }
            // In test mode the date is not saved, so every DayEvent call counts as a new day.
            if (!CGamePlayerMgr.GetInst().mIsTestMode)
            {
                PlayerPrefs.SetInt("toDay", Today);
            }
        }
    }

    public void SetMainMold(CMainMold tpMainMold)
    {
        mpMainMold = tpMainMold;
    }
    /// <summary>
    /// Check only: the Meditation counter is raised elsewhere. While it is at or above mValue and
    /// the quest is not complete, each call clears mIsGet again.
    /// </summary>
    public void Q_Meditation()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[(int)QuestType.Meditation].mIsComPlete && CGamePlayerMgr.GetInst().mQuestSaveData[(int)QuestType.Meditation].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[(int)QuestType.Meditation].mCurrentValue)
        {
            CGamePlayerMgr.GetInst().mQuestSaveData[(int)QuestType.Meditation].mIsGet = false;
            mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
        }
    }
    /// <summary>
    /// Check only, for slot 4.
    /// </summary>
    public void Q_Garden()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[4].mIsComPlete)
        {
            if (CGamePlayerMgr.GetInst().mQuestSaveData[4].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[4].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[4].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Check only, for slot 5; CFairyPanel.OnClickbtn_GetFairy raises the counter before calling
    /// this.
    /// </summary>
    public void Q_Fairy()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[5].mIsComPlete)
        {
            if (CGamePlayerMgr.GetInst().mQuestSaveData[5].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[5].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[5].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Check only, for slot 6.
    /// </summary>
    public void Q_Cos()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[6].mIsComPlete)
        {
            if (CGamePlayerMgr.GetInst().mQuestSaveData[6].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[6].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[6].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Counts one clear, then clamps at mValue so the counter never passes the goal; with mValue 3
    /// the third call and every later one leave 3 and clear mIsGet again, until mIsComPlete is set.
    /// </summary>
    public void Q_YogaClear()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[7].mIsComPlete)
        {
            CGamePlayerMgr.GetInst().mQuestSaveData[7].mCurrentValue++;
            if (CGamePlayerMgr.GetInst().mQuestSaveData[7].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[7].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[7].mCurrentValue = CGamePlayerMgr.GetInst().mQuestSaveData[7].mValue;
                CGamePlayerMgr.GetInst().mQuestSaveData[7].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same count-and-clamp as Q_YogaClear for slot 8; Q_Skill and Q_AD do the same for slots 9 and
    /// 11.
    /// </summary>
    public void Q_Tap()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[8].mIsComPlete)
        {
            CGamePlayerMgr.GetInst().mQuestSaveData[8].mCurrentValue++;
            if (CGamePlayerMgr.GetInst().mQuestSaveData[8].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[8].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[8].mCurrentValue = CGamePlayerMgr.GetInst().mQuestSaveData[8].mValue;
                CGamePlayerMgr.GetInst().mQuestSaveData[8].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
    public void Q_Skill()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[9].mIsComPlete)
        {
            CGamePlayerMgr.GetInst().mQuestSaveData[9].mCurrentValue++;
            if (CGamePlayerMgr.GetInst().mQuestSaveData[9].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[9].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[9].mCurrentValue = CGamePlayerMgr.GetInst().mQuestSaveData[9].mValue;
                CGamePlayerMgr.GetInst().mQuestSaveData[9].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Check only, for slot 10; its counter is raised elsewhere.
    /// </summary>
    public void Q_Yomi()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[10].mIsComPlete)
        {
            if (CGamePlayerMgr.GetInst().mQuestSaveData[10].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[10].mCurrentValue)
            { 
                CGamePlayerMgr.GetInst().mQuestSaveData[10].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
    public void Q_AD()
    {
        if (!CGamePlayerMgr.GetInst().mQuestSaveData[11].mIsComPlete)
        {
            CGamePlayerMgr.GetInst().mQuestSaveData[11].mCurrentValue++;
            if (CGamePlayerMgr.GetInst().mQuestSaveData[11].mValue <= CGamePlayerMgr.GetInst().mQuestSaveData[11].mCurrentValue)
            {
                CGamePlayerMgr.GetInst().mQuestSaveData[11].mCurrentValue = CGamePlayerMgr.GetInst().mQuestSaveData[11].mValue;
                CGamePlayerMgr.GetInst().mQuestSaveData[11].mIsGet = false;
                mpQuestPanel.mpPopUpMold.mpMainScene.mpMainTopUIMold.mpNew.SetActive(true);
            }
        }
    }
}
