/*
 * Plays an auto-clicker skill effect and credits its heal. Skill_Start shows the effect object,
 * fires the animator's skill trigger and plays every particle system. Skill_3 multiplies the
 * current heal by the skill's value for its saved level, adds the result to the total, and writes
 * the scaled amount to mpText.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSkill_3Fx : CMold
{
    public CCharacter mpCharacter;
    public Text mpText;

    public GameObject mpSkill3_Fx;
    public Animator mpAnimator;
    public ParticleSystem[] mpParticleSystem;

    long tTempHeal;
    public void Skill_Start()
    {
        mpSkill3_Fx.SetActive(true);
        mpAnimator.SetTrigger("skill");
        for (int i = 0; i < mpParticleSystem.Length; i++)
        {
            mpParticleSystem[i].Play();
        }


    }
    public void Skill_3()
    {
        tTempHeal = CGamePlayerMgr.GetInst().mHeal.mCount;
        int tIndex = CGamePlayerMgr.GetInst().mHeal.mIndex;
        // The saved level starts at 1, so level 1 reads skillData[0].
        tTempHeal = tTempHeal * CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.AutoClicker].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mLevel - 1].Value0;

        float tTempHeal2 = tTempHeal;
        // Scaled like the jewelry reward, so 5000 at index 0 becomes 5.00 with the unit of index
        // 1. The label always uses two decimals and the unit text, even when there is no step.
        while (tTempHeal2 >= 1000.0f)
        {
            tTempHeal2 /= 1000.0f;
            tIndex++;
        }
        if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= tIndex)
        {
            mpCharacter.mpMainPanel.mpMainMold.mpMainScene.mpCalculation.Auto_sCale();
        }


        mpText.text = tTempHeal2.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[tIndex].mType;
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += tTempHeal;
        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000L)
        {
            mpCharacter.mpMainPanel.mpMainMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
        }
    }




}
