// The garden, the character's costumes and the quests, played through the start program.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a fresh or seeded save through Play and Host. Play.Do presses buttons and waits as a
/// finger would, and Play.Refused expects a press to be turned down. The checks then read live
/// fields on Play.Mgr, scene objects got with Host.Find, PlayerPrefs, and the text that
/// Host.Run("show ...") reports.
/// </summary>
public class GardenTests
{
    /// <summary>
    /// Gives the local date tDays from today as one int whose digits are year, month and day.
    /// DateTime.AddDays does the calendar arithmetic, so Day(-1) is the real previous date even
    /// across a month end. The result is compared with the int saved under toDay.
    /// </summary>
    static int Day(int tDays) => int.Parse(DateTime.Now.AddDays(tDays).ToString("yyyyMMdd"));

    // A saved game with this garden (and costumes), started again.
    static void Seed(string tGarden, string tCos = null)
    {
        // Starts a new game, overwrites the saved garden JSON (and the costume JSON when given),
        // then restarts so the game comes up from those strings. The writes must fall between
        // NewGame and Restart to be the ones loaded. With tCos null the costume key stays as
        // NewGame left it, which CostumeSaleRefusals shows is no key at all.
        Play.NewGame();
        PlayerPrefs.SetString("Garden", tGarden);
        if (tCos != null) PlayerPrefs.SetString("Character_CosSaveData", tCos);
        Play.Restart();
    }

    /// <summary>
    /// Row 0 is type 1 at step 1. Taking it with 2 exp, level 1's requirement, sets mStep[1] to 1,
    /// opens yoga skill 0 and garden slot 1, and shows stage 0 of tree 0 with the Tree1_0 trigger,
    /// all without a popup.
    /// </summary>
    [Fact]
    public void GardenRowUnlocksYogaSkillAndShowsTreeStage()
    {
        Play.NewGame();
        Play.Mgr.mGarden.mExp = 2;
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden");
        // The row panels are named from 1 while Get takes a 0-based row, so mpGardenData1 holds
        // row 0's get button.
        string tShow = Host.Run("show CGardenPanel");
        Assert.Contains("mpGardenData1/mpGetBtn/mpGetBtnText: 받기", tShow);
        Assert.Contains("mpGardenData2/mpBtnHold/mpBtnHoldText: Lv. 3", tShow);    // not reached yet
        Assert.Contains("mpGardenData25/mpBtnHold/mpBtnHoldText: Lv. 26", tShow);  // the last row has its entry

        Play.Do("press CGardenPanel.OnClickbtn_Get 0");
        CTree tTree = Host.Find<CMainPanel>().mpTree[0];
        Assert.Equal(1, Play.Mgr.mGarden.mStep[1]);
        Assert.True(Play.Mgr.mYogaSkillSaveData[0].mIsOpen);
        Assert.True(Play.Mgr.mGarden.mIsOpen[1]);
        Assert.True(tTree.mpCTree_[0].gameObject.activeSelf);
        Assert.Contains("Tree1_0", tTree.mpAnimator.triggers);
        Assert.False(Host.Find<CPopUpMold>().gameObject.activeSelf);
    }

