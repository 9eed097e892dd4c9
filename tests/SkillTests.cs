// Meditation skills, the event box, the event cats, jewels and the wandering cat, played through the start program.
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

/// <summary>
/// Tests share the game's singletons and PlayerPrefs through Play and Host, so each one starts with
/// Play.NewGame or AtLevel, which clear both. Play.cs turns off test parallelization, so no two
/// tests drive the same Host at once.
/// </summary>
public class SkillTests
{
    /// <summary>
    /// Looked up on each use, because Play.Restart builds a new scene and a cached panel would
    /// belong to the old one.
    /// </summary>
    static CMeditationPanel Med => Host.Find<CMeditationPanel>();
    /// <summary>
    /// Read through Play.Mgr on every call, so after a restart it sees the new manager's data.
    /// Index 0 to 3 is skill 1 to 4, as the press names below show (OnClickbtn_Skill_1 goes with
    /// Skill(0)).
    /// </summary>
    static CSkillSaveData Skill(int i) => Play.Mgr.mSkillSaveData[i];

    // The heal total over the first three tiers.
    static long Heal() => Enumerable.Range(0, 3).Sum(i => Play.Mgr.mTotalHealList[i].mCount * (long)System.Math.Pow(1000, i));

    // The tap zone that takes taps now (the character breathes in on touch_0, out on touch_1).
    static string Zone() => Host.FindCollider("touch_0") != null ? "touch_0" : "touch_1";

    // Waits for the zones to switch, so a hold starts at the beginning of a breath.
    static string FreshZone()
    {
        // The zone active now; the loop below waits until it changes.
        string tOld = Zone();
        // Advances one frame at a time, for at most 300 frames, so a zone that never switches ends
        // the wait instead of hanging the test. In that case the old zone is returned.
        for (int i = 0; i < 300 && Zone() == tOld; i++) Host.Wait(Host.Frame);
        return Zone();
    }

    // A saved game at meditation level tLevel, started again: the skills' locked covers follow the level at the start.
    static void AtLevel(int tLevel)
    {
        Play.NewGame();
        // Set straight on the manager, bypassing the level-up path, so only the restart makes the
        // screen follow it.
        Play.Mgr.mHeal.mLevel = tLevel;
        // Quit comes before Restart so the level set above is in PlayerPrefs when the new start
        // reads them.
        Play.Do("quit");
        // Restart also resets the singletons, so Play.Mgr is a new manager from here on.
        Play.Restart();
        Play.Do("press CPopUpMold.Close");        // the return reward's popup
    }

    /// <summary>
    /// Index of the first active background, or -1 if none is active. During a switch with two
    /// active, the lower index wins, which is why a later test asserts that only one stays active.
    /// </summary>
    static int Background() => Host.Find<CMainMold>().mpBcakGroundArray.ToList().FindIndex(b => b.gameObject.activeSelf);

    [Fact]
    public void Skill1_TapsCharge_BuffRunsDown_ThenCools()
    {
        AtLevel(3);
        // Both Zone() calls run before Do does, so both touches go to the zone active when the
        // line starts.
        Play.Do("touch " + Zone(), "touch " + Zone());
        Assert.Equal(3, Play.Mgr.mSkillTapCount);

        Play.Do("press CMeditationPanel.OnClickbtn_Skill_1");
        Assert.Equal(1.5f, Play.Mgr.mHeal.mBuff);
        Assert.True(Host.Find<CMainMold>().mpBcakGroundArray[1].gameObject.activeSelf);
        // The trailing space keeps a value such as 150 from matching 15.
        Assert.Contains("mpDec: 15 ", Host.Run("show mpMeditationBar"));
        long tHeal = Heal();
        Play.Do("touch " + Zone());
        // One touch at buff 1.5 adds 15, so the plain tap here is worth 10 heal.
        Assert.Equal(tHeal + 15, Heal());

        // 22 s runs out skill 1's time: the buff drops back to 1 and the background returns to 0.
        Play.Do("wait 22");
        Assert.Equal(0, Skill(0).mTime);
        Assert.Equal(1f, Play.Mgr.mHeal.mBuff);
        Assert.Equal(0, Background());
        Play.Do("wait 3");
        // Level 1's cooldown is 60 s (see the SkillBuy rule test), so the range allows for the
        // seconds already served since the time ran out.
        Assert.InRange(Skill(0).mCoolTime, 54, 59);
        Assert.False(Med.mpMeditationSkillBtn[0].mpBtn.enabled);
    }

