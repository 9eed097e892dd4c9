/*
 * Shows a confirmation popup for one of four skill actions picked by the type passed to Create:
 * levelling a meditation skill, levelling a yoga skill, a charge priced by the Enum_Skill.UnityAds
 * meditation entry, or buying a yoga skill. Create turns on the matching sub-view and fills its
 * texts from the shared CGamePlayerMgr tables in the current language. It then calls LevelUpChk,
 * which enables the confirm button only when mCash covers the price shown. The confirm handler
 * passes the action to the main scene's calculation object, refreshes the matching bottom panel
 * and closes the popup. Type and index stay in fields between Create and the click.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSkillLevelUpPanel : CMold
{
    public CPopUpMold mpPopUpMold;

    public Text mpTitle;
    public Text mpNextCash;
    public Button mpNextBtn;

    public Text mpCurrent;
    public Text mpNext;

    public GameObject mpSkillLevelUp;

    //지식흡수교육
    public Text mpContent;
    public Image mpSkillBuyImg;            //0 : 지식 흡수 교육 /  1 : 명상 지휘관
    public GameObject mpSkillBuy;

    public Sprite[] mSkillImg;

    //충전관련
    public Text mpChargeContent;
    public GameObject mpCharge;


    int mType; //0 : 명상스킬, 1 : 요가스킬, 2: 명상 토큰 충전 3 : 구매

    /// <summary>
    /// Row index into the skill table and its save data for types 0, 1 and 3. Type 2 ignores it and
    /// always uses the Enum_Skill.UnityAds row.
    /// </summary>
    int mIndex;
    public override void Create(int tType, int tIndex)
    {
        // Generic title from popup language entry 31. Each of types 0 to 3 overwrites it below, so
        // it stays only for a type outside that range.
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[31];
        mType = tType;
        mIndex = tIndex;
        switch (mType)
        {
            case 0:
                mpSkillLevelUp.SetActive(true);
                mpSkillBuy.SetActive(false);
                mpCharge.SetActive(false);
                mpTitle.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].title[CGamePlayerMgr.GetInst().mLanguageType];
                // Levels are one-based: skillData[mLevel - 1] describes the current level and
                // skillData[mLevel] the next, so mLevel must be at least 1 and below the table
                // length. Example: a skill at level 3 shows skillData[2] as current, skillData[3]
                // as next, and skillData[2].Account as the price.
                mpCurrent.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mLevel - 1].Dec[CGamePlayerMgr.GetInst().mLanguageType];
                mpNext.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mLevel].Dec[CGamePlayerMgr.GetInst().mLanguageType];
                mpNextCash.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[tIndex].mLevel - 1].Account.ToString();
                break;
            case 1:
                mpSkillLevelUp.SetActive(true);
                mpSkillBuy.SetActive(false);
                mpCharge.SetActive(false);
                mpTitle.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].title[CGamePlayerMgr.GetInst().mLanguageType];
                mpCurrent.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mLevel - 1].Dec[CGamePlayerMgr.GetInst().mLanguageType];
                mpNext.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mLevel].Dec[CGamePlayerMgr.GetInst().mLanguageType];
                mpNextCash.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mLevel - 1].Account.ToString();
                break;
            case 2:
                mpSkillLevelUp.SetActive(false);
                mpSkillBuy.SetActive(false);
                mpCharge.SetActive(true);
                // The charge offer has a single data row, so its description and price both come
                // from skillData[0].
                mpTitle.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].title[CGamePlayerMgr.GetInst().mLanguageType];
                mpChargeContent.text= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[0].Dec[CGamePlayerMgr.GetInst().mLanguageType];
                mpNextCash.text = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[0].Account.ToString();
                break;
            case 3:
                mpSkillLevelUp.SetActive(false);
                mpSkillBuy.SetActive(true);
                mpCharge.SetActive(false);
                // Indices above 5 get the second sprite and the rest get the first: index 6 shows
                // mSkillImg[1] and index 5 shows mSkillImg[0]. mSkillImg needs at least two
                // entries.
                if (mIndex > 5)
                {
                    mpSkillBuyImg.sprite = mSkillImg[1];
                }
                else
                {
                    mpSkillBuyImg.sprite = mSkillImg[0];
                }

                mpTitle.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[mIndex].title[CGamePlayerMgr.GetInst().mLanguageType] ;
                mpContent.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[mIndex].skillData[0].Dec[CGamePlayerMgr.GetInst().mLanguageType];
                mpNextCash.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[mIndex].skillData[0].Account.ToString();
                break;
        }

        // Interactivity is set only here, after the texts are filled, and is not recalculated
        // while the popup stays open.
        LevelUpChk();
    }

    /// <summary>
    /// Enables the confirm button when mCash is at least the price Create displayed, using the same
    /// lookup rules. A tie counts as affordable: with a price of 100, cash of 100 enables it and
    /// cash of 99 disables it. A type outside 0 to 3 leaves the button's previous state untouched.
    /// </summary>
    void LevelUpChk()
    {
        switch (mType)
        {
            case 0:         //명상 스킬

                if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[mIndex].skillData[CGamePlayerMgr.GetInst().mSkillSaveData[mIndex].mLevel - 1].Account <= CGamePlayerMgr.GetInst().mCash)
                {
                    mpNextBtn.interactable = true;
                }
                else
                {
                    mpNextBtn.interactable = false;
                }
                break;
            case 1:         //요가 스킬

                if (CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[mIndex].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[mIndex].mLevel - 1].Account <= CGamePlayerMgr.GetInst().mCash)
                {
                    mpNextBtn.interactable = true;
                }
                else
                {
                    mpNextBtn.interactable = false;
                }
                break;
            case 2:
                if (CGamePlayerMgr.GetInst().mCash >= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[0].Account)
                {
                    mpNextBtn.interactable = true;
                }
                else
                {
                    mpNextBtn.interactable = false;
                }
                break;
            case 3:
                if (CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[mIndex].skillData[0].Account >= 0)
                {
                    mpNextBtn.interactable = true;
                }
                else
                {
                    mpNextBtn.interactable = false;
                }
                
                break;
        }
        
    }

    /// <summary>
    /// Carries out the confirmed action. This method does no cash check of its own and relies on
    /// the interactivity set by LevelUpChk. Each case calls the calculation object first and
    /// refreshes the bottom panel afterwards, so the refresh shows whatever that call changed, then
    /// closes the popup.
    /// </summary>
    public void OnClickbtn_LevelUp()
    {
        switch (mType)
        {
            case 0:         //명상 스킬
                // Passes the skill's save-data entry together with its index. The first argument
                // matches the popup type: 0 here and 1 in the yoga case.
                mpPopUpMold.mpMainScene.mpCalculation.SkillBuy(0, CGamePlayerMgr.GetInst().mSkillSaveData[mIndex], mIndex);
                mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.SetMeditationSkill();
                mpPopUpMold.Close();
                break;
            case 1:         //요가 스킬
                mpPopUpMold.mpMainScene.mpCalculation.SkillBuy(1, CGamePlayerMgr.GetInst().mYogaSkillSaveData[mIndex], mIndex);
                mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.SetYogaSkillData(mIndex);
                mpPopUpMold.Close();
                break;
            case 2:         //명상 스킬 충전
                mpPopUpMold.mpMainScene.mpCalculation.Skill_Charge();
                mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.Set_Active_skill(3);
                mpPopUpMold.Close();
                break;
            case 3:         //요가 스킬 지식 흡수
                mpPopUpMold.mpMainScene.mpCalculation.Skill_Get(mIndex);
                mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.YogaSkillGet(mIndex);
                mpPopUpMold.Close();
                break;
        }
    }
}