    [Fact]
    public void GetEventByRowType()
    {
        Play.NewGame();
        Play.Mgr.mGarden.mLevel = 12;                            // rows 0 to 10 can be taken
        Play.Mgr.mGarden.mExp = 10000;
        // Every Get below comes after opening the garden again, as these tests do between rows.
        CMainPanel tPanel = Host.Find<CMainPanel>();

        // Type 0 (row 2, step 2): the character grows to its next look, counted by quest slot 10.
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden", "press CGardenPanel.OnClickbtn_Get 2", "wait 1.5");
        Assert.Equal(1, Play.Mgr.mGarden.mStep[0]);
        Assert.Equal(1, Play.Mgr.mQuestSaveData[10].mCurrentValue);
        Assert.False(Play.Mgr.mQuestSaveData[10].mIsGet);
        // Growth step 1 shows look 1 in place of look 0 on the awake character.
        // WearCostumeHairAndMat seeds mStep[0] as 1 and reads mpCharacterData[1] on the same
        // basis.
        Assert.True(tPanel.mpCharacter.mpCharacterData[1].gameObject.activeSelf);
        Assert.False(tPanel.mpCharacter.mpCharacterData[0].gameObject.activeSelf);

        // Type 6 (row 6): a tree only, no yoga skill behind it.
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden", "press CGardenPanel.OnClickbtn_Get 6");
        // Tree slots follow the type minus one: type 1 uses mpTree[0] and type 6 uses mpTree[5].
        // Yoga skill 5 stays shut for type 6.
        Assert.True(tPanel.mpTree[5].mpCTree_[0].gameObject.activeSelf);
        Assert.False(Play.Mgr.mYogaSkillSaveData[5].mIsOpen);

        // Type 1 step 2 (row 9) after step 1: stage 1 replaces stage 0 and keeps its gold hearts.
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden", "press CGardenPanel.OnClickbtn_Get 0");
        // Stage 0 is given two gold hearts by hand so the stage change can be seen carrying them.
        // Stage 1 starts with mCount 2 and its heart at index 1 lit, one heart per count, as a
        // count of 1 lights heart 0 in GoldHeartGrowsAndComesBack.
        tPanel.mpTree[0].mpCTree_[0].mCount = 2;
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden", "press CGardenPanel.OnClickbtn_Get 9");
        CTree tTree = tPanel.mpTree[0];
        Assert.Equal(2, Play.Mgr.mGarden.mStep[1]);
        Assert.Equal(1, tTree.mCurrentIndex);
        Assert.False(tTree.mpCTree_[0].gameObject.activeSelf);
        Assert.True(tTree.mpCTree_[1].gameObject.activeSelf);
        Assert.Equal(2, tTree.mpCTree_[1].mCount);
        Assert.True(tTree.mpCTree_[1].mGoldHeartArray[1].gameObject.activeSelf);

        // A taken row can't be taken again; a lower step (type 2: row 10 is step 2, row 1 step 1) never lowers the type's step.
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden");
        // Row 0 was taken above, so a second press is refused.
        Play.Refused("press CGardenPanel.OnClickbtn_Get 0");
        // Row 10 lifts type 2 to step 2 first. Row 1, at step 1, is taken after it and leaves
        // mStep[2] at 2, so a type keeps the highest step taken.
        Play.Do("press CGardenPanel.OnClickbtn_Get 10", "press CMainTopUIMold.OnClickbtn_Garden", "press CGardenPanel.OnClickbtn_Get 1");
        Assert.Equal(2, Play.Mgr.mGarden.mStep[2]);
    }

    /// <summary>
    /// A learned yoga skill pays 1 garden exp when pressed. 4 + 1 = 5 passes level 1's 2, so the
    /// garden badge lights before any row is taken. Taking row 0 then raises the garden to level 2,
    /// keeps 3 exp, lets the yoga list open pose 3, sets quest slot 4 to the new level and lights
    /// the top badge.
    /// </summary>
    [Fact]
    public void YogaSkillExpLightsBadgeAndGardenLevelsUp()
    {
        Play.NewGame();
        CMainTopUIMold tTop = Host.Find<CMainTopUIMold>();
        Play.Mgr.mGarden.mExp = 4;
        Play.Mgr.mHeal.mLevel = 6;                               // pose 3 waits for garden level 2
        Play.Mgr.mYogaSkillSaveData[6].mIsOpen = true;           // skill 7 learned, its +1 exp ready
        // Bottom tab 2 is the yoga panel, and skill 7 is mYogaSkillSaveData[6], opened by hand
        // above.
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_YogaSkill", "wait 1.1", "press CYogaPanel.OnClickbtn_YogaSkill7");
        Assert.True(tTop.mpGardenNew.activeSelf);
        Assert.False(Play.Mgr.mYogaSaveData[3].mIsOpen);

        Play.Do("press CMainTopUIMold.OnClickbtn_Garden", "press CGardenPanel.OnClickbtn_Get 0");
        Assert.Equal(2, Play.Mgr.mGarden.mLevel);
        Assert.Equal(3, Play.Mgr.mGarden.mExp);                  // 5 - 2 carried over
        Assert.Contains("Lv. 2", Host.Run("show mpGardeninfo"));
        // The garden badge goes out with only 3 exp left at level 2.
        Assert.False(tTop.mpGardenNew.activeSelf);
        Assert.True(Play.Mgr.mYogaSaveData[3].mIsOpen);          // the yoga list is refreshed
        Assert.Equal(2, Play.Mgr.mQuestSaveData[4].mCurrentValue);
        Assert.False(Play.Mgr.mQuestSaveData[4].mIsGet);
        Assert.True(tTop.mpNew.activeSelf);
    }

