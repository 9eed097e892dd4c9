// Yoga: the poses (unlock, start, play, clear, reward box), tokens, the yoga skills and the tabs.
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

public class YogaTests
{
    /// <summary>
    /// Both properties call Host.Find on every access, so after Play.NewGame or Play.Restart they
    /// return whatever panel is found at that moment rather than a held instance.
    /// </summary>
    static CYogaPanel Panel => Host.Find<CYogaPanel>();
    static CPlayYogaPanel PlayPanel => Host.Find<CPlayYogaPanel>();

    // The yoga tab, then pose tIndex started with a token from the "short of heal" popup.
    static void StartWithToken(int tIndex)
    {
        // A new game starts with no heal, so the start press cannot pay and opens the CYogaStart
        // popup instead; only then does the token press have a button to reach.
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_StartYoga " + tIndex, "press CYogaStart.OnClickbtn_ToKen");
    }

    static void Taps(int tCount)
    {
        // One touch per loop pass; with no yoga skills learned each touch adds exactly one to
        // mCurrentTap, which is how Taps(45) gives 45 below.
        for (int i = 0; i < tCount; i++) Play.Do("touch touch_yoga");
    }

    [Fact]
    public void MeditationLevelUpOpensPoseAndFixesItsPrice()
    {
        Play.NewGame();
        // Puts 500 in heal entry 1 and makes entry 1 current, so the meditation level-up can be
        // paid.
        Play.Mgr.mTotalHealList[1].mCount = 500;
        Play.Mgr.mCurrentIndex = 1;
        Assert.False(Play.Mgr.mYogaSaveData[1].mIsOpen);

        Play.Do("wait 0.2", "press CMeditationPanel.OnClickbtn_LevelUp");
        Assert.Equal(2, Play.Mgr.mHeal.mLevel);
        Assert.True(Play.Mgr.mYogaSaveData[1].mIsOpen);                  // meditation 2, garden 1
        Assert.False(Play.Mgr.mYogaSaveData[2].mIsOpen);                 // meditation 4
        // A clone is kept because mPrice is compared again after more level-ups; Assert.Equal on
        // arrays compares element by element, so an unchanged price passes.
        long[] tPrice = (long[])Play.Mgr.mYogaSaveData[1].mPrice.Clone();
        // At the moment the pose opens, the price and the open price hold the same values.
        Assert.Equal(tPrice, Play.Mgr.mYogaSaveData[1].mOpenPrice);
        Assert.True(tPrice[0] + tPrice[1] > 0);
        // The shown price text is kept to prove the bar does not redraw a new price after the next
        // level-ups.
        string tShown = Panel.mpYogaBarData[1].mpAccount.text;

        // The next level-ups raise the heal, not the open pose's price.
        Play.Do("press CMeditationPanel.OnClickbtn_LevelUp", "press CMeditationPanel.OnClickbtn_LevelUp");
        Assert.Equal(tPrice, Play.Mgr.mYogaSaveData[1].mPrice);
        Assert.Equal(tShown, Panel.mpYogaBarData[1].mpAccount.text);

        // Meditation level alone is not enough: pose 3 also asks for garden level 2.
        Play.Mgr.mHeal.mLevel = 6;
        Play.Do("press CMeditationPanel.OnClickbtn_LevelUp");
        Assert.False(Play.Mgr.mYogaSaveData[3].mIsOpen);
    }

    [Fact]
    public void StartPosePaysHealOrOpensTheStartPopup()
    {
        Play.NewGame();
        // With no heal in a new game, the start press cannot pay, so the play panel stays hidden
        // and the popup opens.
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_StartYoga 0");
        Assert.False(PlayPanel.gameObject.activeSelf);
        Assert.Contains("open: CYogaStart", Host.Run("show CPopUpMold"));

        Play.NewGame();
        Play.Mgr.mTotalHealList[1].mCount = 100;                        // pose 0 costs 10.00 A
        Play.Mgr.mCurrentIndex = 1;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_StartYoga 0");
        // 100 - 10 = 90: the pose's price is taken from entry 1 once.
        Assert.Equal(90, Play.Mgr.mTotalHealList[1].mCount);
        Assert.True(PlayPanel.gameObject.activeSelf);
        // The play panel, the no-touch cover over the list and a one-minute timer come up
        // together, and the main touch panel is hidden.
        Assert.True(Panel.mpNoTouchPanel.activeSelf);
        Assert.Contains("mpTime: 01 : 00", Host.Run("show CPlayYogaPanel"));
        Assert.False(Host.Find<CTouchPanel>().gameObject.activeSelf);
    }

