/*
 * Drives the bottom bar's tab buttons and its open/close toggle. Create numbers and labels the
 * child tab entries, sets the toggle label and opens tab 0. A tab click stores the index on the
 * panel, highlights one entry and opens the matching panel. The toggle flips mState on the bar and
 * starts its animation. The OnClickbtn_Test methods change player data directly and pass the
 * changed index to Calculation_High.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMainBottomBtn : CMold
{
    public CMainBottomUIMold mpMainBottomUIMold;
    public CMainBottomData[] mpBottomDataArray;
    public Button mpExitBtn;
    public Text mpExit;
    public void SetMainBottomUIMold(CMainBottomUIMold tpMainBottomUIMold)
    {
        mpMainBottomUIMold = tpMainBottomUIMold;
    }

    public void OnClickbtn_Test()
    {
        // Sets the current entry to exactly 1000, then runs Calculation_High on that index.
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mCurrentIndex].mCount = 1000;

        mpMainBottomUIMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mCurrentIndex);
    }

    public void OnClickbtn_Test_1()
    {
        // Adds the tap heal count times 10000 to the total at the tap heal's index; Test_2 does
        // the same with 1000000.
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += CGamePlayerMgr.GetInst().mHeal.mCount * 10000;

        mpMainBottomUIMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
    }

    public void OnClickbtn_Test_2()
    {
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += CGamePlayerMgr.GetInst().mHeal.mCount * 1000000;

        mpMainBottomUIMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
    }

    public void OnClickbtn_Test_3()
    {
        CGamePlayerMgr.GetInst().mCash += 1000;
    }

    public void OnClickbtn_Test_4()
    {
        // Experience is added only while the garden level is below 20.
        if (CGamePlayerMgr.GetInst().mGarden.mLevel < 20)
        {
            CGamePlayerMgr.GetInst().mGarden.mExp += 100;
        }
    }

    public override void Create()
    {
        // Entry indices follow child order, and each entry's Create uses its index to pick its
        // label from the language table.
        mpBottomDataArray = gameObject.GetComponentsInChildren<CMainBottomData>();
        for (int i = 0; i < mpBottomDataArray.Length; i++)
        {
            mpBottomDataArray[i].mIndex = i;
            mpBottomDataArray[i].Create();
        }

        ExitBtnChange();


        // This relies on the bar having already set mpMainBottomUIMold and created the panel,
        // because it calls PanelOpen.
        OnClickbtn_Buttom(0);
    }

    public void Refresh()
    {
        for (int i = 0; i < mpBottomDataArray.Length; i++)
        {
            mpBottomDataArray[i].mIndex = i;
            mpBottomDataArray[i].Create();
        }
        ExitBtnChange();
    }

    public void ButtomBtnSound()
    {
        CEffectMgr.GetInst().Play(5);
    }

    public void OnClickbtn_Buttom(int tIndex)
    {
        mpMainBottomUIMold.mpMainBottomPanel.mCurrentIndex = tIndex;
        BtnChange(mpMainBottomUIMold.mpMainBottomPanel.mCurrentIndex);
        mpMainBottomUIMold.mpMainBottomPanel.PanelOpen();
       
        // When the bar is closed (mState 1), choosing a tab also starts opening it. EndAni later
        // calls this method again with mState 0, so the tab is shown without looping.
        if (mpMainBottomUIMold.mState == 1)
        {
            OnClickbtn_Exit();
        }
    }

    public void BtnChange(int tIndex)
    {
        for (int i = 0; i < mpBottomDataArray.Length; i++)
        {
            if (i == tIndex)
            {
                mpBottomDataArray[i].mOn.gameObject.SetActive(true);
            }
            else
            {
                mpBottomDataArray[i].mOn.gameObject.SetActive(false);
            }
        }
    }

    public void BtnOff()
    {
        for (int i = 0; i < mpBottomDataArray.Length; i++)
        {
            mpBottomDataArray[i].mOn.gameObject.SetActive(false);
        }
    }

    public void ExitBtnChange()
    {
        // Tab labels take Data[0] upward by child order, while this label takes Data[5] when
        // mState is 0 and Data[6] otherwise, from the same table.
        if (mpMainBottomUIMold.mState == 0)
        {
            mpExit.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[5];
        }
        else
        {
            mpExit.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[6];
        }
    }

    public void OnClickbtn_Exit()
    {
        CEffectMgr.GetInst().Play(17);

        // Stays disabled until EndAni re-enables it, so mState cannot be flipped again while the
        // animation plays.
        mpExitBtn.enabled = false;

        if (mpMainBottomUIMold.mState == 0)
        {
            mpMainBottomUIMold.mState = 1;
            mpMainBottomUIMold.mpAnimator.SetTrigger("Close");
        }
        else
        {
            mpMainBottomUIMold.mState = 0;
            mpMainBottomUIMold.mpAnimator.SetTrigger("Open");
        }


        mpMainBottomUIMold.mpMainScene.mpMainMold.mpMainPanel.ChangeMode();
    }
}
