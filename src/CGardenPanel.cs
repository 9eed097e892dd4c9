/*
 * Drives the garden popup: it shows the garden level and experience, marks each garden slot as
 * open, claimable or locked, and applies a slot's reward when its get button is pressed. Every
 * method reads and writes the shared player state in CGamePlayerMgr and the garden table
 * mCGardenAns.garden. A claim runs GetEvent, which records the entry's step, unlocks a skill or
 * plays a character or tree stage change on the main scene, then closes every popup through
 * Close2. GardenLevelUp then spends experience for at most one level and refreshes the main
 * scene's panels and the garden quest.
 */
using UnityEngine;
using UnityEngine.UI;


public class CGardenPanel : CMold
{
    public CPopUpMold mpPopUpMold;

    public Text mpLevelText;
    public Image mpExpBar;
    public Text mpExpText;

    public Text mpTitleText;

    //  Garden Data
    public CGardenData[] mpGardenData;


    /// <summary>
    /// Level and experience are drawn before the slot list, and all three read the player state
    /// afresh, so calling Create again redraws the whole panel.
    /// </summary>
    public override void Create()
    {
        SetLevel();
        SetExp();
        SetGardenDataList();
    }

    /// <summary>
    /// Entries 0 and 1 of the popup language table for the current language give the title and the
    /// level label prefix, and the level number is appended after the prefix.
    /// </summary>
    public void SetLevel()
    {
        mpTitleText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[0];
        mpLevelText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[1]+CGamePlayerMgr.GetInst().mGarden.mLevel.ToString();
    }

