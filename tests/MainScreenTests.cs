// The way into the game, tapping to heal, meditation level-up, the main screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainScreenTests
{
    static CHeal[] Tiers => Play.Mgr.mTotalHealList;

    // Job 1: the start button shows after 2.4 s and loads MainScene, or TestScene when started with --test; TestScene's
    // buttons set test mode.
    [Fact]
    public void TitleStartsMainSceneOrTestScene()
    {
        PlayerPrefs.Clear();
        PlayerPrefs.SetString("DataSave", "true");
        Play.Restart("TitleScene");
        Assert.DoesNotContain("mpStart", Host.Run("show"));
        Play.Refused("press CTitleMold.OnClickbtn_Start");
        Play.Do("wait 2");
        Assert.Contains("mpStart", Host.Run("show"));
        Play.Do("press CTitleMold.OnClickbtn_Start", "wait 0.5");
        Assert.Equal("MainScene", SceneManager.ActiveSceneName);

        Play.Restart("TitleScene", true);
        Play.Do("wait 2", "press CTitleMold.OnClickbtn_Start");
        Assert.Equal("TestScene", SceneManager.ActiveSceneName);
        Play.Do("press CTestScene.OnClickbtn_Test", "wait 0.5");
        Assert.Equal("MainScene", SceneManager.ActiveSceneName);
        Assert.True(Play.Mgr.mIsTestMode);

        Play.Restart("TestScene");
        Play.Mgr.mIsTestMode = true;
        Play.Do("press CTestScene.OnClickbtn_Start", "wait 0.5");
        Assert.Equal("MainScene", SceneManager.ActiveSceneName);
        Assert.False(Play.Mgr.mIsTestMode);
    }

    // Job 2: each line types at 0.1 s a character, Next waits for it, and after the last line the music returns and the tutorial opens.
    [Fact]
    public void PrologueTypesLinesThenOpensTutorial()
    {
        PlayerPrefs.Clear();
        Play.Restart();
        CPrologMold tProlog = Host.Find<CPrologMold>();
        CMainScene tScene = Host.Find<CMainScene>();
        Assert.True(tProlog.gameObject.activeSelf);
        Assert.True(tScene.mpBgmBundle.mArray[4].isPlaying);
        Play.Refused("press CMainTopUIMold.OnClickbtn_Setting");        // the prologue covers the screen
        Play.Do("wait 0.2");
        Assert.Equal("옛날 옛적에", tProlog.mpText.text);
        Play.Do("press CPrologMold.OnClickbtn_Next", "wait 0.2");
        Assert.Equal("작은", tProlog.mpText.text.Substring(0, 2)); // about three characters in 0.2 s
        Assert.InRange(tProlog.mpText.text.Length, 2, 4);
        Play.Do("press CPrologMold.OnClickbtn_Next", "wait 2"); // not finished: ignored
        Assert.Equal("작은 숲이 있었어요", tProlog.mpText.text);

        string[] tLines = JsonUtility.FromJson<languageAns>(Resources.Load<TextAsset>("Data/Prolog_language").ToString()).language[0].Data;
        for (int i = 2; i < tLines.Length; i++)
        {
            Play.Do("press CPrologMold.OnClickbtn_Next", "wait 3");
            Assert.Equal(tLines[i], i > 4 ? tProlog.mpText2.text : tProlog.mpText.text);
        }
        Assert.False(tScene.mpTutoMold.gameObject.activeSelf);
        Play.Do("press CPrologMold.OnClickbtn_Next");
        Assert.False(tProlog.gameObject.activeSelf);
        Assert.True(tScene.mpTutoMold.gameObject.activeSelf);
        Assert.False(tScene.mpBgmBundle.mArray[4].isPlaying);
        Assert.True(tScene.mpBgmBundle.mArray[PlayerPrefs.GetInt("MusicIndex")].isPlaying);
    }

    // Job 3: the tutorial pages back and forth; its last page saves "DataSave" (not in test mode) and lets touches count;
    // settings replay it.
    [Fact]
    public void TutorialPagesThenLetsTouchesCount()
    {
        PlayerPrefs.Clear();
        Play.Restart();
        CTutoMold tTuto = Host.Find<CMainScene>().mpTutoMold;
        Host.Find<CPrologMold>().Close(); // as the prologue's end does
        tTuto.Open();
        tTuto.Create();
        Play.Do("press CTutoMold.OnClickbtn_Next", "press CTutoMold.OnClickbtn_Next", "press CTutoMold.OnClickbtn_Prev");
        Assert.True(tTuto.mTutoArray[1].activeSelf);
        Assert.Equal(1, tTuto.mTutoArray.Count(t => t.activeSelf));
        Play.Do("touch touch_0");
        Assert.Equal(0, Tiers[0].mCount); // before mIsLoad

        for (int i = 2; i < tTuto.mTutoArray.Length; i++) Play.Do("press CTutoMold.OnClickbtn_Next");
        Assert.False(PlayerPrefs.HasKey("DataSave"));
        Play.Do("press CTutoMold.OnClickbtn_Next");
        Assert.False(tTuto.gameObject.activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString("DataSave"));
        Play.Do("touch touch_0");
        Assert.Equal(10, Tiers[0].mCount);

        Play.Do("press CMainTopUIMold.OnClickbtn_Setting", "press CsettingPanel.OnClickbtn_Tuto");
        Assert.True(tTuto.gameObject.activeSelf && tTuto.mTutoArray[0].activeSelf);

        // Test mode leaves "DataSave" unwritten.
        PlayerPrefs.DeleteKey("DataSave");
        Play.Mgr.mIsTestMode = true;
        for (int i = 0; i < tTuto.mTutoArray.Length; i++) Play.Do("press CTutoMold.OnClickbtn_Next");
        Assert.False(tTuto.gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("DataSave"));
    }

    // Job 4: a touch on the live zone adds mCount x mBuff, carries 1000s, counts the tap quest and the skill-1 charge;
    // ignored before mIsLoad, over UI, and in rest mode.
    [Fact]
    public void TapHealsAndCarries()
    {
        Play.NewGame();
        Play.Mgr.mHeal.mLevel = 3; // skill 1's first level: taps charge it
        Tiers[0].mCount = 995;
        Play.Do("touch touch_0");
        Assert.Equal(5, Tiers[0].mCount);
        Assert.Equal(1, Tiers[1].mCount);
        Assert.Equal(1, Play.Mgr.mQuestSaveData[8].mCurrentValue);
        Assert.Equal(2, Play.Mgr.mSkillTapCount);
        Play.Mgr.mHeal.mCount = 3;
        Play.Mgr.mHeal.mBuff = 1.5f;
        Play.Do("touch touch_0");
        Assert.Equal(9, Tiers[0].mCount); // (long)(3 x 1.5)

        Host.Find<CMainScene>().mIsLoad = false;
        Play.Do("touch touch_0");
        Host.Find<CMainScene>().mIsLoad = true;
        Play.Do("press CMainTopUIMold.OnClickbtn_Setting", "touch touch_0", "press CPopUpMold.Close");   // the finger lands on the popup
        Play.Do("press CMainTopUIMold.OnClickbtn_YogaChange");
        Assert.StartsWith("nothing tagged touch_0", Host.Run("touch touch_0"));
        Assert.Equal(9, Tiers[0].mCount);
        Assert.Equal(2, Play.Mgr.mQuestSaveData[8].mCurrentValue);
    }

    // Job 5: the heart bar fills over the inhale and empties over the exhale; touch_0 is live breathing in, touch_1 out.
    [Fact]
    public void BreathingFillsBarAndSwitchesZones()
    {
        Play.NewGame();
        CCharacter tChar = Host.Find<CCharacter>();
        Assert.NotNull(Host.FindCollider("touch_0"));
        Assert.Null(Host.FindCollider("touch_1"));
        Play.Do("wait 1");
        Assert.InRange(tChar.mpBackHeartBar.fillAmount, 0.2f, 0.8f);
        Play.Do("wait 2.5"); // Inhalation 4: the bar is full and the exhale runs
        Assert.Null(Host.FindCollider("touch_0"));
        Assert.NotNull(Host.FindCollider("touch_1"));
        Assert.InRange(tChar.mpBackHeartBar.fillAmount, 0.01f, 0.99f);
        Play.Do("wait 3");
        Assert.NotNull(Host.FindCollider("touch_0"));
        Assert.Null(Host.FindCollider("touch_1"));
    }

    // Job 6: the top shows the total as "123" or "12.34 B" (from the highest tier held) and the garden bar; the info panel
    // shows heal per second and gems.
    [Fact]
    public void TopAndInfoPanelShowTotals()
    {
        Play.NewGame();
        Tiers[0].mCount = 123;
        Play.Do("wait 0.1");
        Assert.Equal("123 ", Host.Find<CTotalHeal>().mpTotalText.text);
        Tiers[2].mCount = 12;
        Tiers[1].mCount = 45;
        Play.Mgr.mCurrentIndex = 5; // tiers 3-5 emptied: it steps down
        Play.Mgr.mGarden.mExp = 1; // level 1 needs 2
        Play.Mgr.mCash = 1234;
        Play.Mgr.mFairySaveData[0].mIsOpen = true;
        Play.Do("wait 1.1");
        Assert.Equal("12.04 B", Host.Find<CTotalHeal>().mpTotalText.text);
        Assert.Equal(0.5f, Host.Find<CMainTopUIMold>().mpExpBar.fillAmount);
        CGameInfoPanel tInfo = Host.Find<CGameInfoPanel>();
        Assert.Equal(Play.Mgr.mFairySaveData[0].mCount + " ", tInfo.mpSecondsHeal.text);
        Assert.Equal("1,234", tInfo.mpCash.text);
        Assert.Equal("10 ", tInfo.mpTapHeal.text);
    }

    // Job 7: the level-up pays the price, grows the heal per tap, saves "Heal" and updates the quest; holding repeats it;
    // a short total buys nothing.
    [Fact]
    public void MeditationLevelUpPaysAndGrows()
    {
        Play.NewGame();
        Play.Refused("press CMeditationPanel.OnClickbtn_LevelUp"); // price 1.00 A, total 0: greyed
        Assert.Equal(1, Play.Mgr.mHeal.mLevel);

        Tiers[1].mCount = 3;
        Play.Mgr.mCurrentIndex = 1;
        Play.Do("wait 0.2", "press CMeditationPanel.OnClickbtn_LevelUp");
        Assert.Equal(2, Play.Mgr.mHeal.mLevel);
        Assert.Equal(11, Play.Mgr.mHeal.mCount); // 10 x mFormula1
        Assert.Equal(2, Tiers[1].mCount);
        Assert.Equal(2, JsonUtility.FromJson<CUnit>(PlayerPrefs.GetString("Heal")).mLevel);
        Assert.Equal(2, Play.Mgr.mQuestSaveData[(int)QuestType.Meditation].mCurrentValue);
        Assert.Equal("Lv. 2", Host.Find<CMeditationPanel>().mpMeditationBar.mpLevel.text);
        Assert.Equal("1.13 A", Host.Find<CMeditationPanel>().mpMeditationBar.mpAccount.text); // 11 x 103

        Play.Mgr.mHeal.mLevel = 15;
        Play.Mgr.mHeal.mCount = 1000;
        Tiers[3].mCount = 1;
        Play.Mgr.mCurrentIndex = 3;
        Play.Do("wait 0.2", "press CMeditationPanel.OnClicibtn_LevelUpOn", "wait 0.3", "press CMeditationPanel.OnClicibtn_LevelUpOff", "wait 1");
        Assert.Equal(17, Play.Mgr.mHeal.mLevel); // two buys 0.2 s apart, then the hold ends
        Assert.Equal(1177, Play.Mgr.mHeal.mCount); // 1000 x 1.1 below 16, then x 1.07
    }

    // The finger lifts from the level-up button greyed by a short heal: the hold ends, and more heal buys nothing.
    [Fact]
    public void LevelUpHoldEndsWhenTheFingerLiftsFromAGreyedButton()
    {
        Play.NewGame();
        Tiers[1].mCount = 3;
        Play.Mgr.mCurrentIndex = 1;
        Play.Do("wait 0.2", "press CMeditationPanel.OnClicibtn_LevelUpOn", "wait 1");
        Assert.False(Host.Find<CMeditationPanel>().mpMeditationBar.mpBtn.interactable);
        Assert.Equal(3, Play.Mgr.mHeal.mLevel);
        Play.Do("press CMeditationPanel.OnClicibtn_LevelUpOff");
        Tiers[1].mCount = 100;
        Play.Do("wait 1");
        Assert.Equal(3, Play.Mgr.mHeal.mLevel);
    }

    // Job 8: the five tabs open their panels with the tab sound; Exit folds the bar and, after its animation, unfolds it again.
    [Fact]
    public void BottomTabsOpenPanelsAndBarFolds()
    {
        Play.NewGame();
        Type[] tPanels = { typeof(CMeditationPanel), typeof(CFairyPanel), typeof(CYogaPanel), typeof(COutingPanel), typeof(CShopPanel) };
        for (int i = 0; i < tPanels.Length; i++)
        {
            Play.Do("press CMainBottomBtn.OnClickbtn_Buttom " + i);
            string tShow = Host.Run("show");
            Assert.All(tPanels, t => Assert.Equal(t == tPanels[i], tShow.Contains("open: " + t.Name + "\n")));
            Assert.Contains("Tab" + i + "/mpText: " + Play.Mgr.mMainBottomUI_language.language[0].Data[i], tShow);
        }
        Assert.True(Host.Find<CMainScene>().mpEffectBundle.mArray[5].isPlaying);
        CMainBottomUIMold tBottom = Host.Find<CMainBottomUIMold>();
        Play.Do("press CMainBottomBtn.OnClickbtn_Exit");
        Play.Do("wait 0.5");
        Assert.Equal(1, tBottom.mState);
        Assert.Equal(Play.Mgr.mMainBottomUI_language.language[0].Data[6], tBottom.mpMainBottomBtn.mpExit.text);
        Assert.DoesNotContain(tBottom.mpMainBottomBtn.mpBottomDataArray, t => t.mOn.gameObject.activeSelf);
        Play.Do("press CMainBottomBtn.OnClickbtn_Exit", "wait 0.5");
        Assert.Equal(0, tBottom.mState);
        Assert.Equal(Play.Mgr.mMainBottomUI_language.language[0].Data[5], tBottom.mpMainBottomBtn.mpExit.text);
        Assert.True(tBottom.mpMainBottomBtn.mpBottomDataArray[4].mOn.gameObject.activeSelf);
    }

    // Job 9: the top's change button puts the character to rest (rest character shown, tap zones closed) and back.
    [Fact]
    public void YogaChangeSwitchesAwakeAndRest()
    {
        Play.NewGame();
        CMainPanel tPanel = Host.Find<CMainPanel>();
        Play.Do("press CMainTopUIMold.OnClickbtn_YogaChange");
        Assert.Equal(1, Play.Mgr.mYogaMode);
        Assert.True(tPanel.mpRestCharacter.gameObject.activeInHierarchy);
        Assert.False(tPanel.mpCharacter.gameObject.activeInHierarchy);
        Assert.False(tPanel.mpTouchPanel.gameObject.activeInHierarchy);
        Play.Do("press CMainTopUIMold.OnClickbtn_YogaChange", "touch touch_0");
        Assert.Equal(0, Play.Mgr.mYogaMode);
        Assert.False(tPanel.mpRestCharacter.gameObject.activeInHierarchy);
        Assert.Equal(10, Tiers[0].mCount);
    }

    // Job 10: skill 1 opens background 1, skill 2 one of 2-4; loading picks the longest-running skill's, or 0 when none runs.
    [Fact]
    public void BackgroundFollowsSkills()
    {
        Play.NewGame();
        CMainMold tMold = Host.Find<CMainMold>();
        tMold.Open_ChangeBackGround(1);
        Play.Do("wait 0.6");
        Assert.Equal(new[] { 1 }, Shown(tMold));
        Assert.True(tMold.mpMainPanel.mpCharacter.mpSmile.activeSelf);

        // Skill 2 again and again, as after ad resets: whichever background it picks, one stays shown and the
        // load with no skill running brings background 0 back alone.
        for (int i = 0; i < 8; i++)
        {
            tMold.Open_ChangeBackGround(2);
            Play.Do("wait 0.6");
            Assert.Single(Shown(tMold));
            Assert.InRange(Shown(tMold)[0], 2, 4);
        }
        tMold.Load_ChangeBackGround();
        Play.Do("wait 0.6");
        Assert.Equal(new[] { 0 }, Shown(tMold));

        Play.Mgr.mSkillSaveData[0].mTime = 5;
        Play.Mgr.mSkillSaveData[1].mTime = 9;
        tMold.Load_ChangeBackGround();
        Play.Do("wait 0.6");
        Assert.InRange(Shown(tMold).Single(), 2, 4);
        Assert.True(tMold.mpMainPanel.mpCharacter.mIsSkill_1); // the hearts follow skill 1 alone
    }

    static int[] Shown(CMainMold tMold)
    {
        return Enumerable.Range(0, tMold.mpBcakGroundArray.Length).Where(i => tMold.mpBcakGroundArray[i].gameObject.activeSelf).ToArray();
    }

    // Job 11: a start after CloseDate was set offers 2000 x the heal per tap (3000 x after 12 hours); Get adds it once.
    [Fact]
    public void ReturnRewardOfferedAndTakenOnce()
    {
        Play.NewGame();
        Play.Do("quit");
        Play.Restart();
        CConnect_RewardPanel tReward = Host.Find<CConnect_RewardPanel>();
        Assert.True(tReward.gameObject.activeInHierarchy);
        Assert.Equal("20.00 A", tReward.mpCOntent2.text);
        Play.Do("press CConnect_RewardPanel.OnClickbtn_Get");
        Assert.False(tReward.gameObject.activeInHierarchy);
        Play.Refused("press CConnect_RewardPanel.OnClickbtn_Get");
        Assert.Equal(20, Tiers[1].mCount);
        Play.Restart();
        Assert.False(Host.Find<CConnect_RewardPanel>().gameObject.activeInHierarchy);

        PlayerPrefs.SetString("CloseDate", DateTime.Now.AddHours(-13).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        Play.Restart();
        Assert.Equal("30.00 A", Host.Find<CConnect_RewardPanel>().mpCOntent2.text);
    }

    // Job 12: the back key asks before quitting; its Exit quits, and the game saves on the way out.
    [Fact]
    public void BackKeyAsksThenQuits()
    {
        Play.NewGame();
        Play.Do("back");
        CExitPanel tExit = Host.Find<CExitPanel>();
        Assert.True(tExit.gameObject.activeInHierarchy);
        Assert.Equal(Play.Mgr.mPopup_Language.language[0].Data[33], tExit.mpContent.text);
        Play.Do("press CExitPanel.OnClickbtn_Exit");
        Assert.True(Host.IsQuit);
        Assert.NotEqual("", PlayerPrefs.GetString("CloseDate"));
    }

    // Job 13: quitting and starting again restores gems, totals, levels, fairies, skills, garden, quests, costumes, settings.
    [Fact]
    public void ProgressKeptOverQuitAndRestart()
    {
        Play.NewGame();
        Play.Mgr.mCash = 777;
        Tiers[2].mCount = 5;
        Play.Mgr.mCurrentIndex = 2;
        Play.Do("wait 0.2", "press CMeditationPanel.OnClickbtn_LevelUp");
        Play.Mgr.mFairySaveData[0].mIsOpen = true;
        Play.Mgr.mFairySaveData[0].mLevel = 4;
        Play.Mgr.mSkillSaveData[2].mLevel = 3;
        Play.Mgr.mGarden.mLevel = 4;
        Play.Mgr.mGarden.mStep[2] = 1;
        Play.Mgr.mQuestSaveData[8].mCurrentValue = 42;
        Play.Mgr.mCharacter_CosSaveData.mHairData[1].mIsOpen = true;
        Play.Mgr.mBreath.Inhalation = 6;
        PlayerPrefs.SetInt("Bgm", 0);
        PlayerPrefs.SetInt("LanguageType", 1);
        Play.Do("quit");

        Play.Restart();
        Assert.Equal(777, Play.Mgr.mCash);
        Assert.Equal(2, Play.Mgr.mHeal.mLevel);
        Assert.Equal(4, Tiers[2].mCount);
        Assert.Equal(999, Tiers[1].mCount);
        Assert.True(Play.Mgr.mFairySaveData[0].mIsOpen);
        Assert.Equal(4, Play.Mgr.mFairySaveData[0].mLevel);
        Assert.Equal(3, Play.Mgr.mSkillSaveData[2].mLevel);
        Assert.Equal(4, Play.Mgr.mGarden.mLevel);
        Assert.Equal(1, Play.Mgr.mGarden.mStep[2]);
        Assert.Equal(42, Play.Mgr.mQuestSaveData[8].mCurrentValue);
        Assert.True(Play.Mgr.mCharacter_CosSaveData.mHairData[1].mIsOpen);
        Assert.Equal(6, Play.Mgr.mBreath.Inhalation);
        Assert.Equal(1, Play.Mgr.mLanguageType);
        Assert.True(Host.Find<CMainScene>().mpBgmBundle.mArray[0].mute);
        Assert.Equal("4.99 B", Host.Find<CTotalHeal>().mpTotalText.text);
    }

    // The start program presses as a finger does: a hidden, greyed or covered button can't be pressed, and nothing changes.
    [Fact]
    public void GreyedOrHiddenButtonsCantBePressed()
    {
        Play.NewGame();
        Play.Refused("press CMeditationPanel.OnClickbtn_Skill_1");      // under its locked cover (Lv. 3)
        CQuestSaveData tQuest = Play.Mgr.mQuestSaveData[2];
        tQuest.mCurrentValue = 4;
        tQuest.mValue = 10;
        tQuest.mIsGet = true;
        Play.Mgr.mCash = 5;
        Play.Mgr.mAD_Cool = 200;
        Play.Mgr.mGarden.mLevel = 2;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 4", "wait 1.1");
        Assert.Contains("mpAdData/mpBtn: press CShopPanel.OnClickbtn_AD (can't be pressed now)", Host.Run("show CShopPanel"));
        Play.Refused("press CShopPanel.OnClickbtn_AD");
        Play.Do("press CMainTopUIMold.OnClickbtn_Quest");
        Play.Refused("press CQuestPanel.OnClickbtn_GetReward 2");
        Play.Do("press CPopUpMold.Close", "press CMainTopUIMold.OnClickbtn_Garden");
        Assert.DoesNotContain("press CGardenPanel.OnClickbtn_Get 5", Host.Run("show CGardenPanel"));
        Play.Refused("press CGardenPanel.OnClickbtn_Get 5");
        Assert.Equal(5, Play.Mgr.mCash);
        Assert.Equal(4, tQuest.mCurrentValue);
        Assert.False(Play.Mgr.mYogaSkillSaveData[4].mIsOpen);
        Assert.InRange(Play.Mgr.mAD_Cool, 190, 199);
    }

    static double Total()
    {
        return Tiers.Select((t, i) => t.mCount * Math.Pow(1000, i)).Sum();
    }

    // Rules: Calculation_High carries through several tiers and extends the list past Z (AA ... AZ, BA); TimeChange drops hours.
    [Fact]
    public void CarryRunsThroughTiersAndExtendsLabels()
    {
        Play.NewGame();
        CCalculation tCalc = Host.Find<CCalculation>();
        Tiers[0].mCount = 2500;
        Tiers[1].mCount = 999;
        tCalc.Calculation_High(0);
        Assert.Equal(new long[] { 500, 1, 1 }, Tiers.Take(3).Select(t => t.mCount));
        Assert.Equal(2, Play.Mgr.mCurrentIndex);

        Tiers[26].mCount = 1500;
        tCalc.Calculation_High(26);
        Assert.Equal(33, Tiers.Length);
        Assert.Equal(new[] { "Z", "AA", "AB" }, Tiers.Skip(26).Take(3).Select(t => t.mType));
        Assert.Equal(new long[] { 500, 1 }, Tiers.Skip(26).Take(2).Select(t => t.mCount));
        Assert.Equal(27, Play.Mgr.mCurrentIndex);
        Assert.False(Host.Find<CMainTopUIMold>().mIsReSize);
        for (int i = 0; i < 4; i++) tCalc.Auto_sCale();
        Assert.Equal(new[] { "AY", "AZ", "BA", "BB" }, Tiers.Skip(51).Take(4).Select(t => t.mType));

        Assert.Equal("02 : 05", tCalc.TimeChange(3725));
    }

    // Rules: BuyChk and Buy borrow from higher tiers, refuse a zero price and a short total, keep every tier at 0 or above.
    [Fact]
    public void BuyBorrowsFromHigherTiersAndNeverGoesNegative()
    {
        Play.NewGame();
        CCalculation tCalc = Host.Find<CCalculation>();
        CUnit tHeal = Play.Mgr.mHeal;
        tHeal.mPrice = new long[] { 500, 0 };
        tHeal.mUpIndex = 0;
        Tiers[0].mCount = 100;
        Tiers[2].mCount = 1;
        Play.Mgr.mCurrentIndex = 2;
        Assert.True(tCalc.BuyChk(tHeal));
        Play.Do("wait 0.2", "press CMeditationPanel.OnClickbtn_LevelUp");
        Assert.Equal(2, tHeal.mLevel);
        Assert.Equal(new long[] { 600, 999, 0 }, Tiers.Take(3).Select(t => t.mCount));

        tHeal.mPrice = new long[] { 0, 0 };
        tHeal.mUpIndex = 0;
        Assert.False(tCalc.BuyChk(tHeal));
        tCalc.Buy(tHeal, 0);
        Assert.Equal(2, tHeal.mLevel);

        // Both paying tiers short: the borrow runs down from tier 2.
        tHeal.mPrice = new long[] { 100, 5 };
        tHeal.mUpIndex = 1;
        Tiers[0].mCount = 0;
        Tiers[1].mCount = 3;
        Tiers[2].mCount = 1;
        Play.Mgr.mCurrentIndex = 2;
        Assert.True(tCalc.BuyChk(tHeal));
        tCalc.Buy(tHeal, 0);
        Assert.Equal(1003000 - 5100, Total());
        Assert.All(Tiers, t => Assert.True(t.mCount >= 0));

        // Short with nothing above, though mCurrentIndex still names tier 2 just spent: refused, nothing taken.
        tHeal.mPrice = new long[] { 0, 5 };
        tHeal.mUpIndex = 1;
        Array.ForEach(Tiers, t => t.mCount = 0);
        Tiers[1].mCount = 4;
        Play.Mgr.mCurrentIndex = 2;
        Assert.False(tCalc.BuyChk(tHeal));
        tCalc.Buy(tHeal, 0);
        Assert.Equal(4000, Total());

        // From level 1000 the price multiplier stays 3097 (100 + 3 x 999).
        tHeal.mLevel = 1000;
        tHeal.mCount = 100;
        tHeal.mPrice = new long[] { 1, 0 };
        tHeal.mUpIndex = 0;
        tCalc.Buy(tHeal, 0);
        Assert.Equal(107, tHeal.mCount);
        Assert.Equal(new long[] { 379, 331 }, tHeal.mPrice); // 107 x 3097 = 331,379
        Assert.Equal(1, tHeal.mUpIndex);
    }
}
