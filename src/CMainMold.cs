/*
 * Drives the main screen. Create wires the main panel and quest system, which requires
 * SetMainScene to have been called first. It also swaps backgrounds by active skill, either when a
 * skill opens or from saved skill timers, and keeps mBackGroundIndex as the shown background. It
 * turns taps into heal totals and effects, and switches to the yoga panel. The yoga panel's
 * activeInHierarchy is what OnTouch_Add_0, OnTouch_Add_1 and the fairy loop check to suppress
 * their visuals.
 */
using UnityEngine;

public class CMainMold : CMold
{
    public CMainScene mpMainScene;
    public CMainPanel mpMainPanel;
    public CPlayYogaPanel mpPlayYogaPanel;

    public CQuestSystem mpQuestSystem;

    public Sprite[] mBackHeart_BackArray;
    public Sprite[] mBackHeart_FrontArray;
    
    public CBackGround[] mpBcakGroundArray;

    /// <summary>
    /// Index into mpBcakGroundArray of the background now shown; it starts at 0.
    /// </summary>
    private int mBackGroundIndex;

    public void SetMainScene(CMainScene tpMainScene)
    {
        mpMainScene = tpMainScene;
    }

    /// <summary>
    /// The panel gets its back reference before its own Create, since code under it reaches the
    /// mold through mpMainMold.
    /// </summary>
    public override void Create()
    {
        mpMainPanel = GetComponentInChildren<CMainPanel>();
        mpMainPanel.SetMainMold(this);
        mpMainPanel.Create();

        mpQuestSystem = mpMainScene.mpQuestSystem;
        mpQuestSystem.SetMainMold(this);
        mpQuestSystem.DayEvent();
    }

    /// <summary>
    /// Skill 1 shows background 1 and turns on the tap-skill heart sprites and smile. Skill 2 shows
    /// a random background from 2 to 4. Either one animates only when it differs from the current
    /// background. Any other value is recorded as mBackGroundIndex without any animation.
    /// </summary>
    public void Open_ChangeBackGround(int tSkill_Index)
    {
        switch (tSkill_Index)
        {
            case 1:
                if (mBackGroundIndex != tSkill_Index)
                {
                    mpBcakGroundArray[mBackGroundIndex].Ani_Close();
                    mpBcakGroundArray[tSkill_Index].Ani_Opne();
                    mpMainPanel.mpCharacter.mIsSkill_1 = true;
                    mpMainPanel.mpCharacter.mpBackHeartImg.sprite = mBackHeart_BackArray[1];
                    mpMainPanel.mpCharacter.mpBackHeartBar.sprite = mBackHeart_FrontArray[1];
                    mpMainPanel.mpCharacter.mpSmile.SetActive(true);
                }
                break;
            case 2:
                int tTemp = Random.Range(2, 5);
                if (mBackGroundIndex != tTemp)
                {
                    mpBcakGroundArray[mBackGroundIndex].Ani_Close();
                    mpBcakGroundArray[tTemp].Ani_Opne();
                }
                tSkill_Index = tTemp;
                break;
        }

        mBackGroundIndex = tSkill_Index;
    }

    /// <summary>
    /// Picks the skill with the largest positive remaining mTime, with ties going to the later one,
    /// and maps skill i to case i + 1. For example, times [0, 30, 10] give 30 at i = 1, so case 2
    /// shows a random background from 2 to 4. If no time is positive, or the winner is i of 2 or
    /// more, background 0 is shown.
    /// </summary>
    public void Load_ChangeBackGround()
    {
       
        int tSkill_Index =0;

        int tTemp1 = 0;
        tTemp1 = CGamePlayerMgr.GetInst().mSkillSaveData[0].mTime;
        for (int ti = 0; ti < CGamePlayerMgr.GetInst().mSkillSaveData.Length; ti++)
        {
            if (tTemp1 <= CGamePlayerMgr.GetInst().mSkillSaveData[ti].mTime)
            {
                if (CGamePlayerMgr.GetInst().mSkillSaveData[ti].mTime > 0)
                {
                    tTemp1 = CGamePlayerMgr.GetInst().mSkillSaveData[ti].mTime;
                    tSkill_Index = ti + 1;
                }
            }
        }
        // The tap-skill visuals follow the Tap timer on its own, whichever background wins.
        if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime > 0)
        {
            mpMainPanel.mpCharacter.mIsSkill_1 = true;
            mpMainPanel.mpCharacter.mpBackHeartImg.sprite = mBackHeart_BackArray[1];
            mpMainPanel.mpCharacter.mpBackHeartBar.sprite = mBackHeart_FrontArray[1];
            mpMainPanel.mpCharacter.mpSmile.SetActive(true);
        }
        else
        {
            mpMainPanel.mpCharacter.mIsSkill_1 = false;
            mpMainPanel.mpCharacter.mpBackHeartImg.sprite = mBackHeart_BackArray[0];
            mpMainPanel.mpCharacter.mpBackHeartBar.sprite = mBackHeart_FrontArray[0];
            mpMainPanel.mpCharacter.mpSmile.SetActive(false);
        }


        switch (tSkill_Index)
        {

            case 1:
                if (mBackGroundIndex != tSkill_Index)
                {
                    mpBcakGroundArray[mBackGroundIndex].Ani_Close();
                    mpBcakGroundArray[tSkill_Index].Ani_Opne();
                }
                break;
            case 2:
                int tTemp = Random.Range(2, 5);
                if (mBackGroundIndex != tTemp)
                {
                    mpBcakGroundArray[mBackGroundIndex].Ani_Close();
                    mpBcakGroundArray[tTemp].Ani_Opne();
                }
                tSkill_Index = tTemp;
                break;
            default:
                if (mBackGroundIndex != 0)
                {
                    mpBcakGroundArray[mBackGroundIndex].Ani_Close();
                    mpBcakGroundArray[0].Ani_Opne();
                }
                tSkill_Index = 0;
                break;
        }