    // During a play the list is covered: a second start is refused, the heal paid once.
    [Fact]
    public void SecondStartDuringAPlayIsRefused()
    {
        Play.NewGame();
        Play.Mgr.mTotalHealList[1].mCount = 100;
        Play.Mgr.mCurrentIndex = 1;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_StartYoga 0");
        // Play.Refused expects the press not to go through, since the no-touch cover from the
        // first start is still up.
        Play.Refused("press CYogaPanel.OnClickbtn_StartYoga 0");
        Assert.Equal(90, Play.Mgr.mTotalHealList[1].mCount);
    }

    [Fact]
    public void StartPoseWithTokenOrAd()
    {
        Play.NewGame();
        Play.Mgr.mToken[0] = 1;
        StartWithToken(0);
        // The single token is spent, from 1 to 0, and the popup closes as the pose starts.
        Assert.Equal(0, Play.Mgr.mToken[0]);
        Assert.True(PlayPanel.gameObject.activeSelf);
        Assert.DoesNotContain("open: CYogaStart", Host.Run("show"));

        // No token left: the popup stays and nothing starts.
        Play.NewGame();
        Play.Mgr.mToken[0] = 0;
        StartWithToken(0);
        Assert.False(PlayPanel.gameObject.activeSelf);
        Assert.Contains("open: CYogaStart", Host.Run("show CPopUpMold"));

        // A skipped ad gives nothing; a watched one starts the pose.
        try
        {
            Monetization.NextResult = ShowResult.Skipped;
            // The popup from the no-token attempt is still open, which is what gives the ad button
            // something to press.
            Play.Do("press CYogaStart.OnClickbtn_Ad");
            Assert.False(PlayPanel.gameObject.activeSelf);
            Monetization.NextResult = ShowResult.Finished;
            Play.Do("press CYogaStart.OnClickbtn_Ad");
            Assert.True(PlayPanel.gameObject.activeSelf);
            // mIndex 0 is the pose asked for in StartWithToken(0), kept through the ad path.
            Assert.Equal(0, PlayPanel.mIndex);
            Assert.DoesNotContain("open: CYogaStart", Host.Run("show"));
        }
        finally
        {
            Monetization.NextResult = ShowResult.Finished;
        }
    }

    [Fact]
    public void TokensComeBackEvery1200sUpToFive()
    {
        Play.NewGame();
        // mToken[0] holds the token count and mToken[1] the seconds left to the next one; three
        // seconds are left here.
        Play.Mgr.mToken[0] = 3;
        Play.Mgr.mToken[1] = 3;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "wait 1");
        // After one second, 3 - 1 = 2 s remain; the range 1-3 allows for frame timing.
        Assert.Matches(@"mpTokenTime: 00 : 0[1-3]", Host.Run("show CYogaPanel"));
        Play.Do("wait 3");
        Assert.Equal(4, Play.Mgr.mToken[0]);
        // Once the countdown passes zero the count rises to 4 and the timer restarts near 1200; >
        // 1190 allows for the seconds already run.
        Assert.True(Play.Mgr.mToken[1] > 1190);                          // the next one in 20 minutes
        Assert.Contains("mpTokenCount: 4", Host.Run("show CYogaPanel"));
        // The saved pair is count and seconds, written at the moment of the reset, so it holds
        // exactly 1200.
        Assert.Equal(new[] { 4, 1200 }, JsonHelper.FromJson<int>(PlayerPrefs.GetString("Token")));