    [Fact]
    public void Skill2_TapsValue0TimesASecond_ThenCools()
    {
        AtLevel(5);
        Play.Do("press CMeditationPanel.OnClickbtn_Skill_2");
        long tHeal = Heal();
        // Polls one frame at a time, for up to 60 frames, until the first automatic tap lands, so
        // the waits after it are measured from that tap.
        for (int i = 0; i < 60 && Heal() == tHeal; i++) Host.Wait(Host.Frame);
        Assert.Equal(tHeal + 10, Heal());
        Play.Do("wait 0.1");
        Assert.Equal(tHeal + 10, Heal());   // Value0 5: one tap each 0.2 s, not all at once
        Play.Do("wait 0.8");
        // Five taps of 10 in all: the first, then four more at 0.2, 0.4, 0.6 and 0.8 s within the
        // 0.9 s waited.
        Assert.Equal(tHeal + 50, Heal());

        Play.Do("wait 10");
        Assert.Equal(0, Skill(1).mTime);
        // The cooldown starts from 90 at level 1 (as asserted in the ad test), less the seconds
        // already run.
        Assert.InRange(Skill(1).mCoolTime, 80, 89);
        Play.Do("wait 1");
        Assert.Equal(0, Background());
    }

    [Fact]
    public void Skill3_AddsHealOfValue0Taps_AfterItsAnimation()
    {
        AtLevel(8);
        long tHeal = Heal();
        Play.Do("press CMeditationPanel.OnClickbtn_Skill_3", "wait 1.5");
        // 500 heal is Value0 taps of 10 heal each.
        Assert.Equal(tHeal + 500, Heal());
        Assert.Contains("500.00", Host.Run("show Skill_3Fx"));
        // A 120 s cooldown, less about the 1.5 s waited.
        Assert.InRange(Skill(2).mCoolTime, 118, 120);
    }

    [Fact]
    public void Skill4_HoldingBurstsTaps_WhileItsTimeRuns()
    {
        Play.NewGame();
        long tHeal = Heal();
        // FreshZone makes the 1.5 s hold start at the beginning of a breath, so it stays within
        // one zone.
        Play.Do("hold " + FreshZone() + " 1.5");
        Assert.Equal(tHeal + 10, Heal());   // no skill time: the lift is one tap

        // Unlocked directly, skipping the ad and the gems.
        Skill(3).mIsActive = true;
        // The 1.1 s wait lets the screen refresh the button before the press. Play.Do fails on any
        // press the screen refuses.
        Play.Do("wait 1.1", "press CMeditationPanel.OnClickbtn_Skill_4");
        Assert.Equal(15, Skill(3).mTime);
        tHeal = Heal();
        Play.Do("hold " + FreshZone() + " 1.5");
        // 100 to 130 is 10 to 13 taps of 10 during the 1.5 s hold.
        Assert.InRange(Heal() - tHeal, 100, 130);
        Play.Do("wait 0.2");   // the burst ends at its next step
        tHeal = Heal();
        Play.Do("wait 1");
        Assert.Equal(tHeal, Heal());
        Assert.False(Med.mIsSkill_4);
    }