    [Fact]
    public void GardenLeveUpChkAtTheLastLevelAndBelow()
    {
        Play.NewGame();
        Play.Mgr.mGarden.mExp = 20;                              // past level 1's 2: the bar stays full
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden");
        // The percentage is capped at 100.00 while the text still shows the real 20 over 2.
        Assert.Contains("mpExpText: 20 / 2 ( 100.00 % )", Host.Run("show CGardenPanel"));
        Play.Do("press CPopUpMold.Close");
        // GardenLeveUpChk compares the exp with the requirement of the row at the current level.
        // At level 3 it turns true exactly at 4.
        CCalculation tCalc = Host.Find<CCalculation>();
        Play.Mgr.mGarden.mLevel = 3;
        Play.Mgr.mGarden.mExp = 3;
        Assert.False(tCalc.GardenLeveUpChk());                   // row 2 asks 4
        Play.Mgr.mGarden.mExp = 4;
        Assert.True(tCalc.GardenLeveUpChk());

        // Level 25 still has a row to take (to level 26); 26 is the last, whatever the exp.
        Play.Mgr.mGarden.mLevel = 25;
        // At level 25, 65 exp is enough for the row to 26. At 26 no row remains, so even 1000 exp
        // returns false and the bar text reads Max.
        Play.Mgr.mGarden.mExp = 65;
        Assert.True(tCalc.GardenLeveUpChk());
        Play.Mgr.mGarden.mLevel = 26;
        Play.Mgr.mGarden.mExp = 1000;
        Assert.False(tCalc.GardenLeveUpChk());
        Play.Do("press CMainTopUIMold.OnClickbtn_Garden");
        Assert.Contains("mpExpText: Max", Host.Run("show CGardenPanel"));
    }

    [Fact]
    public void GoldHeartGrowsAndComesBack()
    {
        // Level 2 with type 1 at step 1 makes tree 0's first stage show on load.
        Seed("{\"mLevel\":2,\"mStep\":[0,1,0,0,0,0,0,0]}");
        CTree_ tStage = Host.Find<CMainPanel>().mpTree[0].mpCTree_[0];
        Assert.True(tStage.gameObject.activeSelf);
        // mCool counts down in seconds. From 2, the 2.1 s wait adds one gold heart, lights heart 0
        // and resets the cooldown to 300.
        tStage.mCool = 2;
        Play.Do("wait 2.1");
        Assert.Equal(1, tStage.mCount);
        Assert.True(tStage.mGoldHeartArray[0].gameObject.activeSelf);
        Assert.Equal(300, tStage.mCool);
        Assert.Equal(0, Host.Find<CMainPanel>().mpTree[1].mpCTree_[0].mCount);   // a tree not shown grows nothing

        // The count and its lit heart come back from the save after quit and restart, with heart 1
        // still dark for a count of 1.
        Play.Do("quit");
        Play.Restart();
        tStage = Host.Find<CMainPanel>().mpTree[0].mpCTree_[0];
        Assert.Equal(1, tStage.mCount);
        Assert.True(tStage.mGoldHeartArray[0].gameObject.activeSelf);
        Assert.False(tStage.mGoldHeartArray[1].gameObject.activeSelf);

        tStage.mCount = 3;                                       // full: no more grow
        tStage.mCool = 1;
        // With the count already at 3, the expired cooldown adds nothing.
        Play.Do("wait 1.1");
        Assert.Equal(3, tStage.mCount);
        Assert.False(tStage.mGoldHeartArray[1].gameObject.activeSelf);
    }

    [Fact]
    public void BuyCostumeForGems()
    {
        // Tab 1 is the costume list, and costume 1's popup shows its price of 50 gems.
        Play.NewGame();
        Play.Mgr.mCash = 100;
        Play.Do("press CMeditationPanel.OnClickbtn_CosOpen", "press CCosTumePanel.OnClickbtn_Tap 1", "press CCosTumePanel.OnClickbtn_CosBuyPopUp 1");
        Assert.Contains("mpBuyCash: 50", Host.Run("show mpBuyPanel"));
        // Buying takes the 50 gems, saves them under Cash, marks costume 1 open and writes the
        // costume JSON. The heal reward lands in tier 1, where each unit stands for a thousand of
        // tier 0, so 5000 reads as 5.
        Play.Do("press CCosTumePanel.onClickbtn_CosBuy");

        Assert.Equal(50, Play.Mgr.mCash);
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.True(Play.Mgr.mCharacter_CosSaveData.mCosData[1].mIsOpen);
        Assert.Contains("\"mCosData\":[{\"mIsOpen\":true},{\"mIsOpen\":true}", PlayerPrefs.GetString("Character_CosSaveData"));
        Assert.Equal(5, Play.Mgr.mTotalHealList[1].mCount);     // 10 a tap x 50 x 10 = 5000
        // mCash_CostumeData is offset by one from the costume index. Entry 0 is costume 1, and in
        // CostumeSaleRefusals entry 1 is costume 2 and entry 10 is costume 11.
        Assert.Contains("mCash_CostumeData0/mpComplete/mpCompleteText: 보유", Host.Run("show mCharCosPanel"));
        Assert.Equal(1, Play.Mgr.mQuestSaveData[6].mCurrentValue);  // quest slot 6 counts it
        Assert.False(Play.Mgr.mQuestSaveData[6].mIsGet);
    }