        // The fifth is the last: then the countdown stops and shows Max.
        Play.Mgr.mToken[1] = 1;
        Play.Do("wait 5");
        Assert.Equal(5, Play.Mgr.mToken[0]);
        Assert.Equal(1200, Play.Mgr.mToken[1]);
        string tShow = Host.Run("show CYogaPanel");
        Assert.Contains("mpTokenTime: Max", tShow);
        Assert.Contains("mpTokenCount: 5", tShow);
    }

    [Fact]
    public void PlayedPoseClearsWithItsRewards()
    {
        Play.NewGame();
        // Per 0 gives no reward box.
        Play.Mgr.mYogaDataAns.Yoga[0].Per = 0;                           // no box this time
        StartWithToken(0);
        Taps(45);                                                        // 45 of Tab 100
        Assert.Equal(45, Play.Mgr.mYogaSaveData[0].mCurrentTap);
        // 45 taps of Tab 100 is 45.00 %, past the first clear mark, so mpClear[0] shows.
        Assert.Contains("mpPer: 45.00 %", Host.Run("show CPlayYogaPanel"));
        Assert.True(PlayPanel.mpClear[0].activeSelf);

        Play.Do("wait 60");                                              // the time runs out
        Taps(1);                                                         // too late: not counted
        Assert.Equal(45, Play.Mgr.mYogaSaveData[0].mCurrentTap);
        Play.Do("wait 8");                                               // the model's clear motion
        string tShow = Host.Run("show CYogaClearPanel");
        Assert.Contains("open: CYogaClearPanel", tShow);
        Assert.Contains("mpExp: x 1", tShow);
        // A clear adds one to quest entry 7 and one garden exp, the pose's Value of 1.
        Assert.Equal(1, Play.Mgr.mQuestSaveData[7].mCurrentValue);
        Assert.Equal(1, Play.Mgr.mGarden.mExp);
        // A cleared pose leaves mClear at 0; compare 2 after the below-forty play.
        Assert.Equal(0, Play.Mgr.mYogaSaveData[0].mClear);
        // The tap count is already saved to PlayerPrefs before OK is pressed.
        Assert.Equal(45, JsonHelper.FromJson<CYogaSaveData>(PlayerPrefs.GetString("YogaSaveData"))[0].mCurrentTap);

        Play.Do("press CPlayYogaPanel.OnClickbtn_ClearOK");
        Assert.False(PlayPanel.gameObject.activeSelf);
        // The pose's bar in the list keeps the percentage of the play.
        Assert.Contains("mpPer: 45.00 %", Host.Run("show mpYogaBarData0"));
    }

    // The yoga skills the garden opens act in the play at their level's Value0.
    [Fact]
    public void LearnedYogaSkillsChangeThePlay()
    {
        Play.NewGame();
        CSkillSaveData[] tSkills = Play.Mgr.mYogaSkillSaveData;
        // Skills 0-4 are the garden skills; opening them here stands in for reaching them through
        // the garden.
        for (int i = 0; i < 5; i++) tSkills[i].mIsOpen = true;
        tSkills[0].mLevel = 4;                                           // Quick hands: 4 more taps a touch
        tSkills[1].mLevel = 2;                                           // Focus: 2 more seconds
        tSkills[3].mLevel = 5;                                           // Luck: Per 95 + 5, a box each clear
        Play.Mgr.mYogaDataAns.Yoga[0].Per = 95;
        StartWithToken(0);
        string tShow = Host.Run("show CPlayYogaPanel");
        // The one-minute timer plus Focus level 2: 01 : 00 + 2 s = 01 : 02.
        Assert.Contains("mpTime: 01 : 02", tShow);
        Assert.Contains("mpPer: 1.00 %", tShow);                         // Deep breath: 1 % of Tab 100 to start with
        Taps(10);
        // Deep breath starts at 1 tap, then 10 touches × (1 + 4 from Quick hands) = 50, giving 51.
        Assert.Equal(51, Play.Mgr.mYogaSaveData[0].mCurrentTap);
        // Ten more touches reach 101, past Tab 100, so the play ends as cleared.
        Taps(10);                                                        // past Tab: cleared
        Play.Do("wait 8");
        Assert.Equal(2, Play.Mgr.mGarden.mExp);                          // Value 1 + Growth 1
        // Luck raises Per 95 to 100, so the box shows.
        Assert.True(Host.Find<CYogaClearPanel>().mpBox.activeSelf);
    }

    [Fact]
    public void PoseBelowFortyPercentEndsWithoutClear()
    {
        Play.NewGame();
        StartWithToken(0);
        // 39 taps of Tab 100 is 39 %, one short of the 40 % the clear needs.
        Taps(39);
        // 61 s runs past the one-minute timer, so the play ends on time, not on taps.
        Play.Do("wait 61");
        Assert.False(PlayPanel.gameObject.activeSelf);
        Assert.Equal(0, Play.Mgr.mQuestSaveData[7].mCurrentValue);
        Assert.Equal(0, Play.Mgr.mGarden.mExp);
        // A failed pose leaves mClear at 2, no quest count and no garden exp, and the character
        // comes back.
        Assert.Equal(2, Play.Mgr.mYogaSaveData[0].mClear);
        Assert.True(Host.Find<CCharacter>().gameObject.activeSelf);
    }

    [Fact]
    public void RewardBoxOpensOneBoxThenExitRestoresMainScreen()
    {
        Play.NewGame();
        Play.Mgr.mYogaDataAns.Yoga[0].Per = 100;
        StartWithToken(0);
        Taps(100);                                                       // Tab reached: the play ends at once
        Play.Do("wait 8");
        Assert.True(Host.Find<CYogaClearPanel>().mpBox.activeSelf);
        // OK on the clear panel leads to the box panel, where box 1 is picked.
        Play.Do("press CPlayYogaPanel.OnClickbtn_ClearOK", "press CBoxPanel.OnClickbtn_Box 1");
        CBoxPanel tBox = Host.Find<CBoxPanel>();
        // After one pick, all box buttons are off, so only one box can be opened per reward.
        Assert.All(tBox.mpBoxBtn, tBtn => Assert.False(tBtn.enabled));
        Assert.Contains("Open", tBox.mpBox[1].triggers);
        // The exit button stays off for more than 2 s and is on by 2.5 s, after the box's Open
        // motion.
        Assert.False(tBox.mpExitBtn.enabled);
        Play.Do("wait 2");
        Assert.False(tBox.mpExitBtn.enabled);
        Play.Do("wait 0.5");
        Assert.True(tBox.mpExitBtn.enabled);

        Play.Do("press CBoxPanel.OnClickbtn_Exit");
        Assert.False(PlayPanel.gameObject.activeSelf);
        CMainTopUIMold tTop = Host.Find<CMainTopUIMold>();
        // Exit brings back the top bar's heal, quest and setting items along with the character
        // and the touch panel, and lifts the no-touch cover.
        Assert.True(tTop.mpTotalHeal.gameObject.activeSelf && tTop.mpQuest.gameObject.activeSelf && tTop.mpSetting.gameObject.activeSelf);
        Assert.True(Host.Find<CCharacter>().gameObject.activeSelf);
        Assert.True(Host.Find<CTouchPanel>().gameObject.activeSelf);
        Assert.False(Panel.mpNoTouchPanel.activeSelf);
        Assert.True(Host.Find<CMainBottomBtn>().mpExitBtn.enabled);
        Play.Do("touch touch_0");                                        // the character takes taps again
    }

    [Fact]
    public void BoxEventSpecialRollAndNormalOutcomes()
    {
        Play.NewGame();
        // Single also checks that the scene holds exactly one box panel, and the item list exactly
        // one special item.
        CBoxPanel tBox = Host.FindAll<CBoxPanel>().Single();
        CItemData tSpecial = Play.Mgr.mItemDataAns.item.Single(t => t.sp != 0);

        // Every number drawn for the special item: it always wins, the costume opens, no count shows.
        tSpecial.per = Play.Mgr.mItemDataAns.totalPer;
        tBox.Box_Event();
        Assert.True(Play.Mgr.mCharacter_CosSaveData.mCosData[11].mIsOpen);
        // The picture shown is the special item's sprite, looked up by its index, and no count is
        // shown for it.
        Assert.Same(tBox.mitem[tSpecial.index], tBox.mpitem[0].sprite);
        Assert.False(tBox.mpCount[0].gameObject.activeSelf);

        // No special numbers: one of the three normal rewards each time, shown by its picture.
        tSpecial.per = 0;
        bool[] tSeen = new bool[3];
        for (int i = 0; i < 30; i++)
        {
            // Heal is folded into one number, entry 0 plus entry 1 × 1000, so a gain can be
            // checked in a single comparison.
            long tHeal = Play.Mgr.mTotalHealList[0].mCount + Play.Mgr.mTotalHealList[1].mCount * 1000;
            int tCash = Play.Mgr.mCash;
            int tExp = Play.Mgr.mGarden.mExp;
            tBox.Box_Event();
            // The reward kind is the index of the shown sprite in mitem: 0 heal, 1 gems, 2 garden
            // exp.
            int tKind = System.Array.IndexOf(tBox.mitem, tBox.mpitem[0].sprite);
            tSeen[tKind] = true;
            long tHealNow = Play.Mgr.mTotalHealList[0].mCount + Play.Mgr.mTotalHealList[1].mCount * 1000;
            // Kind 0 adds mHeal.mCount × 1000 in the folded number; the others add no heal.
            Assert.Equal(tKind == 0 ? Play.Mgr.mHeal.mCount * 1000 : 0, tHealNow - tHeal);
            // Kind 1 adds between 5 and 10 gems; the other kinds add none.
            Assert.InRange(Play.Mgr.mCash - tCash, tKind == 1 ? 5 : 0, tKind == 1 ? 10 : 0);
            // Kind 2 adds pose 0's Value as garden exp; the other kinds add none.
            Assert.Equal(tKind == 2 ? Play.Mgr.mYogaDataAns.Yoga[0].Value : 0, Play.Mgr.mGarden.mExp - tExp);
        }
        // Over 30 draws each of the three kinds has to come up at least once.
        Assert.All(tSeen, Assert.True);
    }

    [Fact]
    public void ChangeYogaPhaseEvery200TapsAndClearMarks()
    {
        Play.NewGame();
        Play.Mgr.mYogaSaveData[11].mIsOpen = true;                       // a saved game with pose 11 open
        // Quit and restart make the game load pose 11 as open from the save; the popup shown on
        // restart is closed first.
        Play.Do("quit");
        Play.Restart();
        Play.Do("press CPopUpMold.Close");
        StartWithToken(11);                                              // Tab 210, trigger yoga12, Idle 1
        CYogaObj tModel = Host.Find<CYogaObj>();
        // At the start only the idle trigger of the pose's motion has fired.
        Assert.Equal(new[] { "yoga12_Idle" }, tModel.mpAnimator.triggers);
        // At 0 % the third clear mark is the one shown.
        Assert.True(PlayPanel.mpClear[2].activeSelf);

        Taps(10);
        // Ten taps move the model from idle to the pose's first step.
        Assert.Equal("yoga12_0", tModel.mpAnimator.triggers.Last());
        // 84 of Tab 210 is 40 %, and the first mark shows alone.
        Taps(74);                                                        // 84 = 40 %
        Assert.Equal(new[] { true, false, false }, PlayPanel.mpClear.Select(t => t.activeSelf));
        Taps(6);
        // At 90 taps the model moves on to the second step.
        Assert.Equal("yoga12_1", tModel.mpAnimator.triggers.Last());
        Taps(36);                                                        // 126 = 60 %: the marks stay
        Assert.Equal(new[] { true, false, false }, PlayPanel.mpClear.Select(t => t.activeSelf));
        Taps(21);                                                        // 147 = 70 %
        // 147 of 210 is 70 %: the mark moves from the first to the second.
        Assert.Equal(new[] { false, true, false }, PlayPanel.mpClear.Select(t => t.activeSelf));
        // So far three triggers: idle, step 0 and step 1; the bar has not animated.
        Assert.Equal(3, tModel.mpAnimator.triggers.Count);
        Assert.Empty(PlayPanel.mpBarAni.triggers);

        // At 200 taps the motion starts over at idle and the bar fires its Bar trigger once.
        Taps(53);                                                        // 200: a new round of the motion
        Assert.Equal("yoga12_Idle", tModel.mpAnimator.triggers.Last());
        Assert.Equal(new[] { "Bar" }, PlayPanel.mpBarAni.triggers);
    }

    [Fact]
    public void LearnYogaSkillForGems()
    {
        Play.NewGame();
        // One gem short of the 100 the skill costs, so the buy is refused and nothing changes.
        Play.Mgr.mCash = 99;                                             // skill 5 costs 100
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_YogaSkill", "press CYogaPanel.OnClickbtn_YogaSkillGet 5");
        Play.Refused("press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.False(Play.Mgr.mYogaSkillSaveData[5].mIsOpen);
        Assert.Equal(99, Play.Mgr.mCash);

        // 130 - 100 = 30 after the skill is learned.
        Play.Mgr.mCash = 130;
        Play.Do("press CPopUpMold.Close", "press CYogaPanel.OnClickbtn_YogaSkillGet 5");
        Assert.Contains("mpNextCash: 100", Host.Run("show CSkillLevelUpPanel"));
        Play.Do("press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.True(Play.Mgr.mYogaSkillSaveData[5].mIsOpen);
        Assert.Equal(30, Play.Mgr.mCash);
        // Learning starts the skill's cooldown at 600 s.
        Assert.Equal(600, Play.Mgr.mYogaSkillSaveData[5].mCoolTime);
        // Cash and the skill data are both written to PlayerPrefs at once.
        Assert.Equal(30, PlayerPrefs.GetInt("Cash"));
        Assert.True(JsonHelper.FromJson<CSkillSaveData>(PlayerPrefs.GetString("YogaSkillSaveData"))[5].mIsOpen);
        Assert.True(Panel.mpYogaSkillData[5].mpBtn.gameObject.activeSelf);

        // Learned, its get button is gone with the locked cover, also after a restart; skills 0-4 come from the garden.
        Play.Refused("press CYogaPanel.OnClickbtn_YogaSkillGet 5");
        Play.Do("quit");
        Play.Restart();
        Play.Do("press CPopUpMold.Close", "press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_YogaSkill");
        Play.Refused("press CYogaPanel.OnClickbtn_YogaSkillGet 5");
        // Skill 0 is a garden skill, so its get press finds no button at all.
        Assert.StartsWith("no button", Host.Run("press CYogaPanel.OnClickbtn_YogaSkillGet 0"));
    }

    [Fact]
    public void LevelUpYogaSkillForGemsUpToMax()
    {
        Play.NewGame();
        Play.Mgr.mYogaSkillSaveData[5].mIsOpen = true;
        // A cooldown of 500 left of 600 means 100 s have run.
        Play.Mgr.mYogaSkillSaveData[5].mCoolTime = 500;                  // 100 s of 600 served
        Play.Do("quit");
        Play.Restart();                                                  // a saved game with skill 5 learned
        // 120 - 100 = 20: level 2 costs 100 gems.
        Play.Mgr.mCash = 120;
        Play.Do("press CPopUpMold.Close", "press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_YogaSkill",
            "press CYogaPanel.OnClickbtn_SkillLevelUp 5", "press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.Equal(2, Play.Mgr.mYogaSkillSaveData[5].mLevel);
        Assert.Equal(20, Play.Mgr.mCash);
        // The level-2 cooldown of 540 minus the 100 s served is 440; 439 allows for one tick.
        Assert.InRange(Play.Mgr.mYogaSkillSaveData[5].mCoolTime, 439, 440);   // 540 - 100 served
        Assert.Contains("mpLevel: Lv. 2", Host.Run("show mpYogaSkillData5"));

        // To the last level: Max shows, the button is off, and SkillBuy takes nothing more.
        Play.Mgr.mYogaSkillSaveData[5].mLevel = 4;
        Play.Mgr.mCash = 500;
        Play.Do("press CYogaPanel.OnClickbtn_SkillLevelUp 5", "press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.Equal(5, Play.Mgr.mYogaSkillSaveData[5].mLevel);
        // 500 - 430 = 70 gems for level 5.
        Assert.Equal(430, Play.Mgr.mCash);
        Assert.Contains("mpAccount: Max", Host.Run("show mpYogaSkillData5"));
        Assert.False(Panel.mpYogaSkillData[5].mpBtn.interactable);
        // A direct SkillBuy on a skill at its last level changes neither level nor cash.
        Host.Find<CCalculation>().SkillBuy(1, Play.Mgr.mYogaSkillSaveData[5], 5);
        Assert.Equal(5, Play.Mgr.mYogaSkillSaveData[5].mLevel);
        Assert.Equal(430, Play.Mgr.mCash);
    }

    [Fact]
    public void YogaSkillsSixAndSevenGiveGemsAndGardenExpOnCooldown()
    {
        Play.NewGame();
        // Skills 5 and 6 are opened with a 2 s cooldown each.
        for (int i = 5; i <= 6; i++)
        {
            Play.Mgr.mYogaSkillSaveData[i].mIsOpen = true;
            Play.Mgr.mYogaSkillSaveData[i].mCoolTime = 2;
        }
        Play.Mgr.mCash = 10;
        // Garden exp one short of garden[0].Exp, so a single exp point reaches it.
        Play.Mgr.mGarden.mExp = Play.Mgr.mCGardenAns.garden[0].Exp - 1;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_YogaSkill", "wait 1");
        // At 1 s of the 2 s cooldown the skill button is still off.
        Assert.False(Panel.mpYogaSkillData[5].mpSkillBtn.enabled);      // still cooling
        Play.Do("wait 3");
        Assert.True(Panel.mpYogaSkillData[5].mpSkillBtn.enabled);
        Assert.True(Panel.mpYogaSkillData[6].mpSkillBtn.enabled);

        Play.Do("press CYogaPanel.OnClickbtn_YogaSkill6", "press CYogaPanel.OnClickbtn_YogaSkill7");
        // Between them the two presses add 2 gems, 10 to 12, and the one missing garden exp.
        Assert.Equal(12, Play.Mgr.mCash);
        Assert.Equal(Play.Mgr.mCGardenAns.garden[0].Exp, Play.Mgr.mGarden.mExp);
        // Reaching garden[0].Exp shows the garden's new mark in the top bar.
        Assert.True(Host.Find<CMainTopUIMold>().mpGardenNew.activeSelf);
        // Both skills restart their cooldown at 600 s.
        Assert.Equal(600, Play.Mgr.mYogaSkillSaveData[5].mCoolTime);
        Assert.Equal(600, Play.Mgr.mYogaSkillSaveData[6].mCoolTime);
        Play.Do("wait 2");
        Assert.False(Panel.mpYogaSkillData[5].mpSkillBtn.enabled);
        // After 2 of 600 s the time left shows as 09 : 5x.
        Assert.Contains("mpCoolTimeText: 09 : 5", Host.Run("show mpYogaSkillData5"));
    }

    [Fact]
    public void YogaTabsSwitchTheLists()
    {
        Play.NewGame();
        // The skill tab hides the pose list and shows the skill rows.
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_YogaSkill");
        Assert.False(Panel.mpYoga.activeSelf);
        Assert.Contains("mpYogaSkillData6", Host.Run("show CYogaPanel"));
        // The pose tab swaps them back, and no skill rows are shown.
        Play.Do("press CYogaPanel.Onclickbtn_Yoga");
        Assert.True(Panel.mpYoga.activeSelf);
        Assert.False(Panel.mpYogaSkill.activeSelf);
        Assert.DoesNotContain("mpYogaSkillData", Host.Run("show CYogaPanel"));
    }
}
