// Shop and settings: one test a job, then the rules those jobs rest on.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Purchasing;
using Xunit;

public class SettingsTests
{
    static CGamePlayerMgr Mgr => Play.Mgr;

    static CsettingPanel Setting => Host.Find<CsettingPanel>();

    static void OpenSetting()
    {
        Play.Do("press CMainTopUIMold.OnClickbtn_Setting");
    }

    // Only the top layer takes a press: under the open settings the shop's ad and the tabs are refused, nothing changes.
    [Fact]
    public void PressesUnderAnOpenPopupAreRefused()
    {
        Play.NewGame();
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 4");
        OpenSetting();
        Play.Refused("press CShopPanel.OnClickbtn_AD", "press CMainBottomBtn.OnClickbtn_Buttom 1");
        Assert.Equal(100, Mgr.mCash);
        Assert.Contains("open: CShopPanel\n", Host.Run("show"));
    }

    // Job 1: the shop's ad adds 10 gems, saves them, counts Q_AD and holds the button for 300 s.
    [Fact]
    public void ShopAdGivesGemsAndStartsTheWait()
    {
        Play.NewGame();
        int tQuest = Mgr.mQuestSaveData[11].mCurrentValue;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 4", "press CShopPanel.OnClickbtn_AD", "wait 1");
        Assert.Equal(110, Mgr.mCash);
        Assert.Equal(110, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(tQuest + 1, Mgr.mQuestSaveData[11].mCurrentValue);
        CShopPanel tShop = Host.Find<CShopPanel>();
        Assert.False(tShop.mpAdData.mpBtn.interactable);
        Assert.InRange(Mgr.mAD_Cool, 297, 299);
        Assert.Contains("mpCoolTimeText: 05 : 00", Host.Run("show CShopPanel"));

        // The wait runs out: the button comes back.
        Mgr.mAD_Cool = 1;
        Play.Do("wait 2");
        Assert.True(tShop.mpAdData.mpBtn.interactable);
        Assert.DoesNotContain("mpCoolTimeText", Host.Run("show CShopPanel"));
    }

    // Job 2: the rows show their prices; the store answers unpaid, and a paid purchase adds the row's gems.
    [Fact]
    public void BuyGemsOnlyWhenTheStorePays()
    {
        Play.NewGame();
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 4");
        string tShow = Host.Run("show CShopPanel");
        Assert.Contains("mpShopData1/mpTitle: 보석 550개", tShow);
        Assert.Contains("mpShopData1/mpBtn/mpBtnImg/mpAccount: 5,900원", tShow);

        Play.Do("press CShopPanel.OnClickbtn_Buy 1");
        Assert.Equal(100, Mgr.mCash);
        Assert.False(PlayerPrefs.HasKey("Cash"));

        UnityPurchasing.NextPurchasePaid = true;
        try
        {
            Play.Do("press CShopPanel.OnClickbtn_Buy 1");
        }
        finally
        {
            UnityPurchasing.NextPurchasePaid = false;
        }
        Assert.Equal(650, Mgr.mCash);
        Assert.Equal(650, PlayerPrefs.GetInt("Cash"));
    }

    // Job 3: restore asks the store; the button shows on iOS only, and this is Android.
    [Fact]
    public void RestorePurchaseAsksTheStore()
    {
        Play.NewGame();
        int tBefore = UnityPurchasing.RestoreRequests;
        OpenSetting();
        Play.Refused("press CsettingPanel.RestorePurchase");
        Setting.RestorePurchase();
        Assert.Equal(tBefore + 1, UnityPurchasing.RestoreRequests);
    }

    // Job 4: the settings popup opens with its texts on tab 0; the tab buttons switch the tabs.
    [Fact]
    public void SettingsOpenAndTabsSwitch()
    {
        Play.NewGame();
        OpenSetting();
        string tShow = Host.Run("show CPopUpMold");
        Assert.Contains("open: CsettingPanel", tShow);
        Assert.Contains("mpSettingText2: 언어", tShow);
        Assert.Contains("mpBgmText: 배경음", tShow);
        Assert.DoesNotContain("mpMaxBreath", tShow);
        Assert.False(Setting.mpTestBtn.gameObject.activeSelf);

        Play.Do("press CsettingPanel.OnClickbtn_TapMenu 1");
        tShow = Host.Run("show CsettingPanel");
        Assert.Contains("mpMaxBreath: 최대 호흡 12초", tShow);
        Assert.Contains("mpMeditationText0: 4", tShow);
        Assert.DoesNotContain("mpBgmText", tShow);
        Assert.True(Setting.mpBtnOn[1].activeSelf);
        Assert.False(Setting.mpBtnOn[0].activeSelf);
    }

    // Job 5: English switches every text on the screen (every tab) and is kept for the next start.
    [Fact]
    public void LanguageSwitchesEveryTextAndIsKept()
    {
        Play.NewGame();
        OpenSetting();
        Play.Do("press CsettingPanel.Onclickbtn_English", "press CsettingPanel.OnClickbtn_TapMenu 1");
        Assert.Contains("mpMaxBreath: Max breath 12s", Host.Run("show CsettingPanel"));
        Play.Do("press CPopUpMold.Close");
        for (int i = 0; i < 5; i++)
        {
            Play.Do("press CMainBottomBtn.OnClickbtn_Buttom " + i);
            string tShow = Host.Run("show");
            Assert.False(Regex.IsMatch(tShow, "[가-힣]"), tShow);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageType"));

        Host.Run("quit");
        Play.Restart();
        Assert.Equal(1, Mgr.mLanguageType);
        Play.Do("press CPopUpMold.Close", "press CMainBottomBtn.OnClickbtn_Buttom 2");
        Assert.Contains("mpYogaBarData0/mpBtn/mpBtnImg/mpAdd: Start", Host.Run("show CYogaPanel"));
    }

    // Job 6: music and effects go mute, are saved off, and the next start keeps them off.
    [Fact]
    public void SoundSwitchesAreKept()
    {
        Play.NewGame();
        OpenSetting();
        Play.Do("press CsettingPanel.OnClickbtn_Bgm", "press CsettingPanel.OnClickbtn_Effect");
        Assert.True(CBgmMgr.GetInst().ChkSound());
        Assert.True(CEffectMgr.GetInst().ChkSound());
        Assert.Equal(0, PlayerPrefs.GetInt("Bgm"));
        Assert.Equal(0, PlayerPrefs.GetInt("Effect"));
        Assert.True(Setting.mpBgmOff.activeSelf);

        Host.Run("quit");
        Play.Restart();
        Assert.True(CBgmMgr.GetInst().ChkSound());
        Assert.True(CEffectMgr.GetInst().ChkSound());
        Play.Do("press CPopUpMold.Close");
        OpenSetting();
        Assert.True(Setting.mpEffectOff.activeSelf);

        Play.Do("press CsettingPanel.OnClickbtn_Bgm");
        Assert.False(CBgmMgr.GetInst().ChkSound());
        Assert.Equal(1, PlayerPrefs.GetInt("Bgm"));
    }

    // Job 7: bubbles off stops both characters' bubbles; on starts them again (here on the resting one).
    [Fact]
    public void SpeechBubblesSwitchOnBothCharacters()
    {
        Play.NewGame();
        CSpeechbubble tAwake = Host.Find<CCharacter>().mpSpeechbubble;
        OpenSetting();
        Play.Do("press CsettingPanel.OnClickbtn_Speechbubble", "press CPopUpMold.Close", "wait 11");
        Assert.Equal(0, PlayerPrefs.GetInt("Speechbubble"));
        Assert.False(tAwake.mpBubble.activeSelf);

        Play.Do("press CMainTopUIMold.OnClickbtn_YogaChange", "wait 11");
        CSpeechbubble tRest = Host.Find<CRestCharacter>().mpSpeechbubble;
        Assert.True(tRest.gameObject.activeInHierarchy);
        Assert.False(tRest.mpBubble.activeSelf);

        OpenSetting();
        Play.Do("press CsettingPanel.OnClickbtn_Speechbubble", "wait 11");
        Assert.Equal(1, PlayerPrefs.GetInt("Speechbubble"));
        Assert.True(tRest.mpBubble.activeSelf);
    }

    // Job 8: new inhale and exhale times are taken and the heart bar runs at them.
    [Fact]
    public void BreathingTimesChangeTheHeartBar()
    {
        Play.NewGame();
        OpenSetting();
        Play.Do("press CsettingPanel.OnClickbtn_TapMenu 1", "press CsettingPanel.OnClickbtn_TimeChange 0",
            "type CsettingPanel.mpInputField 6", "press CsettingPanel.OnClickbtn_InputNext",
            "type CsettingPanel.mpInputField 5", "press CsettingPanel.OnClickbtn_InputOK");
        Assert.Equal(6f, Mgr.mBreath.Inhalation);
        Assert.Equal(5f, Mgr.mBreath.Exhalation);
        string tShow = Host.Run("show CsettingPanel");
        Assert.Contains("mpMeditationText0: 6", tShow);
        Assert.Contains("mpMeditationText1: 5", tShow);
        Assert.DoesNotContain("mpBreathPanel", tShow);

        // Inhaling now lasts 6 (it was 4): still inhaling after 4 s, exhaling at its own speed after 6 s.
        Animator tAni = Host.Find<CCharacter>().mpCharAni;
        Play.Do("wait 4");
        Assert.Equal(1f / 6f, tAni.speed, 4);
        Play.Do("wait 2");
        Assert.Equal(1f / 5f, tAni.speed, 4);
    }

    // Job 9: the music list shows the tracks; choosing one stops the old track, plays it and saves it.
    [Fact]
    public void MusicChoiceSwitchesTheTrack()
    {
        Play.NewGame();
        Play.Do("press CMainTopUIMold.OnClickbtn_Music");
        CMuSicMold tMusic = Host.Find<CMuSicMold>();
        Assert.Contains("mMusicList2/mpTitle: 바람 소리", Host.Run("show CMuSicMold"));
        Assert.True(tMusic.mMusicList[0].mOn.activeSelf);
        Assert.True(CBgmMgr.GetInst().IsPlaying(0));

        Play.Do("press CMuSicMold.OnClickbtn_MuSicStart 2");
        Assert.False(CBgmMgr.GetInst().IsPlaying(0));
        Assert.True(CBgmMgr.GetInst().IsPlaying(2));
        Assert.True(tMusic.mMusicList[2].mOn.activeSelf);
        Assert.False(tMusic.mMusicList[0].mOn.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("MusicIndex"));
    }

    // Job 10: in test mode the settings show the test button, which shows the test panel; its buttons add
    // heal, gems and garden exp.
    [Fact]
    public void TestModeButtonsAddHealGemsAndExp()
    {
        PlayerPrefs.Clear();
        PlayerPrefs.SetString("DataSave", "true");
        Play.Restart("TestScene");
        Play.Do("press CTestScene.OnClickbtn_Test", "wait 0.5");
        Assert.True(Mgr.mIsTestMode);
        OpenSetting();
        Play.Refused("press CMainBottomBtn.OnClickbtn_Test_3");           // the cheats sit on the hidden test panel
        Play.Do("press CsettingPanel.OnClickbtn_TestOn");
        Assert.True(Host.Find<CMainScene>().mpTestMold.activeSelf);

        Play.Do("press CMainBottomBtn.OnClickbtn_Test", "press CMainBottomBtn.OnClickbtn_Test_1",
            "press CMainBottomBtn.OnClickbtn_Test_3", "press CMainBottomBtn.OnClickbtn_Test_4");
        // 1000 of tier 0 carries to 1 A; then 10 × 10000 = 100 A more.
        Assert.Equal(101, Mgr.mTotalHealList[1].mCount);
        Assert.Equal(1100, Mgr.mCash);
        Assert.Equal(100, Mgr.mGarden.mExp);

        Play.Do("press CsettingPanel.OnClickbtn_TestOn");
        Assert.False(Host.Find<CMainScene>().mpTestMold.activeSelf);
        Play.Refused("press CMainBottomBtn.OnClickbtn_Test_3");
        Assert.Equal(1100, Mgr.mCash);
    }

    // Rule: inhale 2 to 10 and exhale 2 to 12 - inhale at garden level 1; from level 2 the previous level's
    // Breath - 2 and Breath - inhale. A value out of range is not taken.
    [Fact]
    public void BreathRangeEdges()
    {
        Play.NewGame();
        OpenSetting();
        Play.Do("press CsettingPanel.OnClickbtn_TapMenu 1", "press CsettingPanel.OnClickbtn_TimeChange 0");
        foreach (string tValue in new[] { "11", "1" })
        {
            Play.Do("type CsettingPanel.mpInputField " + tValue, "press CsettingPanel.OnClickbtn_InputNext");
            Assert.True(Setting.mpBreathNextBtn.gameObject.activeSelf, tValue);
            Assert.Equal(4f, Setting.mTemp_Inhalation);
        }
        Play.Do("type CsettingPanel.mpInputField 10", "press CsettingPanel.OnClickbtn_InputNext");
        Assert.True(Setting.mpBreatOkhBtn.gameObject.activeSelf);
        Assert.Equal("범위 : 2 ~ 2초", Setting.mpBreath_input_Ex.text);
        foreach (string tValue in new[] { "3", "1" })
        {
            Play.Do("type CsettingPanel.mpInputField " + tValue, "press CsettingPanel.OnClickbtn_InputOK");
            Assert.Equal(4f, Mgr.mBreath.Inhalation);
        }
        Play.Do("type CsettingPanel.mpInputField 2", "press CsettingPanel.OnClickbtn_InputOK");
        Assert.Equal(10f, Mgr.mBreath.Inhalation);
        Assert.Equal(2f, Mgr.mBreath.Exhalation);

        // Garden level 3 reads level 2's Breath, 13: inhale up to 11, then exhale up to 13 - inhale.
        Mgr.mGarden.mLevel = 3;
        Play.Do("press CsettingPanel.OnClickbtn_TimeChange 0");
        Assert.Equal("범위 : 2 ~ 11초", Setting.mpBreath_input_Ex.text);
        Play.Do("type CsettingPanel.mpInputField 12", "press CsettingPanel.OnClickbtn_InputNext");
        Assert.True(Setting.mpBreathNextBtn.gameObject.activeSelf);
        Play.Do("type CsettingPanel.mpInputField 11", "press CsettingPanel.OnClickbtn_InputNext",
            "type CsettingPanel.mpInputField 3", "press CsettingPanel.OnClickbtn_InputOK");
        Assert.Equal(10f, Mgr.mBreath.Inhalation);
        Play.Do("type CsettingPanel.mpInputField 2", "press CsettingPanel.OnClickbtn_InputOK");
        Assert.Equal(11f, Mgr.mBreath.Inhalation);
        Assert.Equal(2f, Mgr.mBreath.Exhalation);
        Assert.Equal("최대 호흡 13초", Setting.mpMaxBreath.text);
    }

    // Rule: list slots 4 and 5 play tracks 6 and 7 (4 and 5 are the prologue's and the webtoon's), so a saved
    // index above 4 is slot index - 2, on leaving it and on the next start. IsPlaying out of range is false.
    [Fact]
    public void MusicSlotsAboveFourAndIsPlayingOutOfRange()
    {
        Play.NewGame();
        Play.Do("press CMainTopUIMold.OnClickbtn_Music", "press CMuSicMold.OnClickbtn_MuSicStart 4");
        Assert.Equal(6, PlayerPrefs.GetInt("MusicIndex"));
        Assert.True(CBgmMgr.GetInst().IsPlaying(6));

        Host.Run("quit");
        Play.Restart();
        Assert.True(CBgmMgr.GetInst().IsPlaying(6));
        Play.Do("press CPopUpMold.Close", "press CMainTopUIMold.OnClickbtn_Music");
        CMuSicMold tMusic = Host.Find<CMuSicMold>();
        Assert.True(tMusic.mMusicList[4].mOn.activeSelf);
        Play.Do("press CMuSicMold.OnClickbtn_MuSicStart 1");
        Assert.False(tMusic.mMusicList[4].mOn.activeSelf);
        Assert.False(CBgmMgr.GetInst().IsPlaying(6));
        Assert.True(CBgmMgr.GetInst().IsPlaying(1));

        Assert.False(CBgmMgr.GetInst().IsPlaying(-1));
        Assert.False(CBgmMgr.GetInst().IsPlaying(1000));
        Assert.False(CEffectMgr.GetInst().IsPlaying(-1));
        Assert.False(CEffectMgr.GetInst().IsPlaying(1000));
    }

    // Rule: a skipped or failed ad gives no gems, no wait and no quest count.
    [Fact]
    public void SkippedOrFailedAdGivesNothing()
    {
        Play.NewGame();
        int tQuest = Mgr.mQuestSaveData[11].mCurrentValue;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 4");
        try
        {
            foreach (ShowResult tResult in new[] { ShowResult.Skipped, ShowResult.Failed })
            {
                Monetization.NextResult = tResult;
                Play.Do("press CShopPanel.OnClickbtn_AD");
                Assert.Equal(100, Mgr.mCash);
                Assert.Equal(0, Mgr.mAD_Cool);
                Assert.Equal(tQuest, Mgr.mQuestSaveData[11].mCurrentValue);
                Assert.True(Host.Find<CShopPanel>().mpAdData.mpBtn.interactable);
            }
        }
        finally
        {
            Monetization.NextResult = ShowResult.Finished;
        }
    }
}
