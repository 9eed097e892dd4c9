/*
 * Drives the fairy list panel. Each row of mpFairyBarData shows one fairy from the shared
 * CGamePlayerMgr data as locked, ready to get, or owned with its level, income, next income gain
 * and level-up price. Create first sets each row's buttons and price through FairyBarDataChange,
 * then titles and income through SetFairyBarData. Getting or levelling a fairy changes its save
 * data and then redraws the same row through those methods. Large numbers are divided by 1000 per
 * step and the unit label moves that many entries along mTotalHealList; Auto_sCale is called first
 * whenever that lookup reaches or passes the list's last entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]

public class CFairyPanel : CMold
{
    public CMainBottomPanel mpMainBottomPanel;

    /// <summary>
    /// One row per fairy: row i lines up with mFairyDataAns.Fairy[i] and mFairySaveData[i], so both
    /// lists must be at least as long as this array.
    /// </summary>
    public CPublicBarData[] mpFairyBarData;

    /// <summary>
    /// True while the level-up button is held. AutoLevelUp checks it after every wait, so clearing
    /// it ends the loop without another purchase.
    /// </summary>
    bool mIsLevelUp;
    /// <summary>
    /// Handle of the running AutoLevelUp, kept so a new press stops the old loop first and only one
    /// loop buys at a time.
    /// </summary>
    Coroutine co_Start_AutoLevelUp;
    public void OnClicibtn_LevelUpOn(int tIndex)
    {
        mIsLevelUp = true;
        if(co_Start_AutoLevelUp != null)
        {
            StopCoroutine(co_Start_AutoLevelUp);
        }
        co_Start_AutoLevelUp = StartCoroutine(AutoLevelUp(tIndex));
    }
    public void OnClicibtn_LevelUpOff()
    {
        mIsLevelUp = false;
    }
    /// <summary>
    /// Buys one level at once, then another after every 0.2 seconds (0.05 in test mode) while
    /// mIsLevelUp stays true. Holding for one second in normal mode gives the first buy plus five
    /// more.
    /// </summary>
    IEnumerator AutoLevelUp(int tIndex)
    {
        while (mIsLevelUp)
        {
            OnClickbtn_LevelUp(tIndex);
            if (CGamePlayerMgr.GetInst().mIsTestMode)
            {
                yield return new WaitForSeconds(0.05f);

            }
            else
            {
                yield return new WaitForSeconds(0.2f);

            }
        }
        yield return null;
    }
    public override void Create()
    {
        // Row state and price text first, then titles, income and level text; the two passes write
        // different parts of each row.
        FairyBarDataChangeList();
        SetFairyBarDataList();
    }
    public void SetFairyBarDataList()
    {
        for(int i = 0; i < mpFairyBarData.Length; i++)
        {
            mpFairyBarData[i].mpTitle.text = CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[i].title[CGamePlayerMgr.GetInst().mLanguageType];
            SetFairyBarData(i);
        }
    }
    
    //기능 : 버튼 (요정 획득)
    public void OnClickbtn_GetFairy(int tIndex)
    {
        // Does nothing unless the player's mHeal level has reached this fairy's Open level, the
        // same test FairyBarDataChange uses to show the Get button.
        if(CGamePlayerMgr.GetInst().mHeal.mLevel >= CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[tIndex].Open)
        {
            CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsOpen = true;
            CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsActive = true;
            // Opens the popup layer with popup slot 10 built for this fairy, then builds the
            // fairy's object in the main panel.
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[10].Open();
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[10].Create(tIndex);
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.mFairyObjArray[tIndex].Create(tIndex);
            mpFairyBarData[tIndex].mpLevel.gameObject.SetActive(true);
            mpFairyBarData[tIndex].mpGetBtn.gameObject.SetActive(false);
            // Raises quest slot 5's counter before Q_Fairy, which only compares that counter with
            // its goal and does not count by itself.
            CGamePlayerMgr.GetInst().mQuestSaveData[5].mCurrentValue++;
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Fairy();

            #region 획득시 이후 레벨업 가격 계산
            // Price is mCount * (6 * (mLevel - 1) + 200), split into groups of three digits.
            // mCount 10 at level 1 gives 2000: mPrice[1] = 2, mPrice[0] = 0, mUpIndex = mIndex +
            // 1. For 1,234,567 the loop runs twice and ends with mPrice[1] = 1, mPrice[0] = 234,
            // mUpIndex = mIndex + 2, so mPrice keeps the two leading groups and mUpIndex the unit.
            int tempLevel = CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mLevel - 1;
            long LevelUpValue = (long)(CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCount * (tempLevel * 6d + 200d));
            CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mUpIndex = CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex;
            if (LevelUpValue >= 1000)
            {
                while (LevelUpValue >= 1000)
                {
                    CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mPrice[1] = LevelUpValue / 1000;
                    CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mPrice[0] = LevelUpValue % 1000;
                    LevelUpValue = LevelUpValue / 1000;
                    CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mUpIndex = CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mUpIndex + 1;
                }
            }
            else
            {
                CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mPrice[0] = LevelUpValue;
            }
            #endregion

            #region 획득시 보유 수입 계산
            // Below 1000 the raw mCount is shown with the unit at mIndex; from 1000 it is divided
            // only once, so mCount 2500 shows 2.50 with the unit at mIndex + 1. SetFairyBarData
            // divides repeatedly instead.
            if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCount >= 1000)
            {
                if(CGamePlayerMgr.GetInst().mTotalHealList.Length-1 <= CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex + 1)
                {
                    mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
                }
                mpFairyBarData[tIndex].mpDec.text = (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCount * 0.001).ToString("##0.00") +" "+ CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex +1].mType ;
            }
            else
            {
                mpFairyBarData[tIndex].mpDec.text = CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCount +" "+ CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex ].mType;
            }
            #endregion

            FairyBarDataChange(tIndex);
        }
    }
    /// <summary>
    /// One purchase through mpCalculation.Buy with amount 1, then the row and the matching outing
    /// entry are redrawn from the updated save data; AutoLevelUp calls this repeatedly.
    /// </summary>
    public void OnClickbtn_LevelUp(int tIndex)
    {
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Buy(CGamePlayerMgr.GetInst().mFairySaveData[tIndex], 1);
        FairyBarDataChange(tIndex);
        SetFairyBarData(tIndex);
        mpMainBottomPanel.mpOutingPanel.SetOutingData(tIndex);
    }
    /// <summary>
    /// Owned rows hide the hold cover, show the level-up button and write the income gain and
    /// price. Unowned rows show the Get button once the mHeal level reaches Open, otherwise the
    /// hold cover with the required level.
    /// </summary>
    public void FairyBarDataChange(int tIndex)
    {
        if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsOpen)
        {
            mpFairyBarData[tIndex].mpHold.gameObject.SetActive(false);
            mpFairyBarData[tIndex].mpBtnImg.SetActive(true);
            mpFairyBarData[tIndex].mpGetBtn.gameObject.SetActive(false);
            #region 획득시 상승 수입 계산
            // Gain from one more level is mCount * mFormula2 - mCount. With mCount 20000 and
            // mFormula2 1.1 that is about 2000, which the loop turns into 2.00 with the unit one
            // entry above mIndex; a gain of 150 prints as 150 with the unit at mIndex.
            float tempNum = CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCount * mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mFormula2 - CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCount;
            int tempIndex = 0;
            if (tempNum >= 1000)
            {
                while (tempNum >= 1000)
                {
                    tempNum = (float)((double)tempNum * 0.001);
                    tempIndex++;
                }
                if(CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex + tempIndex)
                {
                    mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
                }
                mpFairyBarData[tIndex].mpAdd.text = " + "+tempNum.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex + tempIndex].mType + CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[15];
            }
            else
            {
                mpFairyBarData[tIndex].mpAdd.text =  " + " + ((int)tempNum).ToString()  + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex ].mType + CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[15];
            }
            #endregion
            #region 레벨업 가격 계산
            // With a thousands group the text is the leading group, a dot and the first two digits
            // of the zero-padded lower group, with the unit at mUpIndex: 1 and 234 show 1.23, 1
            // and 5 show 1.00. Otherwise the whole value with the unit at mIndex.
            if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mPrice[1] != 0)
            {
                mpFairyBarData[tIndex].mpAccount.text = CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mPrice[1] + "." + CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mPrice[0].ToString("000").Substring(0,2) +" " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mUpIndex].mType;

            }
            else
            {
                mpFairyBarData[tIndex].mpAccount.text = CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mPrice[0] + " "+ CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIndex ].mType;
            }
            #endregion
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mHeal.mLevel >= CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[tIndex].Open)
            {
                mpFairyBarData[tIndex].mpGetText.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[9];
                mpFairyBarData[tIndex].mpHold.gameObject.SetActive(false);
                mpFairyBarData[tIndex].mpGetBtn.gameObject.SetActive(true);
            }
            else
            {
                mpFairyBarData[tIndex].mpHold.gameObject.SetActive(true);
                mpFairyBarData[tIndex].mpGetText.text = string.Empty;
                mpFairyBarData[tIndex].mpHoldText.text = "Lv. " + CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[tIndex].Open.ToString();
                mpFairyBarData[tIndex].mpGetBtn.gameObject.SetActive(false);
            }
            mpFairyBarData[tIndex].mpBtnImg.SetActive(false);
        }
    }
    /// <summary>
    /// Owned fairies show mCount divided by 1000 as often as needed, so 2,500,000 shows 2.50 with
    /// the unit at mIndex + 2; mpDec2 repeats that figure with a plus sign only while mBuff is
    /// above 1. Locked fairies show the table's base Value, divided once if 1000 or more, and a
    /// fixed Lv. 1.
    /// </summary>
    public void SetFairyBarData(int ti)
    {
        if (CGamePlayerMgr.GetInst().mFairySaveData[ti].mIsOpen)
        {
            float tempV = 0;
            tempV = CGamePlayerMgr.GetInst().mFairySaveData[ti].mCount;
            if (tempV >= 1000)
            {
                int tempIndex = 0;
                while (tempV >= 1000)
                {
                    tempV = (float)((double)tempV * 0.001);
                    tempIndex++;
                }
                if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mFairySaveData[ti].mIndex + tempIndex)
                {
                    mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
                }

                mpFairyBarData[ti].mpDec.text = tempV.ToString("##0.00") +" "+ CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[ti].mIndex + tempIndex].mType;
                if (CGamePlayerMgr.GetInst().mFairySaveData[ti].mBuff > 1)
                {
                    mpFairyBarData[ti].mpDec2.text = "+ "+tempV.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[ti].mIndex + tempIndex].mType ;

                }
                else
                {
                    mpFairyBarData[ti].mpDec2.text = string.Empty;
                }
            }
            else
            {
                mpFairyBarData[ti].mpDec.text = CGamePlayerMgr.GetInst().mFairySaveData[ti].mCount +" "+ CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[ti].mIndex ].mType;
                if (CGamePlayerMgr.GetInst().mFairySaveData[ti].mBuff > 1)
                {
                    mpFairyBarData[ti].mpDec2.text = "+ "+CGamePlayerMgr.GetInst().mFairySaveData[ti].mCount+" "+ CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairySaveData[ti].mIndex ].mType;
                }
                else
                {
                    mpFairyBarData[ti].mpDec2.text = string.Empty;
                }
            }
            mpFairyBarData[ti].mpLevel.text = "Lv. " + CGamePlayerMgr.GetInst().mFairySaveData[ti].mLevel;
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[ti].Value >= 1000)
            {
                if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[ti].Index + 1)
                {
                    mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
                }
                mpFairyBarData[ti].mpDec.text = (CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[ti].Value * 0.001).ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[ti].Index + 1].mType; 
            }
            else
            {
                mpFairyBarData[ti].mpDec.text = CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[ti].Value +" "+ CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[ti].Index].mType;
            }
            mpFairyBarData[ti].mpLevel.text = "Lv. 1";
        }
    }
    public void FairyBarDataChangeList()
    {
        for (int i = 0; i < mpFairyBarData.Length; i++)
        {
            FairyBarDataChange(i);
        }
    }

    /// <summary>
    /// Both footer buttons play effect 14, open the popup layer and then open and build one entry
    /// of mpPopupArray: slot 2 here, slot 3 for the shop.
    /// </summary>
    public void OnClickbtn_FairySetting()
    {
        CEffectMgr.GetInst().Play(14);
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[2].Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[2].Create();

    }
    public void OnClickbtn_FairyShop()
    {
        CEffectMgr.GetInst().Play(14);
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[3].Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[3].Create();
    }
}
