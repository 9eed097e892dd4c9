/*
 * Shows and grants a connection reward based on the current heal count. Create scales that count,
 * formats it into a unit from the total heal list and stores the amount in tTempHeal.
 * OnClickbtn_Get adds that stored amount to the list, so Create must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CConnect_RewardPanel : CMold
{
    public CPopUpMold mpPopUpMold;
    public Text mpTitle, mpContent, mpCOntent2, mpGetBtn;
    /// <summary>
    /// Reward amount set by Create and granted by OnClickbtn_Get, counted in the unit at
    /// mHeal.mIndex.
    /// </summary>
    long tTempHeal;
    public override void Create(int tIndex)
    {
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[24];
        mpContent.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[25];
        mpGetBtn.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[26];

        
        tTempHeal = CGamePlayerMgr.GetInst().mHeal.mCount;
        int tTempIndex = CGamePlayerMgr.GetInst().mHeal.mIndex;
        // Index 0 multiplies by 2000 and index 1 by 3000; any other index leaves the reward equal
        // to the heal count.
        switch(tIndex)
        {
            case 0:
                tTempHeal = tTempHeal * 2000;
            break;
            case 1:
                tTempHeal = tTempHeal * 3000;
            break;
        }
        float tempCount = tTempHeal;
        // Each division by 1000 moves one unit up the list: a count of 5 with index 0 gives 10000,
        // shown as 10.00 with the unit at mHeal.mIndex + 1.
        while(tempCount >= 1000)
        {
            tempCount = tempCount/1000;
            tTempIndex++;
        }
        // When the unit index reaches or passes the last list entry, Auto_sCale is called before
        // the list is read at that index.
        if(CGamePlayerMgr.GetInst().mTotalHealList.Length-1 <= tTempIndex)
        {
            mpPopUpMold.mpMainScene.mpCalculation.Auto_sCale();
        }
        mpCOntent2.text =  tempCount.ToString("##0.00")+" "+CGamePlayerMgr.GetInst().mTotalHealList[tTempIndex].mType;
        

    }
    public void OnClickbtn_Get()
    {
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += tTempHeal;
        // A total of 1000 or more is passed to Calculation_High with the same unit index.
        if(CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
        {
            mpPopUpMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
        }
        PlayerPrefs.SetString("CloseDate",string.Empty);
        mpPopUpMold.Close();    
    }
}