    [Fact]
    public void Skill4_UnlockedByAd_OrByGems()
    {
        Play.NewGame();
        Play.Do("press CMeditationPanel.OnClickbtn_AD 3");
        Assert.True(Skill(3).mIsActive);
        Assert.False(Med.mpMeditationSkillBtn[3].mpHold.gameObject.activeSelf);

        Skill(3).mIsActive = false;
        Play.Do("wait 1.1", "press CMeditationPanel.OnClickbtn_BuySkill_4");
        Assert.Contains("open: CSkillLevelUpPanel", Host.Run("show"));
        Play.Do("press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.True(Skill(3).mIsActive);
        // 100 gems less a 50-gem price; the charge test uses 49 as one gem short.
        Assert.Equal(50, Play.Mgr.mCash);
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void AdResetsSkillTimers_SkippedOrFailedGivesNothing()
    {
        AtLevel(5);
        Play.Do("press CMeditationPanel.OnClickbtn_Skill_1", "press CMeditationPanel.OnClickbtn_Skill_2");
        // The ad resets skill 1 only. Skill 2's time keeps running, which the background check
        // below relies on.
        Play.Do("wait 1.1", "press CMeditationPanel.OnClickbtn_AD 0", "wait 1");   // the ad button shows with the running timer
        Assert.Equal(0, Skill(0).mTime);
        Assert.Equal(0, Skill(0).mCoolTime);
        // The background test shows that lightning (skill 2) holding the most time gives
        // backgrounds 2 to 4.
        Assert.InRange(Background(), 2, 4);   // skill 2 still runs
        try
        {
            foreach (ShowResult tResult in new[] { ShowResult.Skipped, ShowResult.Failed })
            {
                Monetization.NextResult = tResult;
                Play.Do("press CMeditationPanel.OnClickbtn_AD 1");
                // A skipped or failed ad leaves skill 2's running time and its level 1 cooldown of
                // 90 as they were.
                Assert.True(Skill(1).mTime > 0 && Skill(1).mCoolTime == 90, tResult.ToString());
            }
        }
        finally
        {
            // Restored so later tests see finished ads again.
            Monetization.NextResult = ShowResult.Finished;
        }
    }

    [Fact]
    public void SkillLevelUp_ForGems_MaxAtTheLastLevel()
    {
        Play.NewGame();
        Play.Mgr.mHeal.mLevel = 3;                // as a meditation level-up does: the skills' buttons follow the level
        // Called directly, as the level-up would, so the level-up buttons follow level 3.
        Med.SetMeditationSkill();
        Play.Do("press CMeditationPanel.OnClickbtn_SkillLevelUp 0");
        Assert.Contains("mpNextCash: 10", Host.Run("show SkillLevelUpPanel"));
        Play.Do("press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.Equal(2, Skill(0).mLevel);
        // 100 less the 10 shown as mpNextCash.
        Assert.Equal(90, Play.Mgr.mCash);
        Assert.Contains("\"mLevel\":2", PlayerPrefs.GetString("SkillSaveData"));
        Assert.Contains("mpLevel: Lv. 2", Host.Run("show mpMeditationSkill0"));

        // Five gems is below the next price, so the press below is refused and the level and gems
        // stay as they were.
        Play.Mgr.mCash = 5;
        Play.Mgr.mHeal.mLevel = 10;
        Med.SetMeditationSkill();
        Play.Do("press CMeditationPanel.OnClickbtn_SkillLevelUp 0");
        Play.Refused("press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.Equal(2, Skill(0).mLevel);
        Assert.Equal(5, Play.Mgr.mCash);

        Skill(0).mLevel = 4;
        Play.Mgr.mHeal.mLevel = 40;
        Play.Mgr.mCash = 100;
        Med.SetMeditationSkill();
        // The close first dismisses the popup left open by the refused press above.
        Play.Do("press CPopUpMold.Close", "press CMeditationPanel.OnClickbtn_SkillLevelUp 0", "press CSkillLevelUpPanel.OnClickbtn_LevelUp");
        Assert.Equal(5, Skill(0).mLevel);
        // Level 4 to 5 costs 40: 100 less 40 is 60.
        Assert.Equal(60, Play.Mgr.mCash);
        Assert.Contains("mpAccount: Max", Host.Run("show mpMeditationSkill0"));
        Play.Refused("press CMeditationPanel.OnClickbtn_SkillLevelUp 0");     // past the last level there is no row to offer
    }

    [Fact]
    public void EventBox_EveryTwentyLevels_PutsACatInAFreeSlot()
    {
        Play.NewGame();
        Play.Mgr.mHeal.mLevel = 19;
        // Ten of tier 1 is 10 × 1000 = 10,000 in Heal() terms; the 0.2 s wait lets the level-up
        // button refresh.
        Play.Mgr.mTotalHealList[1].mCount = 10;
        Play.Do("wait 0.2", "press CMeditationPanel.OnClickbtn_LevelUp");
        Assert.Equal(20, Play.Mgr.mHeal.mLevel);
        Assert.True(Med.mpMeditationBar.mpGetBtn.gameObject.activeInHierarchy);

        Play.Do("press CMeditationPanel.OnClickbtn_EventBox", "wait 0.5");
        // The next box is due at level 40, twenty levels on.
        Assert.Equal(40, Play.Mgr.mHeal.mBoxEventCount);
        Assert.NotEqual(-1, Play.Mgr.mGarden.mEventCat[0]);
        Assert.Equal(new[] { -1, -1, -1 }, Play.Mgr.mGarden.mEventCat.Skip(1));
        Assert.Single(Host.FindAll<CEventCat>());
        Assert.False(Med.mpMeditationBar.mpGetBtn.gameObject.activeInHierarchy);
    }

    [Fact]
    public void EventCat_Tapped_Drops15To20EventJewels()
    {
        Play.NewGame();
        // A cat is put in slot 2 and saved, so the restart brings it back on the screen.
        Play.Mgr.mGarden.mEventCat[2] = 1;
        Play.Do("quit");
        Play.Restart();
        Play.Do("press CPopUpMold.Close", "press CEventCat.OnClickbtn_Event", "wait 2");
        int tCount = Play.Mgr.mJewelrySaveData.mEvent_JewelryCount;
        Assert.InRange(tCount, 15, 20);
        // Every jewel this cat drops is kind 10, and drop type 1 marks event jewels.
        Assert.Equal(tCount, Play.Mgr.mJewelrySaveData.mEvent_JewelryData.mJewelry[10]);
        Assert.Equal(tCount, Host.FindAll<CPFJewelry>().Count(j => j.mDropType == 1 && j.mType == 10));
        Assert.Equal(-1, Play.Mgr.mGarden.mEventCat[2]);
        Assert.Empty(Host.FindAll<CEventCat>());
    }

    [Fact]
    public void Fairies_DropJewels_WhichComeBackOnTheNextStart()
    {
        Play.NewGame();
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1", "press CFairyPanel.OnClickbtn_GetFairy 0");
        Assert.True(Host.Find<CFairyMold>().mFairyObjArray[0].gameObject.activeInHierarchy);
        // Waits in 10 s steps, up to 600 s in all, until the first fairy jewel drops.
        for (int i = 0; i < 60 && Play.Mgr.mJewelrySaveData.mJewelryCount == 0; i++) Play.Do("wait 10");   // one each 150 s or more
        Assert.Equal(1, Play.Mgr.mJewelrySaveData.mJewelryCount);
        Assert.Equal(1, Play.Mgr.mJewelrySaveData.mJewelryData.mJewelry[0]);
        Assert.Single(Host.FindAll<CPFJewelry>(), j => j.mDropType == 0);

        // Held jewels set in data only, with none on screen; the restart must spawn them from the
        // saved data.
        Play.Mgr.mJewelrySaveData.mEvent_JewelryData.mJewelry[11] = 3;
        Play.Do("quit");
        Play.Restart();
        Play.Do("wait 1");
        Assert.Single(Host.FindAll<CPFJewelry>(), j => j.mDropType == 0 && j.mType == 0);
        Assert.Equal(3, Host.FindAll<CPFJewelry>().Count(j => j.mDropType == 1 && j.mType == 11));
        // The event count is rebuilt from the held jewels at the start.
        Assert.Equal(3, Play.Mgr.mJewelrySaveData.mEvent_JewelryCount);
    }

    [Fact]
    public void Jewel_Collected_AddsHealByKind_OrAGem()
    {
        Play.NewGame();
        Play.Mgr.mJewelrySaveData.mJewelryCount = 1;
        Play.Mgr.mJewelrySaveData.mJewelryData.mJewelry[4] = 1;
        foreach (int tKind in new[] { 10, 11, 12 }) Play.Mgr.mJewelrySaveData.mEvent_JewelryData.mJewelry[tKind] = 1;
        Play.Do("quit");
        Play.Restart();
        Play.Do("press CPopUpMold.Close", "wait 1");
        // Each tuple is (kind, heal, gems): kind 4 adds 500 heal, 10 adds 10, 11 adds 1000, and 12
        // adds one gem and no heal.
        foreach ((int tKind, long tHeal, int tCash) in new[] { (4, 500L, 0), (10, 10L, 0), (11, 1000L, 0), (12, 0L, 1) })
        {
            long tBefore = Heal();
            int tCashBefore = Play.Mgr.mCash;
            // Looked up again each round, since a collected jewel leaves the list and shifts the
            // indexes.
            int tIndex = Host.FindAll<CPFJewelry>().FindIndex(j => j.mType == tKind);
            Play.Do("press CPFJewelry[" + tIndex + "].OnClibtkn_Jewelry");
            Assert.Equal(tBefore + tHeal, Heal());
            Assert.Equal(tCashBefore + tCash, Play.Mgr.mCash);
        }
        Assert.Empty(Host.FindAll<CPFJewelry>());
        Assert.Equal(0, Play.Mgr.mJewelrySaveData.mJewelryCount);
        Assert.Equal(0, Play.Mgr.mJewelrySaveData.mEvent_JewelryCount);
    }

    [Fact]
    public void WanderingCat_ShowsHalfTheTime_MovesEvery3s()
    {
        Play.NewGame();
        int tShown = 0;
        for (int i = 0; i < 20; i++)
        {
            // Stopped before each Create so every round rolls afresh.
            Host.Find<CatPanel>().CatMoveStop();
            Host.Find<CatPanel>().Create();
            Play.Do("wait 0.1");
            tShown += Host.FindAll<CPFCat>().Count;
        }
        // Twenty rolls at about one in two; 5 to 15 allows for chance.
        Assert.InRange(tShown, 5, 15);
        // Tries up to 20 times to get a cat on screen for the moves below.
        for (int i = 0; i < 20 && Host.FindAll<CPFCat>().Count == 0; i++) Host.Find<CatPanel>().Create();

        CatPanel tPanel = Host.Find<CatPanel>();
        CPFCat tCat = Host.Find<CPFCat>();
        var tPlaces = tPanel.mCatPos.Select(p => p.localPosition).ToList();
        var tSeen = new System.Collections.Generic.HashSet<Vector3> { tCat.transform.localPosition };
        for (int i = 0; i < 6; i++)
        {
            Vector3 tPos = tCat.transform.localPosition;
            Play.Do("wait 2.9");
            // Still in place at 2.9 s; by 3.0 s it has moved.
            Assert.Equal(tPos, tCat.transform.localPosition);
            Play.Do("wait 0.1");
            tSeen.Add(tCat.transform.localPosition);
        }
        // Every place the cat was seen in is one of the panel's set places, and it moved at least
        // once in six steps.
        Assert.All(tSeen, p => Assert.Contains(p, tPlaces));
        Assert.True(tSeen.Count > 1);
    }

    // Rules

    [Fact]
    public void SkillBuy_RebasesRunningTimeAndCooldown_RefusesPastTheLastLevel()
    {
        Play.NewGame();
        Play.Mgr.mCash = 1000;
        CCalculation tCalc = Host.Find<CCalculation>();
        // 45 left of level 1's 60 s means 15 s served.
        Skill(0).mCoolTime = 45;                  // 15 of level 1's 60 s served
        tCalc.SkillBuy(0, Skill(0), 0);
        // 55 - 15 = 40.
        Assert.Equal(40, Skill(0).mCoolTime);     // level 2's 55 s less the 15 served
        Skill(1).mTime = 3;
        tCalc.SkillBuy(0, Skill(1), 1);
        // Level 2's full 12 s replaces the 3 s left.
        Assert.Equal(12, Skill(1).mTime);         // a running skill gets level 2's full time

        Skill(0).mLevel = 5;
        tCalc.SkillBuy(0, Skill(0), 0);
        Assert.Equal(5, Skill(0).mLevel);
        // 980 is the 1,000 less the two buys above; the refused buy at the last level takes
        // nothing.
        Assert.Equal(980, Play.Mgr.mCash);
    }

    [Fact]
    public void SkillCharge_RefusesAShortPurseAndAnActiveSkill()
    {
        Play.NewGame();
        // One gem short of skill 4's 50-gem price.
        Play.Mgr.mCash = 49;
        Play.Do("press CMeditationPanel.OnClickbtn_BuySkill_4");
        Assert.False(Host.Find<CSkillLevelUpPanel>().mpNextBtn.interactable);
        Host.Find<CCalculation>().Skill_Charge();
        Assert.False(Skill(3).mIsActive);
        Assert.Equal(49, Play.Mgr.mCash);

        // Already active: the charge takes nothing even with gems to pay.
        Skill(3).mIsActive = true;
        Play.Mgr.mCash = 100;
        Host.Find<CCalculation>().Skill_Charge();
        Assert.Equal(100, Play.Mgr.mCash);
    }

    [Fact]
    public void BuffChk_SumsEveryBuff()
    {
        Play.NewGame();
        Play.Mgr.mMeditationBuff["a"] = 0.5f;
        Play.Mgr.mMeditationBuff["b"] = 0.25f;
        Play.Mgr.mMeditationBuff["c"] = 0f;
        Med.BuffChk();
        // Base 1 plus 0.5, 0.25 and 0 gives 1.75.
        Assert.Equal(1.75f, Play.Mgr.mHeal.mBuff);
        long tHeal = Heal();
        Play.Do("touch " + Zone());
        // 10 × 1.75 = 17.5 adds 17, so the fraction is dropped.
        Assert.Equal(tHeal + 17, Heal());
    }

    [Fact]
    public void Background_FollowsTheSkillWithTheMostTime()
    {
        Play.NewGame();
        // (tap, lightning, expected range): more lightning gives 2 to 4, more tap gives 1, a tie
        // goes to lightning, and no time gives 0.
        foreach ((int tTap, int tLightning, int tLow, int tHigh) in new[] { (30, 60, 2, 4), (60, 30, 1, 1), (40, 40, 2, 4), (0, 0, 0, 0) })
        {
            Skill(0).mTime = tTap;
            Skill(1).mTime = tLightning;
            Host.Find<CMainMold>().Load_ChangeBackGround();
            // The second lets the background switch finish.
            Play.Do("wait 1");
            Assert.InRange(Background(), tLow, tHigh);
        }

        // Skill 4 holding the most time keeps background 0, and 0 is what skill 1 then closes.
        Skill(3).mTime = 15;
        // Skill 4 holding the most time leaves background 0 in place.
        Host.Find<CMainMold>().Load_ChangeBackGround();
        Skill(3).mTime = 0;
        Host.Find<CMainMold>().Open_ChangeBackGround(1);
        Play.Do("wait 0.6");
        // Exactly one background stays on after the 0.6 s switch, so the old background 0 was
        // turned off.
        Assert.Single(Host.Find<CMainMold>().mpBcakGroundArray, b => b.gameObject.activeSelf);
        Assert.Equal(1, Background());
    }

    [Fact]
    public void EventBox_WithAllSlotsFull_TapsACatAndRefillsItsSlot()
    {
        Play.NewGame();
        // All four slots full with cat 0; level 20 makes a box due.
        Play.Mgr.mGarden.mEventCat = new[] { 0, 0, 0, 0 };
        Play.Mgr.mHeal.mLevel = 20;
        Play.Do("quit");
        Play.Restart();
        Assert.Equal(4, Host.FindAll<CEventCat>().Count);
        Assert.True(Med.mpMeditationBar.mpGetBtn.gameObject.activeInHierarchy);

        Play.Do("press CPopUpMold.Close", "press CMeditationPanel.OnClickbtn_EventBox", "wait 3");
        Assert.InRange(Play.Mgr.mJewelrySaveData.mEvent_JewelryCount, 15, 20);   // the tapped cat's jewels
        Assert.Equal(4, Host.FindAll<CEventCat>().Count);
        // The tapped cat's slot is filled again, so no slot is left free.
        Assert.DoesNotContain(-1, Play.Mgr.mGarden.mEventCat);
        Assert.False(Med.mIsCatEvent);
    }

    [Fact]
    public void EventCat_PastTheLimit_CollectsTheHeldJewelsFirst()
    {
        Play.NewGame();
        // 40 held jewels, past what one cat may leave.
        Play.Mgr.mJewelrySaveData.mEvent_JewelryData.mJewelry[10] = 40;
        Play.Mgr.mGarden.mEventCat[0] = 2;
        Play.Do("quit");
        Play.Restart();
        Play.Do("press CPopUpMold.Close", "wait 3");
        Assert.Equal(40, Play.Mgr.mJewelrySaveData.mEvent_JewelryCount);

        long tHeal = Heal();
        Play.Do("press CEventCat.OnClickbtn_Event", "wait 4");
        // The held jewels are collected before the new drop: 40 × 10 = 400 heal.
        Assert.Equal(tHeal + 400, Heal());   // 40 held jewels of kind 10, 10 heal each
        int tCount = Play.Mgr.mJewelrySaveData.mEvent_JewelryCount;
        Assert.InRange(tCount, 15, 20);
        Assert.Equal(0, Play.Mgr.mJewelrySaveData.mEvent_JewelryData.mJewelry[10]);
        // The cat in slot 2 drops kind 11, as cat 1 dropped kind 10 in the test above.
        Assert.Equal(tCount, Play.Mgr.mJewelrySaveData.mEvent_JewelryData.mJewelry[11]);
        // Only the new drop is left on the screen.
        Assert.Equal(tCount, Host.FindAll<CPFJewelry>().Count);
    }
}