    [Fact]
    public void CostumeSaleRefusals()
    {
        Play.NewGame();
        Play.Mgr.mCash = 10;
        Play.Do("press CMeditationPanel.OnClickbtn_CosOpen", "press CCosTumePanel.OnClickbtn_Tap 1");
        CCharCosPanel tCos = Host.Find<CCosTumePanel>().mCharCosPanel;
        // Below the garden level and drop-only: no buy button.
        Play.Refused("press CCosTumePanel.OnClickbtn_CosBuyPopUp 2", "press CCosTumePanel.OnClickbtn_CosBuyPopUp 11");
        Assert.Equal("Lv. 2", tCos.mCash_CostumeData[1].mpHoldText.text);
        Assert.Equal("상자 전용", tCos.mCash_CostumeData[10].mpHoldText.text);

        // Short of gems: the confirm is greyed.
        Play.Do("press CCosTumePanel.OnClickbtn_Tap 0", "press CCosTumePanel.OnClickbtn_HairBuyPopUp 1");
        Play.Refused("press CCosTumePanel.onClickbtn_CosBuy");
        // Gems spent after the confirm was offered: the purchase checks again, takes nothing and closes.
        Play.Do("press CCosTumePanel.BuyPopUpClose");
        Play.Mgr.mCash = 100;
        // onClickbtn_CosBuy also confirms the hair popup. The popup is opened with 100 gems, and
        // the gems drop to 10 before the confirm, so the button is still pressable when the
        // purchase runs.
        Play.Do("press CCosTumePanel.OnClickbtn_HairBuyPopUp 1");
        Play.Mgr.mCash = 10;
        Play.Do("press CCosTumePanel.onClickbtn_CosBuy");
        Assert.Equal(10, Play.Mgr.mCash);
        Assert.False(Play.Mgr.mCharacter_CosSaveData.mHairData[1].mIsOpen);
        Assert.False(Host.Find<CCosTumePanel>().mpBuyPanel.activeSelf);
        // No costume key exists after a new game, and a refused purchase writes none.
        Assert.False(PlayerPrefs.HasKey("Character_CosSaveData"));
    }