    public void SetExp()
    {
        // mLevel counts from 1 and level n costs garden[n-1].Exp, so a level above the table
        // length means every entry has been passed and the bar is shown full as Max.
        if(CGamePlayerMgr.GetInst().mGarden.mLevel> CGamePlayerMgr.GetInst().mCGardenAns.garden.Length)
        {
            mpExpBar.fillAmount = 1;
            mpExpText.text = "Max";
        }
        else
        {
            // Fill is the share of the current level's cost already earned; level 2 with 30 exp
            // against a garden[1].Exp of 120 gives 0.25 and the text 30 / 120 ( 25.00 % ).
            mpExpBar.fillAmount = (float)CGamePlayerMgr.GetInst().mGarden.mExp / CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel-1].Exp;
            mpExpText.text = CGamePlayerMgr.GetInst().mGarden.mExp + " / " + CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 1].Exp + " ( " + (mpExpBar.fillAmount * 100f).ToString("#0.00")+" % ) ";
        }
    }

    /// <summary>
    /// tIndex is a garden table index and not the slot being opened, since GetEvent(tIndex) opens
    /// slot tIndex + 1; the level-up check runs only after GetEvent has applied the reward and
    /// closed the popups.
    /// </summary>
    public void OnClickbtn_Get(int tIndex)
    {

        GetEvent(tIndex);
        GardenLevelUp();

    }

    /// <summary>
    /// Slot n takes its unlock requirement from garden[n-1], the same entry whose claim through
    /// GetEvent opens slot n; slot 0 has no preceding entry and is tested first, so garden[-1] is
    /// never read.
    /// </summary>
    public void SetGardenData(int tIndex)
    {
        // set player data 
        if (tIndex == 0)
        {
            
            // Slot 0 is the starting slot and never shows the lock overlay or the lock button.
            mpGardenData[tIndex].mpBtnHold.gameObject.SetActive(false);
            mpGardenData[tIndex].mpHold.gameObject.SetActive(false);
        }
        else if (CGamePlayerMgr.GetInst().mGarden.mIsOpen[tIndex])
        {
            // An already opened slot keeps its get button visible but disabled, labelled with
            // language entry 2.
            mpGardenData[tIndex].mpBtnHold.gameObject.SetActive(false);
            mpGardenData[tIndex].mpHold.gameObject.SetActive(false);
            mpGardenData[tIndex].mpGetBtn.interactable = false;
            mpGardenData[tIndex].mpGetBtnText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[2];
        }
        else if (CGamePlayerMgr.GetInst().mGarden.mLevel >= CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex-1].Level - 1 &&
            CGamePlayerMgr.GetInst().mGarden.mExp >= CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex-1].Exp)
        {
            // Reached when the player level is at least one below the entry's Level and the
            // experience covers its Exp; with garden[2].Level 4 and Exp 200, a level 3 player
            // holding 200 exp can claim slot 3.
            mpGardenData[tIndex].mpBtnHold.gameObject.SetActive(false);
            mpGardenData[tIndex].mpGetBtn.gameObject.SetActive(true);
            mpGardenData[tIndex].mpGetBtnText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[3];
        }
        else
        {
            // Otherwise the slot is locked: the overlay and lock button show the required level
            // and the get button is hidden.
            mpGardenData[tIndex].mpBtnHold.gameObject.SetActive(true);
            mpGardenData[tIndex].mpHold.gameObject.SetActive(true);
            mpGardenData[tIndex].mpBtnHoldText.text = "Lv. " + CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex-1].Level;
            mpGardenData[tIndex].mpGetBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Raises at most one level per call; the check still passes when mLevel equals the table
    /// length, after which mLevel exceeds the length and SetExp shows Max.
    /// </summary>
    public void GardenLevelUp()
    {
        if(CGamePlayerMgr.GetInst().mGarden.mLevel <= CGamePlayerMgr.GetInst().mCGardenAns.garden.Length && CGamePlayerMgr.GetInst().mGarden.mExp >= CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 1].Exp)
        {
            // The cost is subtracted instead of resetting experience, so surplus carries over;
            // level 2 with 150 exp and a cost of 120 becomes level 3 with 30 exp.
            CGamePlayerMgr.GetInst().mGarden.mExp -= CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 1].Exp;
            CGamePlayerMgr.GetInst().mGarden.mLevel++;
            mpPopUpMold.mpMainScene.mpMainTopUIMold.SetGardenLevel();

            // yoga skill data set   set Open => old ui(send Open)  => new ui
            mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.SetYogaBarDataList();

            // outing data set
            mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpOutingPanel.SetOutingDataList(); // important

            // garden new off
            mpPopUpMold.mpMainScene.mpMainTopUIMold.mpGardenNew.SetActive(false);

            // Quest 4 stores the garden level itself as its progress, and Q_Garden is called only
            // after that value is set.
            CGamePlayerMgr.GetInst().mQuestSaveData[4].mCurrentValue = CGamePlayerMgr.GetInst().mGarden.mLevel;
            mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Garden(); // important
        }

    }

    /// <summary>
    /// Reads Type and Step from garden[tIndex]: type 0 drives the character's next event, types 1
    /// to 5 also open the matching yoga skill, and every nonzero type shows the matching tree stage
    /// on the main panel.
    /// </summary>
    public void GetEvent(int tIndex)
    {
        // mStep[Type] only moves forward here, so an entry whose Step is lower than the one
        // recorded leaves the stage unchanged.
        if (CGamePlayerMgr.GetInst().mGarden.mStep[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type] < CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Step)
        {
            CGamePlayerMgr.GetInst().mGarden.mStep[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type] = CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Step;
        }

        // Character Next
        if (CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type < 6 && CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type != 0)
        {
            // Types 1 to 5 map to yoga skill slots 0 to 4, and a skill is opened and its view
            // refreshed only the first time.
            if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1].mIsOpen == false)
            {
                CGamePlayerMgr.GetInst().mYogaSkillSaveData[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1].mIsOpen = true;
                mpPopUpMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.SetYogaSkillData(CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1);
            }
        }
        else if (CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type == 0)
        {
            // For type 0 the stage is forced to Step - 1, overriding the raise above, and each
            // such claim adds one to quest 10's progress.
            CGamePlayerMgr.GetInst().mGarden.mStep[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type] = CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Step-1;
            CGamePlayerMgr.GetInst().mQuestSaveData[10].mCurrentValue++;
            mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Yomi();
        }

        // OpenToNextGarden
        CGamePlayerMgr.GetInst().mGarden.mIsOpen[tIndex + 1] = true;
        // Entry tIndex opens slot tIndex + 1, so the last table entry needs a slot after it; the
        // opened slot's button is disabled at once, as SetGardenData draws open slots.
        mpGardenData[tIndex + 1].mpGetBtn.interactable = false;




        // SetGardenObj
        for (int a = 0; a < CGamePlayerMgr.GetInst().mGarden.mStep[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type]; a++)
        {
            // next event
            if(CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type == 0)
            {
                // Only the last pass, where a is mStep[0] - 1, acts for type 0; Step 3 stores 2
                // and plays char_next1 with effect 11 and a 2.5 second event.
                if (a == CGamePlayerMgr.GetInst().mGarden.mStep[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type] - 1)
                {
                    // A nonzero yoga mode is set to 1 before OnClickbtn_YogaChange is called, and
                    // mode 0 skips the call.
                    if (CGamePlayerMgr.GetInst().mYogaMode == 0)
                    {
                    }
                    else
                    {
                        CGamePlayerMgr.GetInst().mYogaMode = 1;
                        mpPopUpMold.mpMainScene.mpMainTopUIMold.OnClickbtn_YogaChange();
                    }

                    mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.mpChar_NextAni.SetTrigger("char_next" + a);

                    // Stages 0 to 3 each have their own effect and event delay, and a stage of 4
                    // or more only sets the animator trigger.
                    switch (a)
                    {
                        case 0:             
                            CEffectMgr.GetInst().Play(10);
                            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.StartChar_NextEvent(1.0f);
                            break;
                        case 1:                           
                            CEffectMgr.GetInst().Play(11);
                            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.StartChar_NextEvent(2.5f);
                            break;                 
                        case 2:                          
                            CEffectMgr.GetInst().Play(12);
                            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.StartChar_NextEvent(8.0f);
                            break;
                        case 3:                          
                            CEffectMgr.GetInst().Play(13);
                            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.StartChar_NextEvent(3.5f);
                            break;
                    }
                }
            }else if (a == CGamePlayerMgr.GetInst().mGarden.mStep[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type]-1)
            {
                
                if (CGamePlayerMgr.GetInst().mYogaMode == 0)
                {
                }
                else
                {
                    CGamePlayerMgr.GetInst().mYogaMode = 1;
                    mpPopUpMold.mpMainScene.mpMainTopUIMold.OnClickbtn_YogaChange();
                }
                
                // For other types only stage mStep - 1 on tree Type - 1 is shown and every earlier
                // stage is hidden; type 2 with mStep 3 hides stages 0 and 1 and shows stage 2 with
                // trigger Tree2_2.
                mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpTree[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type-1].mpCTree_[a].gameObject.SetActive(true);
                mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpTree[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type-1].mpAnimator.SetTrigger("Tree" + CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type + "_" + a);
                
                // frog type change 
                if (CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type == 7)
                {
                    {
                        // Type 7 plays effect 7, 8 or 9 for stages 0 to 2 and none for a later
                        // stage, and every other type plays effect 7.
                        switch (a)
                        {
                            case 0:
                                CEffectMgr.GetInst().Play(7);
                                break;
                            case 1:
                                CEffectMgr.GetInst().Play(8);
                                break;
                            case 2:
                                CEffectMgr.GetInst().Play(9);
                                break;
                        }
                    }
                }
                else
                {
                    CEffectMgr.GetInst().Play(7);
                }
                // Index update

                mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpTree[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1].mCurrentIndex = a;

                // Count update
                if(a>0)
                {
                    // A new stage takes over the count of the stage before it before SetChangeData
                    // is called for that tree and stage, while stage 0 keeps its own count.
                    mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpTree[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1].mpCTree_[a].mCount = mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpTree[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1].mpCTree_[a - 1].mCount;
                    mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.SetChangeData(CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1, a);
                }
                
            }
            else
            {
                mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpTree[CGamePlayerMgr.GetInst().mCGardenAns.garden[tIndex].Type - 1].mpCTree_[a].gameObject.SetActive(false);
            }


        }
        
        // popup off
        
        mpPopUpMold.Close2();
    }

    public void SetGardenDataList()
    {
        // Every slot is redrawn in index order, starting with the special slot 0.
        for (int a = 0; a < mpGardenData.Length; a++)
        {
            SetGardenData(a);
        }
    }
}