        mBackGroundIndex = tSkill_Index;
    }

    /// <summary>
    /// Plays effect 0 unless it is already playing; everything after that is the same as
    /// OnTouch_Add_1.
    /// </summary>
    public void OnTouch_Add_0()
    {   
        if (!CEffectMgr.GetInst().IsPlaying(0))
        {
            CEffectMgr.GetInst().Play(0);
        }

        mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.Skill_1Tap((int)TapType.End);
        mpMainScene.mpMainMold.mpQuestSystem.Q_Tap();
        // Adds mHeal.mCount times mHeal.mBuff, cut to a long, to the total at mHeal.mIndex. For
        // example, 3 times 1.5 adds 4. At 1000 or more, Calculation_High takes that index.
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += (long)(CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mHeal.mBuff);
        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
        {
            mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
        }
        // The particle and floating text appear only outside yoga play and when mYogaMode is 0.
        if (!mpPlayYogaPanel.gameObject.activeInHierarchy)
        {
            if (CGamePlayerMgr.GetInst().mYogaMode == 0)
            {
                CPF_Heart_Particle tpObj;
                // A smile particle is used while the Tap skill timer runs, and a heart otherwise.
                if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime > 0)
                {
                    tpObj = Instantiate(CPFMgr.GetInst().mpPF_Smile_Particle, new Vector3(0, 0, 0), Quaternion.identity);
                }
                else
                {
                    tpObj = Instantiate(CPFMgr.GetInst().mpPF_Heart_Particle, new Vector3(0, 0, 0), Quaternion.identity);
                }
                tpObj.transform.SetParent(mpMainScene.mpMainMold.mpMainPanel.mpCharacter.mpBackHeart);
                // The local position and scale are reset after SetParent, so the effect sits at
                // the parent's origin at unit scale.
                tpObj.transform.localPosition = new Vector3(0.0f, 0f, 0);
                tpObj.transform.localScale = new Vector3(1, 1, 1);

                CPFHealText tHealText = Instantiate(CPFMgr.GetInst().mpPFHealText, new Vector2(0, 0), Quaternion.identity);
                tHealText.transform.SetParent(mpMainScene.mpMainTopUIMold.mpTotalHeal.transform);
                tHealText.transform.localScale = new Vector3(1, 1, 1);
                tHealText.transform.localPosition = new Vector2(43, -56.5f);
            }
        }

    }

    public void OnTouch_Add_1()
    {
        mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.Skill_1Tap((int)TapType.End);
        mpMainScene.mpMainMold.mpQuestSystem.Q_Tap();
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += (long)(CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mHeal.mBuff);
        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
        {
            mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
        }
        if (!mpPlayYogaPanel.gameObject.activeInHierarchy)
        {
            if (CGamePlayerMgr.GetInst().mYogaMode == 0)
            {
                CPF_Heart_Particle tpObj;
                if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime > 0)
                {
                    tpObj = Instantiate(CPFMgr.GetInst().mpPF_Smile_Particle, new Vector3(0, 0, 0), Quaternion.identity);
                }
                else
                {
                    tpObj = Instantiate(CPFMgr.GetInst().mpPF_Heart_Particle, new Vector3(0, 0, 0), Quaternion.identity);
                }
                tpObj.transform.SetParent(mpMainScene.mpMainMold.mpMainPanel.mpCharacter.mpBackHeart);
                tpObj.transform.localPosition = new Vector3(0.0f, 0f, 0);
                tpObj.transform.localScale = new Vector3(1, 1, 1);

                CPFHealText tHealText = Instantiate(CPFMgr.GetInst().mpPFHealText, new Vector2(0, 0), Quaternion.identity);
                tHealText.transform.SetParent(mpMainScene.mpMainTopUIMold.mpTotalHeal.transform);
                tHealText.transform.localScale = new Vector3(1, 1, 1);
                tHealText.transform.localPosition = new Vector2(43, -56.5f);
            }
        }
        
    }

    /// <summary>
    /// Hides the top UI and the touch input, then hides whichever character the yoga mode shows.
    /// Mode 1 uses the rest character; otherwise the main character's event is stopped and the
    /// character is closed.
    /// </summary>
    public void PlayYoga(int tIndex)
    {
        mpMainScene.mpMainTopUIMold.mpTotalHeal.gameObject.SetActive(false);
        mpMainScene.mpMainTopUIMold.mpGardeninfo.gameObject.SetActive(false);
        mpMainScene.mpMainTopUIMold.mpChange.gameObject.SetActive(false);
        mpMainScene.mpMainTopUIMold.mpQuest.gameObject.SetActive(false);
        mpMainScene.mpMainTopUIMold.mpSetting.gameObject.SetActive(false);
        mpMainScene.mpMainTopUIMold.mpMusic.gameObject.SetActive(false);
       
        mpMainPanel.mpTouchPanel.Close();
        if (CGamePlayerMgr.GetInst().mYogaMode == 1)
        {
            mpMainPanel.mpRestCharacter.gameObject.SetActive(false);
        }
        else
        {
            mpMainPanel.mpCharacter.EventStop();
            mpMainPanel.mpCharacter.Close();
            mpMainPanel.mpTouchPanel.Close();
        }
        mpPlayYogaPanel.gameObject.SetActive(true);
        mpPlayYogaPanel.PlayYoga(tIndex);
    }
}