    [Fact]
    public void WearCostumeHairAndMat()
    {
        // Growth step 1 puts both the awake and resting characters on look 1. Costumes 0 and 1,
        // hairs 0 and 2 and mats 0 and 1 are owned, but hair 1 is not.
        Seed("{\"mLevel\":2,\"mStep\":[1,0,0,0,0,0,0,0]}",
            "{\"mCosData\":[{\"mIsOpen\":true},{\"mIsOpen\":true}],\"mHairData\":[{\"mIsOpen\":true},{\"mIsOpen\":false},{\"mIsOpen\":true}],\"mMatData\":[{\"mIsOpen\":true},{\"mIsOpen\":true}]}");
        CMainPanel tPanel = Host.Find<CMainPanel>();
        CCharacterData tChar = tPanel.mpCharacter.mpCharacterData[1];
        CCharacterData tRest = tPanel.mpRestCharacter.mpCharacterData[1];
        Play.Do("press CMeditationPanel.OnClickbtn_CosOpen", "press CCosTumePanel.OnClickbtn_Tap 1", "press CCosTumePanel.OnClickbtn_CosEquip 1");
        Assert.Single(Host.Run("show mCharCosPanel").Split('\n'), tLine => tLine.Contains("착용중"));   // only the worn one
        Play.Do("press CCosTumePanel.OnClickbtn_Tap 0", "press CCosTumePanel.OnClickbtn_HairEquip 2",
            "press CCosTumePanel.OnClickbtn_Tap 2", "press CCosTumePanel.OnClickbtn_MatEquip 1");
        Play.Refused("press CCosTumePanel.OnClickbtn_HairEquip 0");     // the hair list sits in its hidden tab
        CCosTumePanel tCos = Host.Find<CCosTumePanel>();
        Assert.True(tCos.mpTap[2].activeSelf && !tCos.mpTap[0].activeSelf);
        // Equipping a mat shows its top image and saves its index. Costume and hair go to both
        // characters' look 1, and the costume also sets mpCosImg to its top sprite.
        Assert.True(tCos.mTopMatArray[1].activeSelf);
        Assert.Equal(1, Play.Mgr.mCharacter_CosSaveData.mCurrentMatIndex);
        foreach (CCharacterData tData in new[] { tChar, tRest })
        {
            Assert.True(tData.mpCos[1].activeSelf);
            Assert.Same(tData.mpCostume_Top[1], tData.mpCosImg.sprite);
            Assert.True(tData.mpHairCos[2].activeSelf && !tData.mpHairCos[0].activeSelf);
        }

        // Tapping the worn costume goes back to the default.
        Play.Do("press CCosTumePanel.OnClickbtn_Tap 1", "press CCosTumePanel.OnClickbtn_CosEquip 1");
        // Equipping the worn costume again sets the index back to 0 and shows costume 0.
        Assert.Equal(0, Play.Mgr.mCharacter_CosSaveData.mCurrentCosIndex);
        Assert.True(tChar.mpCos[0].activeSelf && !tChar.mpCos[1].activeSelf);

        // The yoga model wears the hair (growth step 1: the second hair set).
        Play.Do("press CPopUpMold.Close", "press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_StartYoga 0", "press CYogaStart.OnClickbtn_ToKen", "wait 0.5");
        // The yoga start runs through pose 0 and its ToKen button. After 0.5 s the model's hair
        // sprite comes from mHair2, the set for growth step 1, at index 2, the equipped hair.
        CYogaCharacter tYoga = Host.Find<CYogaCharacter>();
        Assert.Same(tYoga.mHair2[2], tYoga.mpYogaObj.mpHair.sprite);
    }

    [Fact]
    public void FirstStartCountsTheDayAndLightsTheBadge()
    {
        // A first start saves today as toDay and counts day 1 in quest slots 0, 1 and 2, leaving
        // slot 0 claimable and the top badge lit.
        Play.NewGame();
        Assert.Equal(Day(0), PlayerPrefs.GetInt("toDay"));
        Assert.False(Play.Mgr.mQuestSaveData[0].mIsGet);
        Assert.Equal(1, Play.Mgr.mQuestSaveData[0].mCurrentValue);
        Assert.Equal(1, Play.Mgr.mQuestSaveData[1].mCurrentValue);
        Assert.Equal(1, Play.Mgr.mQuestSaveData[2].mCurrentValue);
        Assert.True(Host.Find<CMainTopUIMold>().mpNew.activeSelf);
    }

    [Fact]
    public void DayEventSameDayNextDayAndAfterAGap()
    {
        // toDay is moved back by hand to fake the next day and a gap. Yesterday lifts slots 1 and
        // 2 together; three days back resets slot 1 to 1 while slot 2 keeps adding. So slot 1
        // counts days in a row, slot 2 counts every start day, and slot 0 becomes claimable again.
        Play.NewGame();
        Play.Do("quit");
        Play.Restart();                                          // the same day: nothing more
        Assert.Equal(1, Play.Mgr.mQuestSaveData[1].mCurrentValue);
        Assert.Equal(1, Play.Mgr.mQuestSaveData[2].mCurrentValue);

        Play.Do("quit");
        PlayerPrefs.SetInt("toDay", Day(-1));
        Play.Restart();                                          // the next day: in a row
        Assert.Equal(2, Play.Mgr.mQuestSaveData[1].mCurrentValue);
        Assert.Equal(2, Play.Mgr.mQuestSaveData[2].mCurrentValue);

        Play.Do("quit");
        PlayerPrefs.SetInt("toDay", Day(-3));
        Play.Restart();                                          // after a gap: the run starts again today
        Assert.Equal(1, Play.Mgr.mQuestSaveData[1].mCurrentValue);
        Assert.Equal(3, Play.Mgr.mQuestSaveData[2].mCurrentValue);
        Assert.False(Play.Mgr.mQuestSaveData[0].mIsGet);
        Assert.Equal(Day(0), PlayerPrefs.GetInt("toDay"));
    }

