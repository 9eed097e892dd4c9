/*
 * Runs a panel that levels up the stat kept in CGamePlayerMgr.GetInst().mHeal and drives four
 * timed skills, whose remaining duration and cooldown are stored in mSkillSaveData[index].mTime
 * and mCoolTime. Create fills the labels, applies the first skill's current state and the
 * reward-box check, then locks skill buttons whose first skillData row needs a higher level. The
 * skill button handlers load mTime and mCoolTime from the skillData row at mLevel - 1. Each call
 * of a Skill_N or SkillCool_N method counts one of those values down by one and redraws its fill
 * image and time text. The first skill also writes a "skill_1" entry into mMeditationBuff, which
 * BuffChk adds into mHeal.mBuff before SetMeditation shows the per-tap value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMeditationPanel : CMold
{
    /// <summary>
    /// Route to the main scene, the popup container, the calculation helper and the sibling fairy,
    /// yoga and game-info panels.
    /// </summary>
    public CMainBottomPanel mpMainBottomPanel;
    /// <summary>
    /// Level-up row; its mpGetBtn, mpCoolTime and mpProgressBar also serve the reward-box check in
    /// MeditationEventChk.
    /// </summary>
    public CPublicBarData mpMeditationBar;
    /// <summary>
    /// One info row per skill, indexed like mSkillSaveData and mMeditationSkillAns.skill.
    /// OnClickbtn_LevelUp loops over this length and indexes mpMeditationSkillBtn too, so that
    /// array must be at least as long.
    /// </summary>
    public CPublicBarData[] mpMeditationSkill;
    /// <summary>
    /// Skill buttons, indexed by Enum_Skill and by the same integer index that SetAD and the hold
    /// checks take.
    /// </summary>
    public CMeditationSkill[] mpMeditationSkillBtn;
    /// <summary>
    /// StartSkill_4 clears both flags when it ends. Its loop keeps running only while mIsSkill_4_On
    /// stays true, so clearing that flag from outside stops the loop after the current spawn.
    /// </summary>
    public bool mIsSkill_4 = false;
    public bool mIsSkill_4_On = false;
    /// <summary>
    /// Gate for the AutoLevelUp loop, set and cleared only by the two LevelUp button handlers.
    /// </summary>
    private bool mIsLevelUp = false;

    public GameObject mpCosBtn;
    /// <summary>
    /// Handle to the running AutoLevelUp, kept so that a second press restarts the loop instead of
    /// starting a second one that would buy in parallel.
    /// </summary>
    Coroutine co_Start_AutoLevelUp;
    public CUnityAds mpUnityAds;

    /// <summary>
    /// Set by Start_EventBox. While it is true, MeditationEventChk leaves the box bar untouched,
    /// and nothing in this class sets it back to false.
    /// </summary>
    public bool mIsCatEvent = false;

    /// <summary>
    /// The flag must be true before the coroutine starts, because AutoLevelUp tests it before its
    /// first buy; set false, the loop would end without buying.
    /// </summary>
    public void OnClicibtn_LevelUpOn()
    {
        mIsLevelUp = true;

        if (co_Start_AutoLevelUp != null)
        {
            StopCoroutine(co_Start_AutoLevelUp);
        }
        co_Start_AutoLevelUp = StartCoroutine(AutoLevelUp());

    }

    /// <summary>
    /// AutoLevelUp finishes the wait in progress, then fails its loop check, so no further buy
    /// happens after this call.
    /// </summary>
    public void OnClicibtn_LevelUpOff()
    {
        mIsLevelUp = false;
    }

    /// <summary>
    /// Buys once per pass, then waits, which gives about 20 buys a second in test mode (0.05 s) and
    /// 5 a second otherwise (0.2 s).
    /// </summary>
    private IEnumerator AutoLevelUp()
    {
        while (mIsLevelUp)
        {
            OnClickbtn_LevelUp();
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
    /// <summary>
    /// SetMeditation runs before the skill rows so the bar text exists first. When a duration is
    /// left, Skill_1 consumes one tick of the first skill here as well, decrementing its mTime and
    /// reapplying the buff.
    /// </summary>
    public override void Create()
    {
        SetMeditation();
        SetMeditationSkill();
        Skill_1();
        MeditationEventChk();
        // Lock state is checked for every button; SkillBtnHoldChk itself skips index 3.
        for (int a = 0; a < mpMeditationSkillBtn.Length; a++)
        {
            SkillBtnHoldChk(a);
        }
    }

    /// <summary>
    /// For any index but 3, zeroes both the remaining duration and the cooldown, which ends a
    /// running skill and its cooldown at once. For index 3, marks the skill active, and
    /// Set_Active_skill then zeroes the same two counters and hides the lock overlay.
    /// </summary>
    public void SetAD(int tIndex)
    {        
        if (tIndex != 3)
        {
            CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mTime = 0;
            CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mCoolTime = 0;
        }
        else
        {
            CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mIsActive = true;
            Set_Active_skill(tIndex);

        }

        // Index 2 only hides its cooldown image. Every other index also hides the time label and
        // the duration overlay.
        if (tIndex == 2)
        {
            mpMeditationSkillBtn[tIndex].mpCoolImg.gameObject.SetActive(false);
        }
        else
        {
            mpMeditationSkillBtn[tIndex].mpTime.gameObject.SetActive(false);
            mpMeditationSkillBtn[tIndex].mpCoolImg.gameObject.SetActive(false);
            mpMeditationSkillBtn[tIndex].mpSkillTime.gameObject.SetActive(false);
        }

        // Only indices 0 and 1 reload the background at this point.
        if (tIndex < 2)
        {
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.Load_ChangeBackGround(); ;
        }
    }

    /// <summary>
    /// Only requests a rewarded ad tagged with AdPk.Meditation_Skill and the skill index; this
    /// method changes no skill state itself.
    /// </summary>
    public void OnClickbtn_AD(int tIndex)
    {
        mpUnityAds.ShowRewardedAd(AdPk.Meditation_Skill, tIndex);
    }

    /// <summary>
    /// The popup container is opened before the Cosmo_Info popup, which is then filled with
    /// mGarden.mStep[0].
    /// </summary>
    public void OnClickbtn_CosOpen()
    {
        CEffectMgr.GetInst().Play(SfxItem.UI_Clik_1);

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.Cosmo_Info].Open();

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.Cosmo_Info].Create(CGamePlayerMgr.GetInst().mGarden.mStep[0]);
    }

    /// <summary>
    /// Start only enables the first skill's button once mSkillTapCount has reached Value0 of the
    /// current level's row; it never disables it. End does the same check when no duration is
    /// running, and otherwise counts one tap, provided the player level reaches the first row's
    /// Level. Example: with Value0 = 30 and a count of 29, End raises the count to 30, and the next
    /// Start or End enables the button. Because the count only grows on End, Start tests the count
    /// left by earlier releases.
    /// </summary>
    public void Skill_1Tap(int tType)
    {
        switch ((TapType)tType)
        {
            case TapType.Start:
                if (CGamePlayerMgr.GetInst().mSkillTapCount >= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].Value0)
                {
                    if (!mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled)
                    {
                        mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled = true;
                    }
                }
                break;
            case TapType.End:

                // While the skill's duration is running, releases neither count nor enable.
                if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime <= 0)
                {
                    if (CGamePlayerMgr.GetInst().mSkillTapCount >= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].Value0)
                    {
                        if (!mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled)
                        {
                            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled = true;
                        }
                    }
                    else
                    {
                        if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[0].Level <= CGamePlayerMgr.GetInst().mHeal.mLevel &&
                            CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime <= 0)
                        {
                            CGamePlayerMgr.GetInst().mSkillTapCount++;
                        }
                    }
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Spawns up to 20 heart particles at tVec2, each paired with one OnTouch_Add_0, 0.1 s apart,
    /// so the burst lasts about 2 s at most. The flag is tested after each spawn, so at least one
    /// spawn happens even if mIsSkill_4_On is already false.
    /// </summary>
    public IEnumerator StartSkill_4(Vector2 tVec2)
    {
        for (int i = 0; i < 20; i++)
        {
            CPF_Heart_Particle tpPF_Heart_Particle_2 = Instantiate(CPFMgr.GetInst().mpPF_Heart_Particle_2, tVec2, Quaternion.identity);
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.OnTouch_Add_0();
            
            if (mIsSkill_4_On)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                break;
            }
        }
        // Both flags are reset whether the loop ran to 20 or broke early.
        mIsSkill_4_On = false;
        mIsSkill_4 = false;
        yield return null;
    }

    /// <summary>
    /// One tick of the UnityAds skill's duration. The fill grows as time runs down: with Time = 30
    /// and mTime falling to 20, the fill is 1 - 20/30, about 0.67. This method doesn't check for
    /// zero, so calling it after mTime reaches 0 drives mTime negative.
    /// </summary>
    public void Skill_4()
    {
        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpTime.gameObject.SetActive(true);
        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpSkillTime.gameObject.SetActive(true);
        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpHold.gameObject.SetActive(false);

        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime--;
        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpTimeImg.fillAmount = 1 - (float)CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mLevel - 1].Time;
        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpTime.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime);

    }

    /// <summary>
    /// One cooldown tick for the UnityAds skill. While cooldown remains, the button stays disabled
    /// and the fill drains: with CoolTime = 60 and mCoolTime falling from 60 to 59, the fill is
    /// 59/60. Unlike the other cooldown ticks, readiness at zero depends on mIsActive rather than
    /// the player level.
    /// </summary>
    public void SkillCool_4()
    {
        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpTime.gameObject.SetActive(true);
        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpSkillTime.gameObject.SetActive(false);

        if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mCoolTime > 0)
        {
            if (mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpBtn.enabled)
            {
                mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpBtn.enabled = false;
            }
            mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpCoolImg.gameObject.SetActive(true);

            CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mCoolTime--;
            mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpCoolImg.fillAmount = (float)CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mCoolTime / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mLevel - 1].CoolTime;

            mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpTime.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mCoolTime);
        }
        else
        {
            // The two branches are exact opposites, so one of them runs each time. If active, the
            // button is enabled and the overlays hidden. Otherwise the button is disabled and the
            // lock shown. The lock is hidden only when the button was disabled at the moment of
            // the check.
            if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mIsActive)
            {
                if (!mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpBtn.enabled)
                {
                    mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpBtn.enabled = true;
                    mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpHold.gameObject.SetActive(false);
                }
                mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpCoolImg.gameObject.SetActive(false);

                mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpTime.gameObject.SetActive(false);

            }
            else if(!CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mIsActive)
            {
                if (mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpBtn.enabled)
                {
                    mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpBtn.enabled = false;
                }
                mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpHold.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// This skill has no duration countdown here. A press only starts the character effect, and
    /// only SkillCool_3 ticks its cooldown.
    /// </summary>
    public void Skill_3()
    {
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.mpSkill_3Fx.Skill_Start();
    }

    /// <summary>
    /// Same cooldown pattern as the other skills. At zero, the button is enabled only once the
    /// player level reaches the first row's Level; below that, the cooldown image and time label
    /// stay as they were.
    /// </summary>
    public void SkillCool_3()
    {
        mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpTime.gameObject.SetActive(true);

        if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime > 0)
        {
            if (mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpBtn.enabled)
            {
                mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpBtn.enabled = false;
            }
            mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpCoolImg.gameObject.SetActive(true);

            CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime--;
            mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpCoolImg.fillAmount = (float)CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.AutoClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mLevel - 1].CoolTime;

            mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpTime.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime);
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.AutoClicker].skillData[0].Level <= CGamePlayerMgr.GetInst().mHeal.mLevel)
            {
                if (!mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpBtn.enabled)
                {
                    mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpBtn.enabled = true;
                }
                mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpCoolImg.gameObject.SetActive(false);

                mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpTime.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Must run through StartCoroutine, since a plain call of an iterator executes nothing, not
    /// even the decrement. Each run ticks one unit of duration, reloads the background when it
    /// reaches zero, then fires Value0 touches spaced 1/Value0 s apart, spreading them over about
    /// one second. Example: Value0 = 5 gives 5 touches 0.2 s apart.
    /// </summary>
    public IEnumerator Skill_2()
    {
        mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpTime.gameObject.SetActive(true);
        mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpSkillTime.gameObject.SetActive(true);

        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime--;

        if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime <= 0)
        {
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.Load_ChangeBackGround();
        }

        mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpTimeImg.fillAmount = 1 - (float)CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mLevel - 1].Time;
        mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpTime.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime);

        float tval = 0;

        // The delay is computed once, while the loop bound below re-reads the current level's row
        // on every pass. A Value0 of 0 runs no touches.
        tval = 1f / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mLevel - 1].Value0;

        for (int i = 0; i < CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mLevel - 1].Value0; i++)
        {
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.OnTouch_Add_1();
            yield return new WaitForSeconds(tval);
        }
    }

    /// <summary>
    /// Same cooldown pattern as SkillCool_3; it also hides the duration overlay, which Skill_2
    /// shows while the duration is running.
    /// </summary>
    public void SkillCool_2()
    {
        mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpSkillTime.gameObject.SetActive(false);
        mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpTime.gameObject.SetActive(true);

        if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mCoolTime > 0)
        {
            if (mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpBtn.enabled)
            {
                mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpBtn.enabled = false;
            }
            mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpCoolImg.gameObject.SetActive(true);

            CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mCoolTime--;
            mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpCoolImg.fillAmount = (float)CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mCoolTime / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mLevel - 1].CoolTime;

            mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpTime.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mCoolTime);
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[0].Level <= CGamePlayerMgr.GetInst().mHeal.mLevel)
            {
                if (!mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpBtn.enabled)
                {
                    mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpBtn.enabled = true;
                }
                mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpCoolImg.gameObject.SetActive(false);

                mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpTime.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same cooldown pattern for the first skill; button enabling at zero also depends on the first
    /// row's Level.
    /// </summary>
    public void SkillCool_1()
    {
        mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpSkillTime.gameObject.SetActive(false);
        mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpTime.gameObject.SetActive(true);

        if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mCoolTime > 0)
        {
            if (mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled)
            {
                mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled = false;
            }
            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpCoolImg.gameObject.SetActive(true);

            CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mCoolTime--;
            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpCoolImg.fillAmount = (float)CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mCoolTime / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].CoolTime;

            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpTime.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mCoolTime);
        }
        else
        {
            if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[0].Level <= CGamePlayerMgr.GetInst().mHeal.mLevel)
            {
                if (!mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled)
                {
                    mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled = true;
                }
                mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpCoolImg.gameObject.SetActive(false);

                mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpTime.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// One tick of the first skill. While time remains, it keeps the "skill_1" buff at Value1,
    /// recreating it if it is missing or not positive, disables the button, counts down and redraws
    /// the fill. Once time is out and the buff is still positive, it ends the buff one call later.
    /// Example: with Time = 3, calls take mTime 3→2→1→0, reloading the background at 0, and the
    /// next call clears the buff.
    /// </summary>
    public void Skill_1()
    {

        if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime > 0)
        {
            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpTime.gameObject.SetActive(true);

            // SetMeditation runs only when the buff value changes, so the bar text is recomputed
            // once rather than on every tick.
            if (CGamePlayerMgr.GetInst().mMeditationBuff.ContainsKey("skill_1"))
            {
                if (CGamePlayerMgr.GetInst().mMeditationBuff["skill_1"] <= 0)
                {
                    CGamePlayerMgr.GetInst().mMeditationBuff["skill_1"] = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].Value1;
                    SetMeditation();
                }
            }
            else
            {
                CGamePlayerMgr.GetInst().mMeditationBuff["skill_1"] = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].Value1;
                SetMeditation();
            }

            if (mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled)
            {
                mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled = false;
            }

            // Decrement first, then the zero test, so the background reloads on the same call that
            // uses the last unit.
            CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime--;
            if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime <= 0)
            {

                mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.Load_ChangeBackGround();

            }

            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpSkillTime.gameObject.SetActive(true);
            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpTimeImg.fillAmount = 1 - (float)CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime / CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].Time;
            mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpTime.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime);
        }
        else
        {
            // Setting the entry to 0 keeps the key, and BuffChk then adds nothing for it. The tap
            // count restarts at 1, not 0, toward Skill_1Tap's threshold.
            if (CGamePlayerMgr.GetInst().mMeditationBuff.ContainsKey("skill_1") && CGamePlayerMgr.GetInst().mMeditationBuff["skill_1"] > 0)
            {
                CGamePlayerMgr.GetInst().mSkillTapCount = 1;

                mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpTimeImg.fillAmount = 0;
                CGamePlayerMgr.GetInst().mMeditationBuff["skill_1"] = 0;
                SetMeditation();
            }
        }
    }

    /// <summary>
    /// Unless in test mode, each of the four skill handlers first stores mTotalHealList as JSON
    /// under the PlayerPrefs key "TotalHealList". This one loads the UnityAds skill's duration and
    /// cooldown from the current level's row but starts no particles and sets neither mIsSkill_4
    /// flag.
    /// </summary>
    public void OnClickbtn_Skill_4()
    {
        if (!CGamePlayerMgr.GetInst().mIsTestMode && CGamePlayerMgr.GetInst().mTotalHealList != null)
        {
            PlayerPrefs.SetString("TotalHealList", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mTotalHealList));
        }

        CEffectMgr.GetInst().Play(SfxItem.Skill_4);

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Skill();


        mpMeditationSkillBtn[(int)Enum_Skill.UnityAds].mpBtn.enabled = false;

        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mLevel - 1].Time;
        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mLevel - 1].CoolTime;
    }

    /// <summary>
    /// Loads only a cooldown, since this skill has no duration, then starts the effect at once.
    /// </summary>
    public void OnClickbtn_Skill_3()
    {
        if (!CGamePlayerMgr.GetInst().mIsTestMode && CGamePlayerMgr.GetInst().mTotalHealList != null)
        {
            PlayerPrefs.SetString("TotalHealList", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mTotalHealList));
        }

        CEffectMgr.GetInst().Play(SfxItem.Skill_3);

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Skill();

        mpMeditationSkillBtn[(int)Enum_Skill.AutoClicker].mpBtn.enabled = false;
        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.AutoClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mLevel - 1].CoolTime;

        Skill_3();
    }

    /// <summary>
    /// Loads both counters; the lightning touches themselves come from later Skill_2 ticks, and the
    /// background switches to variant 2 here.
    /// </summary>
    public void OnClickbtn_Skill_2()
    {
        if (!CGamePlayerMgr.GetInst().mIsTestMode && CGamePlayerMgr.GetInst().mTotalHealList != null)
        {
            PlayerPrefs.SetString("TotalHealList", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mTotalHealList));
        }

        CEffectMgr.GetInst().Play(SfxItem.Skill_2);

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Skill();

        mpMeditationSkillBtn[(int)Enum_Skill.LightningClicker].mpBtn.enabled = false;

        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mLevel - 1].Time;
        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mLevel - 1].CoolTime;

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.Open_ChangeBackGround(2);
    }

    /// <summary>
    /// Sets the buff directly rather than waiting for a Skill_1 tick, so the bonus shows at once.
    /// SetMeditation comes last so that its BuffChk includes the new Value1.
    /// </summary>
    public void OnClickbtn_Skill_1()
    {
        if (!CGamePlayerMgr.GetInst().mIsTestMode && CGamePlayerMgr.GetInst().mTotalHealList != null)
        {
            PlayerPrefs.SetString("TotalHealList", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mTotalHealList));
        }

        CEffectMgr.GetInst().Play(SfxItem.Skill_1);        

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Skill();

        mpMeditationSkillBtn[(int)Enum_Skill.Tap].mpBtn.enabled = false;

        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].Time;
        CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].CoolTime;
        CGamePlayerMgr.GetInst().mMeditationBuff["skill_1"] = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mLevel - 1].Value1;

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.Open_ChangeBackGround(1);

        SetMeditation();
    }

    /// <summary>
    /// The claim button is disabled and hidden before the coroutine starts, so a second press
    /// cannot add another 20 to the threshold.
    /// </summary>
    public void OnClickbtn_EventBox()
    {
        CEffectMgr.GetInst().Play(SfxItem.Heal_4);

        mpMeditationBar.mpGetBtn.enabled = false;
        mpMeditationBar.mpGetBtn.gameObject.SetActive(false);

        StartCoroutine(Start_EventBox());
    }

    /// <summary>
    /// Raises the box threshold by 20 and marks the cat event, which stops MeditationEventChk from
    /// showing the button again. CreateCat runs on mpMainBottomUIMold, so it is tied to that
    /// object's lifetime, not this panel's.
    /// </summary>
    IEnumerator Start_EventBox()
    {
        mIsCatEvent = true;

        CGamePlayerMgr.GetInst().mHeal.mBoxEventCount += 20;

        mpMainBottomPanel.mpMainBottomUIMold.StartCoroutine(mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpMainPanel.mpEventCatMold.CreateCat());

        yield return null;
    }

    /// <summary>
    /// The reward box appears once every 20 levels; mBoxEventCount holds the level at which the
    /// next box opens, and a value of 0 or less is reset to 20. The progress fill measures the last
    /// 20 levels before that threshold: at level 47 with a threshold of 60, the fill is (47 - 40) /
    /// 20 = 0.35.
    /// </summary>
    public void MeditationEventChk()
    {
        if (CGamePlayerMgr.GetInst().mHeal.mBoxEventCount <= 0)
        {
            CGamePlayerMgr.GetInst().mHeal.mBoxEventCount = 20;
        }

        // While the cat event is on, the bar is left exactly as it was.
        if (mIsCatEvent)
        {

        }
        else
        {

            if (CGamePlayerMgr.GetInst().mHeal.mLevel >= CGamePlayerMgr.GetInst().mHeal.mBoxEventCount)
            {
                // The sound plays only when the button was not already visible, so repeated checks
                // don't replay it.
                if (!mpMeditationBar.mpGetBtn.gameObject.activeInHierarchy)
                {
                    CEffectMgr.GetInst().Play(SfxItem.Skill_5);
                }

                mpMeditationBar.mpGetBtn.enabled = true;

                mpMeditationBar.mpCoolTime.SetActive(false);
                mpMeditationBar.mpGetBtn.gameObject.SetActive(true);
            }
            else
            {
                mpMeditationBar.mpCoolTime.SetActive(true);
                mpMeditationBar.mpProgressBar.fillAmount = (float)(CGamePlayerMgr.GetInst().mHeal.mLevel - (CGamePlayerMgr.GetInst().mHeal.mBoxEventCount - 20)) / 20;
            }
        }
    }

    /// <summary>
    /// Buys one level through the calculation helper, then refreshes everything that depends on it.
    /// SetMeditation has to follow Buy so that the level, gain and price texts show the new values.
    /// The quest value is set to the new level before Q_Meditation runs. Both hold checks are then
    /// rerun for each skill row, since a level-up can unlock any of them.
    /// </summary>
    public void OnClickbtn_LevelUp()
    {
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Buy(CGamePlayerMgr.GetInst().mHeal, (int)SaveType.Health);

        mpMainBottomPanel.mpFairyPanel.FairyBarDataChangeList();

        SetMeditation();
        mpMainBottomPanel.mpYogaPanel.SetYogaBarDataList();

        CGamePlayerMgr.GetInst().mQuestSaveData[(int)QuestType.Meditation].mCurrentValue = CGamePlayerMgr.GetInst().mHeal.mLevel;
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Meditation();

        for (int a = 0; a < mpMeditationSkill.Length; a++)
        {
            SkillHoldChk(a);
            SkillBtnHoldChk(a);
        }

    }

    /// <summary>
    /// Opens the level-up popup for the UnityAds skill with PaymentType.Common, whereas
    /// OnClickbtn_SkillLevelUp uses PaymentType.Cat for any index.
    /// </summary>
    public void OnClickbtn_BuySkill_4()
    {
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Open();

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Create((int)PaymentType.Common, (int)Enum_Skill.UnityAds);

    }

    /// <summary>
    /// When the skill is active, its lock is hidden and both its duration and cooldown are zeroed,
    /// so it is ready at once. Otherwise, only the lock is shown.
    /// </summary>
    public void Set_Active_skill(int tIndex)
    {
        if (CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mIsActive)
        {
            mpMeditationSkillBtn[tIndex].mpHold.gameObject.SetActive(false);

            CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mCoolTime = 0;
            CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mTime = 0;
        }
        else
        {
            mpMeditationSkillBtn[tIndex].mpHold.gameObject.SetActive(true);
        }
    }

    public void OnClickbtn_SkillLevelUp(int tIndex)
    {
        CEffectMgr.GetInst().Play(SfxItem.UI_Clik_1);

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();

        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Create((int)PaymentType.Cat, tIndex);
    }

    /// <summary>
    /// mLevel is 1-based: row mLevel - 1 is the current one, so mLevel must be at least 1. A row
    /// shows "Max" when skillData has no row beyond the current level; for example, Length 10 and
    /// mLevel 10 give "Max". The UnityAds row skips that test and keeps its price with the Data[16]
    /// label.
    /// </summary>
    public void SetMeditationSkill()
    {
        for (int a = 0; a < mpMeditationSkill.Length; a++)
        {
            mpMeditationSkill[a].mpTitle.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[a].title[CGamePlayerMgr.GetInst().mLanguageType];
            mpMeditationSkill[a].mpDec.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[a].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[a].mLevel - 1].Dec[CGamePlayerMgr.GetInst().mLanguageType];
            mpMeditationSkill[a].mpLevel.text = "Lv. " + CGamePlayerMgr.GetInst().mSkillSaveData[a].mLevel;
            if (a != (int)Enum_Skill.UnityAds)
            {
                if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[a].skillData.Length > CGamePlayerMgr.GetInst().mSkillSaveData[a].mLevel)
                {
                    mpMeditationSkill[a].mpAccount.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[a].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[a].mLevel - 1].Account.ToString();
                    mpMeditationSkill[a].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[8];
                }
                else
                {
                    // The Max state hides the cash icon and makes the button non-interactable, and
                    // nothing in this method undoes that.
                    mpMeditationSkill[a].mpCashIcon.gameObject.SetActive(false);
                    mpMeditationSkill[a].mpBtn.interactable = false;

                    mpMeditationSkill[a].mpAccount.text = "Max";
                    mpMeditationSkill[a].mpAdd.text = string.Empty;
                    mpMeditationSkill[a].mpAccount.transform.localPosition = new Vector2(0, 0);
                }
            }
            else
            {
                mpMeditationSkill[a].mpAccount.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[a].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[a].mLevel - 1].Account.ToString();
                mpMeditationSkill[a].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[16];
            }

            SkillHoldChk(a);
        }
    }


    /// <summary>
    /// Fills the bar's title, level, gain for the next level, price and current per-tap value, then
    /// copies the per-tap text to the game-info panel. Values of 1000 or more are divided down by
    /// 1000 until they are below it, and each step moves one entry further in mTotalHealList for
    /// the mType label. Auto_sCale is called first whenever that shifted index reaches the last
    /// entry of mTotalHealList.
    /// </summary>
    public void SetMeditation()
    {
        mpMeditationBar.mpTitle.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7];
        mpMeditationBar.mpLevel.text = "Lv. " + CGamePlayerMgr.GetInst().mHeal.mLevel;

        // Below level 16, the gain is 10%, truncated: mCount 250 gives (long)275 - 250 = 25.
        if (CGamePlayerMgr.GetInst().mHeal.mLevel < 16)
        {
            mpMeditationBar.mpAdd.text = " + " + ((long)(CGamePlayerMgr.GetInst().mHeal.mCount * 1.1) - CGamePlayerMgr.GetInst().mHeal.mCount) + " "
                                       + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mType + CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[15];
        }
        else
        {
            // From level 16 on, the gain is 7%. Example: t = 2,345,000 scales to 2.345 with a = 2,
            // so the text shows "2.35" and uses the entry at mIndex + 2.
            float t = (float)(CGamePlayerMgr.GetInst().mHeal.mCount * 1.07) - CGamePlayerMgr.GetInst().mHeal.mCount;
            int a = 0;

            if (t >= 1000)
            {
                while (t >= 1000)
                {
                    t = (float)(t * 0.001);
                    a++;
                }

                if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mHeal.mIndex + a)
                {
                    mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
                }
                mpMeditationBar.mpAdd.text = " + " + t.ToString("##0.00") + " "
                                           + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex + a].mType + CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[15];

            }
            else
            {
                mpMeditationBar.mpAdd.text = " + " + (int)t + " "
                                           + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mType + CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[15];
            }

        }
        // If mPrice[1] is nonzero, the price shows it as the whole part, followed by the first two
        // digits of mPrice[0] padded to three digits, labelled with the entry at mUpIndex.
        // Example: mPrice[1] = 12 and mPrice[0] = 45 give "045", then "04", then "12.04".
        if (CGamePlayerMgr.GetInst().mHeal.mPrice[1] != 0)
        {
            if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mHeal.mUpIndex)
            {
                mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
            }
            mpMeditationBar.mpAccount.text = CGamePlayerMgr.GetInst().mHeal.mPrice[1] + "." +
                                             CGamePlayerMgr.GetInst().mHeal.mPrice[0].ToString("000").Substring(0, 2) + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mUpIndex].mType;
        }
        else
        {
            mpMeditationBar.mpAccount.text = CGamePlayerMgr.GetInst().mHeal.mPrice[0] + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mType;

        }

        float t_val = 0;
        // BuffChk must run first so that mBuff includes the current "skill_1" value before it
        // multiplies mCount.
        BuffChk();

        t_val = CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mHeal.mBuff;

        // Example: mCount 800 and mBuff 1.5 give 1200, which scales to 1.2 with t_Cout = 1 and
        // shows as "1.20". Below 1000, the raw float is printed unformatted.
        if (t_val >= 1000)
        {
            int t_Cout = 0;

            while (t_val >= 1000)
            {
                t_val = (float)(t_val * 0.001);
                t_Cout++;
            }

            if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mHeal.mIndex + t_Cout)
            {
                mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
            }

            mpMeditationBar.mpDec.text = (t_val.ToString("##0.00")) + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex + t_Cout].mType;
        }
        else
        {
            mpMeditationBar.mpDec.text = t_val + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mType;
        }

        mpMainBottomPanel.mpGameInfoPanel.mpTapHeal.text = mpMeditationBar.mpDec.text;
    }

    /// <summary>
    /// Index 3 is skipped here; its lock follows mIsActive through Set_Active_skill and
    /// SkillCool_4. For the other indices, a button stays locked with a "Lv. N" overlay until the
    /// player level reaches the Level of skillData[0].
    /// </summary>
    public void SkillBtnHoldChk(int tIndex)
    {
        if (tIndex != 3)
        {
            if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[0].Level > CGamePlayerMgr.GetInst().mHeal.mLevel)
            {
                mpMeditationSkillBtn[tIndex].enabled = false;
                mpMeditationSkillBtn[tIndex].mpHold.gameObject.SetActive(true);
                mpMeditationSkillBtn[tIndex].mpHoldText.text = "Lv. " + CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[0].Level;
            }
            else
            {
                mpMeditationSkillBtn[tIndex].mpHold.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unlike SkillBtnHoldChk, this test uses the Level of the current row (mLevel - 1) and swaps
    /// the upgrade button for a lock. Example: mLevel 3, row 2's Level 40 and player level 35 hide
    /// the button and show "Lv. 40".
    /// </summary>
    public void SkillHoldChk(int tIndex)
    {
        if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mLevel - 1].Level > CGamePlayerMgr.GetInst().mHeal.mLevel)
        {
            mpMeditationSkill[tIndex].mpBtn.gameObject.SetActive(false);
            mpMeditationSkill[tIndex].mpHold.gameObject.SetActive(true);
            mpMeditationSkill[tIndex].mpHoldText.text = "Lv. " + CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mLevel - 1].Level;
        }
        else
        {
            mpMeditationSkill[tIndex].mpHold.gameObject.SetActive(false);
            mpMeditationSkill[tIndex].mpBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts from 1 and adds every buff value: "skill_1" = 0.5 plus another entry of 0.25 gives
    /// 1.75, and entries zeroed by Skill_1 add nothing.
    /// </summary>
    public void BuffChk()
    {
        float tBuff = 1;

        foreach (KeyValuePair<string, float> tKV in CGamePlayerMgr.GetInst().mMeditationBuff)
        {
            tBuff += tKV.Value;
        }

        CGamePlayerMgr.GetInst().mHeal.mBuff = tBuff;
    }
}
