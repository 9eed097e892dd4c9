/*
 * Root of the bottom bar. It links the button strip and the panel area back to itself, creates
 * them, and then starts three endless coroutines that poll the shared player manager. Each second
 * one adds the fairies' per-second heal and another ticks the token timer and skill cooldowns.
 * Every 0.1 seconds the third refreshes which buy buttons can be clicked. The toggle button flips
 * mState (0 open, 1 closed), and EndAni reads it again once the animation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMainBottomUIMold : CMold
{
    public CMainScene mpMainScene;
    public CMainBottomBtn mpMainBottomBtn;
    public CMainBottomPanel mpMainBottomPanel;
    public int mState;
    public Animator mpAnimator;

    public void SetMainScene(CMainScene tpMainScene)
    {
        mpMainScene = tpMainScene;
    }

    public override void Create()
    {
        mpMainBottomBtn = gameObject.GetComponentInChildren<CMainBottomBtn>();
        mpMainBottomPanel = gameObject.GetComponentInChildren<CMainBottomPanel>();

        mpMainBottomBtn.SetMainBottomUIMold(this);
        mpMainBottomPanel.SetMainBottomUIMold(this);

        // The panel is created before the buttons because the buttons' Create opens tab 0 through
        // the panel's sub-panels.
        mpMainBottomPanel.Create();
        mpMainBottomBtn.Create();

        StartCoroutine(LevelUpChk());
        StartCoroutine(SkillCoolTime());
        StartCoroutine(StartSecHeal());
    }

    public void Sec_Heal()
    {
        CGamePlayerMgr.GetInst().mSecHeal.mCount = 0;
        int tBuffIndex = 0;

        // The first pass finds the highest mIndex among open fairies. If no fairy is open, it
        // stays 0.
        for (int i = 0; i < CGamePlayerMgr.GetInst().mFairySaveData.Length; i++)
        {
            if (CGamePlayerMgr.GetInst().mFairySaveData[i].mIsOpen && tBuffIndex < CGamePlayerMgr.GetInst().mFairySaveData[i].mIndex )
            {
                tBuffIndex = CGamePlayerMgr.GetInst().mFairySaveData[i].mIndex;
            }
        }
        
        // Open fairies at the highest index add count times buff. Those one index lower add a
        // thousandth of that, but only once their count reaches 1000, and lower ones add nothing.
        // For example, index 2 with count 5 and buff 2 gives 10, and index 1 with count 3000 and
        // buff 1.5 gives 4 after the long cast, so 14 is added to mTotalHealList[2].
        for (int i =0; i < CGamePlayerMgr.GetInst().mFairySaveData.Length; i++)
        {
            if (CGamePlayerMgr.GetInst().mFairySaveData[i].mIsOpen)
            {
               if (tBuffIndex == CGamePlayerMgr.GetInst().mFairySaveData[i].mIndex)
               {
                    CGamePlayerMgr.GetInst().mSecHeal.mCount += (long)(CGamePlayerMgr.GetInst().mFairySaveData[i].mCount * CGamePlayerMgr.GetInst().mFairySaveData[i].mBuff);
               }
               else if( tBuffIndex - 1 == CGamePlayerMgr.GetInst().mFairySaveData[i].mIndex)
                {
                    if(CGamePlayerMgr.GetInst().mFairySaveData[i].mCount >= 1000)
                    {
                        CGamePlayerMgr.GetInst().mSecHeal.mCount += (long)(CGamePlayerMgr.GetInst().mFairySaveData[i].mCount * CGamePlayerMgr.GetInst().mFairySaveData[i].mBuff * 0.001);
                    }
                }
            }
        }
        CGamePlayerMgr.GetInst().mSecHeal.mIndex = tBuffIndex;
        CGamePlayerMgr.GetInst().mTotalHealList[tBuffIndex].mCount += CGamePlayerMgr.GetInst().mSecHeal.mCount;

        // Calculation_High runs on that entry only once it reaches 1000.
        if (CGamePlayerMgr.GetInst().mTotalHealList[tBuffIndex].mCount >= 1000)
        {
            mpMainScene.mpCalculation.Calculation_High(tBuffIndex);
        }
    }


    IEnumerator SkillCoolTime()
    {
        while (true)
        {
            // mToken[0] holds the token count and mToken[1] the seconds left until the next token.
            // The timer runs only below 5 tokens; at 5 or more the display shows Max.
            if (CGamePlayerMgr.GetInst().mToken[0] < 5)
            {
                // Shows minutes and seconds before the decrement, so 1200 prints 20 : 00.
                mpMainBottomPanel.mpYogaPanel.mpTokenTime.text = ((CGamePlayerMgr.GetInst().mToken[1] % 3600) / 60).ToString("00") + " : " + ((CGamePlayerMgr.GetInst().mToken[1] % 3600) % 60).ToString("00");
                CGamePlayerMgr.GetInst().mToken[1] -= 1;

                // On reaching zero, one token is added, the timer restarts at 1200 seconds, and
                // the array is saved to PlayerPrefs as JSON unless test mode is on.
                if (CGamePlayerMgr.GetInst().mToken[1] <= 0)
                {
                    CGamePlayerMgr.GetInst().mToken[0] += 1;
                    CGamePlayerMgr.GetInst().mToken[1] = 1200;     // 20분 마다 충전

                    if (CGamePlayerMgr.GetInst().mIsTestMode == false)
                    {
                        if (CGamePlayerMgr.GetInst().mToken != null)
                        {
                            PlayerPrefs.SetString("Token", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mToken));
                        }
                    }

                }
                mpMainBottomPanel.mpYogaPanel.mpTokenCount.text = CGamePlayerMgr.GetInst().mToken[0].ToString();
            }
            else
            {
                mpMainBottomPanel.mpYogaPanel.mpTokenCount.text = CGamePlayerMgr.GetInst().mToken[0].ToString();
                mpMainBottomPanel.mpYogaPanel.mpTokenTime.text = "Max";

            }



            // A heal buff above 1 runs Skill_1 and BuffChk; otherwise SkillCool_1 runs. Skills 2
            // and 4 choose between their active and cooldown methods the same way from their saved
            // time. SkillCool_3 and the Yoga and shop methods run on every tick.
            if (CGamePlayerMgr.GetInst().mHeal.mBuff > 1.0f)
            {
                mpMainBottomPanel.mpMeditationPanel.Skill_1();
                mpMainBottomPanel.mpMeditationPanel.BuffChk();
            }
            else
            {
                mpMainBottomPanel.mpMeditationPanel.SkillCool_1();
            }

            if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime > 0)           
            {
                // A new Skill_2 coroutine is started on each tick while its time is above zero.
                StartCoroutine(mpMainBottomPanel.mpMeditationPanel.Skill_2());
            }
            else
            {
                mpMainBottomPanel.mpMeditationPanel.SkillCool_2();
            }
            
            if(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime > 0)
            {
                mpMainBottomPanel.mpMeditationPanel.Skill_4();
            }
            else
            {
                mpMainBottomPanel.mpMeditationPanel.SkillCool_4();
            }

            mpMainBottomPanel.mpYogaPanel.YogaSkill6();
            mpMainBottomPanel.mpYogaPanel.YogaSkill7();
            mpMainBottomPanel.mpShopPanel.AD_Cool();

            mpMainBottomPanel.mpMeditationPanel.SkillCool_3();
            yield return new WaitForSeconds(1.0f);
        }
    }

  

    IEnumerator StartSecHeal()
    {
        while(true)
        {
           Sec_Heal();
           yield return new WaitForSeconds(1.0f);
        }
    }

    IEnumerator LevelUpChk()
    {
        while(true)
        {
            // Each buy button is enabled only when BuyChk passes for its data. Fairy bar i is
            // matched to save entry i, and bars of fairies that are not open are left unchanged.
            if(mpMainScene.mpCalculation.BuyChk(CGamePlayerMgr.GetInst().mHeal) == true)
            {
                mpMainBottomPanel.mpMeditationPanel.mpMeditationBar.mpBtn.interactable = true;
            }
            else
            {
                mpMainBottomPanel.mpMeditationPanel.mpMeditationBar.mpBtn.interactable = false;
            }

            for (int i = 0; i < CGamePlayerMgr.GetInst().mFairySaveData.Length; i++)
            {
                if (CGamePlayerMgr.GetInst().mFairySaveData[i].mIsOpen)
                {
                    if (mpMainScene.mpCalculation.BuyChk(CGamePlayerMgr.GetInst().mFairySaveData[i]) == true)
                    {
                        mpMainBottomPanel.mpFairyPanel.mpFairyBarData[i].mpBtn.interactable = true;
                    }
                    else
                    {
                        mpMainBottomPanel.mpFairyPanel.mpFairyBarData[i].mpBtn.interactable = false;
                    }
                }
            }
            
            yield return new WaitForSeconds(0.1f);
        }
      
    }

    /// <summary>
    /// Re-enables the toggle that OnClickbtn_Exit disabled, updates its label for the new mState
    /// and recreates the touch panel. An open bar then reselects its current tab; a closed bar
    /// clears all tab highlights.
    /// </summary>
    public void EndAni()
    {
        mpMainBottomBtn.ExitBtnChange();
        mpMainBottomBtn.mpExitBtn.enabled = true;
        mpMainScene.mpMainMold.mpMainPanel.mpTouchPanel.Create();

        if (mState == 0)
        {
            mpMainBottomBtn.OnClickbtn_Buttom(mpMainBottomPanel.mCurrentIndex);
        }
        else
        {
            mpMainBottomBtn.BtnOff();
        }
    }
}