    [Fact]
    public void ClaimDailyQuestReward()
    {
        // Opening the quest list puts the top badge out. Claiming slot 0 at 1 / 1 pays 5 gems (100
        // to 105), resets its count to 0, marks it got, greys its button and saves both gems and
        // quest JSON.
        Play.NewGame();
        Play.Mgr.mCash = 100;
        Play.Do("press CMainTopUIMold.OnClickbtn_Quest");
        Assert.Contains("mpQuestDataPanel0/mpPar: 1 / 1", Host.Run("show CQuestPanel"));
        Assert.False(Host.Find<CMainTopUIMold>().mpNew.activeSelf);
        Play.Do("press CQuestPanel.OnClickbtn_GetReward 0");

        Assert.Equal(105, Play.Mgr.mCash);
        Assert.Equal(105, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, Play.Mgr.mQuestSaveData[0].mCurrentValue);     // resets
        Assert.True(Play.Mgr.mQuestSaveData[0].mIsGet);
        Assert.False(Host.Find<CQuestPanel>().mpQuestDataPanel[0].mpGetBtn.interactable);
        Assert.Contains("\"mCurrentValue\":0", PlayerPrefs.GetString("QuestSaveData"));
    }

    [Fact]
    public void TieredQuestMovesToNextTargetThenGrowsOrEnds()
    {
        // Slot 4 follows the garden level. A claim at 3 pays 20 gems and moves to tier 1 with
        // target 3, still claimable because 3 meets it. The next claim moves the target to 5 and
        // marks it got, shown as 3 / 5.
        Play.NewGame();
        Play.Mgr.mCash = 0;
        CQuestSaveData tGarden = Play.Mgr.mQuestSaveData[4];
        tGarden.mCurrentValue = 3;
        tGarden.mIsGet = false;
        Play.Do("press CMainTopUIMold.OnClickbtn_Quest", "press CQuestPanel.OnClickbtn_GetReward 4");
        Assert.Equal(20, Play.Mgr.mCash);
        Assert.Equal(1, tGarden.mLevel);
        Assert.Equal(3, tGarden.mValue);
        Assert.False(tGarden.mIsGet);                            // 3 of 3 is claimable again
        Play.Do("press CQuestPanel.OnClickbtn_GetReward 4");
        Assert.Equal(5, tGarden.mValue);
        Assert.True(tGarden.mIsGet);
        Assert.Contains("mpQuestDataPanel4/mpPar: 3 / 5", Host.Run("show CQuestPanel"));

        // Past the last target: no step (value2 0) ends it; a step (slot 3, 100) raises it.
        // (The claimed button stays greyed until the target is reached.)
        Play.Refused("press CQuestPanel.OnClickbtn_GetReward 4");
        // mIsGet false is what makes a claim pressable here, whatever mCurrentValue holds: slot 4
        // sits at 3 against 26, the last garden level.
        tGarden.mLevel = 7;
        tGarden.mValue = 26;
        CQuestSaveData tMeditation = Play.Mgr.mQuestSaveData[3];
        tMeditation.mLevel = 4;
        tMeditation.mValue = 200;
        tGarden.mIsGet = tMeditation.mIsGet = false;
        // The quest panel is closed and opened again after the direct edits, before the claim is
        // pressed.
        Play.Do("press CPopUpMold.Close", "press CMainTopUIMold.OnClickbtn_Quest", "press CQuestPanel.OnClickbtn_GetReward 4");
        Assert.True(tGarden.mIsComPlete);
        Play.Do("press CQuestPanel.OnClickbtn_GetReward 3");
        Assert.Equal(300, tMeditation.mValue);
        Assert.False(tMeditation.mIsComPlete);

        // Slot 3 with no step ends too, and its reward can't be taken again.
        tMeditation.mValue2 = 0;
        // With its step at 0 and the count at the 300 target, slot 3 completes on the next claim,
        // and a completed slot refuses further claims.
        tMeditation.mCurrentValue = 300;
        tMeditation.mIsGet = false;
        Play.Do("press CPopUpMold.Close", "press CMainTopUIMold.OnClickbtn_Quest", "press CQuestPanel.OnClickbtn_GetReward 3");
        Assert.True(tMeditation.mIsComPlete);
        Play.Refused("press CQuestPanel.OnClickbtn_GetReward 3");
    }
}
