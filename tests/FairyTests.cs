// The fairies, their costumes, the outings, the webtoon and the album, played through the start program.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Play.NewGame. It drives the game with press and wait commands through
/// Play.Do, where Play.Refused expects the press not to go through. It then checks the save data on
/// Play.Mgr, the JSON strings and ints kept in PlayerPrefs, and the text that Host.Run("show ...")
/// prints for a panel.
/// </summary>
public class FairyTests
{
    /// <summary>
    /// Gives the map-side object of fairy tIndex, as held in the array of the CFairyMold that
    /// Host.Find returns.
    /// </summary>
    static CFairyObj MapFairy(int tIndex) => Host.Find<CFairyMold>().mFairyObjArray[tIndex];

    // A new game with fairy 0 opened through its button (its first price set) and the popup closed.
    static void WithFairy0()
    {
        Play.NewGame();
        // Bottom button 1 opens the fairy panel, and its buttons are only pressed after that.
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1", "press CFairyPanel.OnClickbtn_GetFairy 0", "press CGetFairyPanel.OnClickbtn_Close");
    }

    [Fact]
    public void UnlockFairyShowsItsNameAndStory()
    {
        Play.NewGame();
        // Fairy 1 opens at level 5: at level 1 its get button is hidden.
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1");
        // At level 1 fairy 1's get button is hidden, so the press is refused. Nothing changes: the
        // fairy stays closed and no popup opens.
        Play.Refused("press CFairyPanel.OnClickbtn_GetFairy 1");
        Assert.False(Play.Mgr.mFairySaveData[1].mIsOpen);
        Assert.False(Host.Find<CPopUpMold>().gameObject.activeSelf);

        Play.Do("press CFairyPanel.OnClickbtn_GetFairy 0");
        CUnit tFairy = Play.Mgr.mFairySaveData[0];
        Assert.True(tFairy.mIsOpen && tFairy.mIsActive);
        // mPrice holds the amount in groups of three digits, lowest group first, so index i is
        // tier i.
        Assert.Equal(new long[] { 0, 4 }, tFairy.mPrice);              // 20 × 200 = 4000: 4 of tier 1
        Assert.Equal(1, tFairy.mUpIndex);
        // Opening a fairy moves quest 5's value to 1, while its mIsGet stays false.
        Assert.Equal(1, Play.Mgr.mQuestSaveData[5].mCurrentValue);
        Assert.False(Play.Mgr.mQuestSaveData[5].mIsGet);
        string tShow = Host.Run("show CGetFairyPanel");
        Assert.Contains("mpFairyName: 이슬 요정", tShow);
        Assert.Contains("mpContent: 이슬 요정이 함께 치유해요", tShow);
        // The price is printed with two decimals and the tier's letter, A for tier 1: {0, 4}
        // becomes 4.00 A.
        Assert.Contains("mpFairyBarData0/mpBtn/mpBtnImg/mpAccount: 4.00 A", Host.Run("show CFairyPanel"));
        Assert.True(MapFairy(0).gameObject.activeSelf);
    }

    [Fact]
    public void LevelUpFairyPaysGrowsAndSaves()
    {
        WithFairy0();
        // This gives 100 of tier 1 to pay with. Level 2 costs the 4000 price set on opening, that
        // is 4 of tier 1, so 100 − 4 leaves 96.
        Play.Mgr.mTotalHealList[1].mCount = 100;
        Play.Do("wait 0.2", "press CFairyPanel.OnClickbtn_LevelUp 0");
        CUnit tFairy = Play.Mgr.mFairySaveData[0];
        Assert.Equal(2, tFairy.mLevel);
        Assert.Equal(21, tFairy.mCount);                               // 20 × 1.07
        Assert.Equal(96, Play.Mgr.mTotalHealList[1].mCount);
        // The price factor grows by 6 per level: 200 at level 1, 206 at level 2. The count goes 20
        // → 21, since 21.4 loses its fraction.
        Assert.Equal(new long[] { 326, 4 }, tFairy.mPrice);            // 21 × 206 = 4326
        Assert.Contains("\"mLevel\":2", PlayerPrefs.GetString("FairySaveData"));
        Assert.Contains("mpFairyBarData0/mpLevel: Lv. 2", Host.Run("show CFairyPanel"));

        // Holding the button buys a level every 0.2 s until it is let go.
        Play.Do("press CFairyPanel.OnClicibtn_LevelUpOn 0", "wait 1", "press CFairyPanel.OnClicibtn_LevelUpOff", "wait 0.5");
        int tLevel = tFairy.mLevel;
        // The hold lasts 1 s at one level per 0.2 s, which is about five buys on top of level 2.
        // The range 6 to 8 leaves room for where the ticks fall.
        Assert.InRange(tLevel, 6, 8);
        Play.Do("wait 1");
        // A further second after letting go adds no level, so the repeat has stopped.
        Assert.Equal(tLevel, tFairy.mLevel);
    }

    [Fact]
    public void OpenFairiesHealEverySecond()
    {
        WithFairy0();
        long tBefore = Play.Mgr.mTotalHealList[0].mCount;
        Play.Do("wait 3");
        // Fairy 0 is the only open fairy, and its count of 20 with no buff is the whole heal per
        // second.
        Assert.Equal(20, Play.Mgr.mSecHeal.mCount);
        // Three seconds give two or three ticks of 20, depending on where the ticks fall, hence 40
        // to 60.
        Assert.InRange(Play.Mgr.mTotalHealList[0].mCount - tBefore, 40, 60);
        // For tier 0 nothing follows the space after the number.
        Assert.Contains("mpSecondsHeal: 20 ", Host.Run("show CGameInfoPanel"));
    }

    [Fact]
    public void FairySettingTakesAFairyOffTheMapAndBack()
    {
        WithFairy0();
        Play.Do("press CFairyPanel.OnClickbtn_FairySetting", "press CFairySetting.OnClickbtn_OnOff 0");
        // Turning fairy 0 off clears mIsActive and hides its object on the map. The counts then
        // show 0 on and 1 off, because only the one open fairy is counted.
        Assert.False(Play.Mgr.mFairySaveData[0].mIsActive);
        Assert.False(MapFairy(0).gameObject.activeSelf);
        string tShow = Host.Run("show CFairySetting");
        Assert.Contains("mpActive: 활성 : 0", tShow);
        Assert.Contains("mpUnActive: 비활성 : 1", tShow);

        // A locked fairy's button is off.
        Play.Refused("press CFairySetting.OnClickbtn_OnOff 3");
        Assert.False(Play.Mgr.mFairySaveData[3].mIsActive || Play.Mgr.mFairySaveData[3].mIsOpen);

        Play.Do("press CFairySetting.OnClickbtn_OnOff 0");
        Assert.True(Play.Mgr.mFairySaveData[0].mIsActive);
        Assert.True(MapFairy(0).gameObject.activeSelf);
        Assert.Contains("mpActive: 활성 : 1", Host.Run("show CFairySetting"));

        // Opened again with fairies 0 and 1 on and 2 off: each is counted once.
        Play.Mgr.mFairySaveData[1].mIsOpen = Play.Mgr.mFairySaveData[1].mIsActive = true;
        Play.Mgr.mFairySaveData[2].mIsOpen = true;
        Play.Mgr.mFairySaveData[2].mIsActive = false;
        Play.Do("press CPopUpMold.Close", "press CFairyPanel.OnClickbtn_FairySetting");
        tShow = Host.Run("show CFairySetting");
        Assert.Contains("mpActive: 활성 : 2", tShow);
        Assert.Contains("mpUnActive: 비활성 : 1", tShow);
    }

    [Fact]
    public void ActiveCountNeverGoesBelowZero()
    {
        Play.NewGame();
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1", "press CFairyPanel.OnClickbtn_FairySetting");
        // In a new game no fairy is open, so both counts start at 0. ActiveCnt changes the counts
        // but not the text, which is why SetText runs before each show.
        CFairySetting tSetting = Host.Find<CFairySetting>();
        // ActiveCnt(1) lowers the active count, which stays at 0 instead of going negative.
        tSetting.ActiveCnt(1);
        tSetting.SetText();
        Assert.Contains("mpActive: 활성 : 0", Host.Run("show CFairySetting"));
        // Each ActiveCnt(0) raises the active count by one, so two calls give 2. The inactive
        // count ends at 0, not below.
        tSetting.ActiveCnt(0);
        tSetting.ActiveCnt(0);
        tSetting.SetText();
        string tShow = Host.Run("show CFairySetting");
        Assert.Contains("mpActive: 활성 : 2", tShow);
        Assert.Contains("mpUnActive: 비활성 : 0", tShow);
    }

    [Fact]
    public void FairyShopSellsACapForGems()
    {
        Play.NewGame();
        // Tab 0 is the caps. Pressing cap 1 opens the confirm panel showing its price of 50 gems.
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1", "press CFairyPanel.OnClickbtn_FairyShop", "press CFairyShop.TapChange 0", "press CFairyShop.OnClickbtn_Buy_Cap 1");
        Assert.Contains("mpBuyCash: 50", Host.Run("show CFairyShop"));
        Play.Do("press CFairyShop.OnClickbtn_CosBuy");
        // A new game's gems go from 100 to 50 after paying 50.
        Assert.Equal(50, Play.Mgr.mCash);
        Assert.Equal(1, Play.Mgr.mFairyCosSaveData.mCos_Cap[1].mCurrentCount);
        Assert.Equal(5, Play.Mgr.mTotalHealList[1].mCount);            // heal 10 × 50 × 10 = 5000
        // The gems and costume counts are written to PlayerPrefs at once, without a separate save
        // step.
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.Contains("\"mCurrentCount\":1", PlayerPrefs.GetString("FairyCosSaveData"));
        Assert.Contains("mpCapDataArray1/mpCountText: 1 / 3", Host.Run("show CFairyShop"));
        Assert.False(Host.Find<CFairyShop>().mpBuyPanel.activeSelf);

        // Short of gems the confirm is greyed; gems or the count changed after the popup opened: no sale, it closes.
        Play.Do("press CFairyShop.OnClickbtn_Buy_Cap 3");
        Play.Refused("press CFairyShop.OnClickbtn_CosBuy");
        Play.Do("press CFairyShop.OnClickbtn_BuyClose", "press CFairyShop.OnClickbtn_Buy_Cap 0");
        // The count is set to 3 after the popup opens; 3 is the limit the shop shows as 1 / 3.
        // Confirming then sells nothing and only closes the panel.
        Play.Mgr.mFairyCosSaveData.mCos_Cap[0].mCurrentCount = 3;
        Play.Do("press CFairyShop.OnClickbtn_CosBuy");
        Assert.False(Host.Find<CFairyShop>().mpBuyPanel.activeSelf);
        Play.Mgr.mFairyCosSaveData.mCos_Cap[0].mCurrentCount = 0;
        Play.Do("press CFairyShop.OnClickbtn_Buy_Cap 0");
        // The gems drop to 10 after the popup opens. Confirming leaves the 10 gems and both counts
        // as they were, and closes the panel.
        Play.Mgr.mCash = 10;
        Play.Do("press CFairyShop.OnClickbtn_CosBuy");
        Assert.Equal(10, Play.Mgr.mCash);
        Assert.Equal(0, Play.Mgr.mFairyCosSaveData.mCos_Cap[3].mCurrentCount);
        Assert.Equal(0, Play.Mgr.mFairyCosSaveData.mCos_Cap[0].mCurrentCount);
        Assert.False(Host.Find<CFairyShop>().mpBuyPanel.activeSelf);
    }

    [Fact]
    public void DressedFairyWearsTheCostumeOnTheMap()
    {
        WithFairy0();
        Play.Mgr.mFairyCosSaveData.mCos_Cap[1].mCurrentCount = 1;
        Play.Mgr.mFairyCosSaveData.mCos_Wing[0].mCurrentCount = 1;
        Play.Do("press CFairyPanel.OnClickbtn_FairyShop", "press CFairyShop.OnClickbtn_Equip_Cap 1",
            "press CFairyShop.TapChange 1", "press CFairyShop.OnClickbtn_Equip_Wing 0");
        CFairyMold tMold = Host.Find<CFairyMold>();
        // The cap is stored one above its shop index, with 0 meaning no cap: cap 1 is kept as mCap
        // 2.
        Assert.Equal(2, Play.Mgr.mFairySaveData[0].mCap);
        Assert.True(MapFairy(0).mpCap.gameObject.activeSelf);
        // Cap 1 shows the mold's mpCos_Cap[1] sprite, and wing 0 shows its mpCos_Wing[1] sprite.
        Assert.Same(tMold.mpCos_Cap[1], MapFairy(0).mpCap.sprite);
        Assert.Same(tMold.mpCos_Wing[1], MapFairy(0).mpWing.sprite);
        // After equipping, the shop stays on the wing tab it was switched to.
        Assert.True(Host.Find<CFairyShop>().mpTap[1].activeSelf);

        // Tapping the worn cap takes it off.
        Play.Do("press CFairyShop.TapChange 0", "press CFairyShop.OnClickbtn_Equip_Cap 1");
        // Taking the cap off sets mCap back to 0, returns the copy (active count 0) and hides the
        // cap on the map.
        Assert.Equal(0, Play.Mgr.mFairySaveData[0].mCap);
        Assert.Equal(0, Play.Mgr.mFairyCosSaveData.mCos_Cap[1].mActiveCount);
        Assert.False(MapFairy(0).mpCap.gameObject.activeSelf);
    }

    [Fact]
    public void SetCosDataOwnershipRules()
    {
        Play.NewGame();
        Play.Mgr.mFairySaveData[0].mIsOpen = Play.Mgr.mFairySaveData[1].mIsOpen = true;
        Play.Mgr.mFairyCosSaveData.mCos_Cap[0].mCurrentCount = 1;
        Play.Mgr.mFairyCosSaveData.mCos_Cap[1].mCurrentCount = 1;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1", "press CFairyPanel.OnClickbtn_FairyShop", "press CFairyShop.OnClickbtn_Equip_Cap 0",
            "press CFairyShop.OnClickBtn_Next", "press CFairyShop.OnClickbtn_Equip_Cap 0");
        // The one copy is worn by fairy 0, so fairy 1 can't wear it; nor a cap not owned.
        Assert.Equal(1, Play.Mgr.mFairySaveData[0].mCap);
        Assert.Equal(0, Play.Mgr.mFairySaveData[1].mCap);
        Play.Do("press CFairyShop.OnClickbtn_Equip_Cap 2");
        Assert.Equal(0, Play.Mgr.mFairySaveData[1].mCap);

        // A second copy can be worn; changing to another cap gives the first back.
        Play.Mgr.mFairyCosSaveData.mCos_Cap[0].mCurrentCount = 2;
        Play.Do("press CFairyShop.OnClickbtn_Equip_Cap 0", "press CFairyShop.OnClickbtn_Equip_Cap 1");
        Assert.Equal(2, Play.Mgr.mFairySaveData[1].mCap);
        Assert.Equal(1, Play.Mgr.mFairyCosSaveData.mCos_Cap[0].mActiveCount);
        Assert.Equal(1, Play.Mgr.mFairyCosSaveData.mCos_Cap[1].mActiveCount);

        // A locked fairy's page takes nothing.
        Play.Do("press CFairyShop.OnClickBtn_Next", "press CFairyShop.OnClickbtn_Equip_Cap 0");
        Assert.Equal(0, Play.Mgr.mFairySaveData[2].mCap);
        Assert.Equal(1, Play.Mgr.mFairyCosSaveData.mCos_Cap[0].mActiveCount);
    }

    [Fact]
    public void OutingOpensOnceSavesAndOpensTheWebtoon()
    {
        WithFairy0();
        Play.Mgr.mFairySaveData[0].mLevel = 2;
        Play.Mgr.mTotalHealList[1].mCount = 100;
        // The level-up takes fairy 0 from 2 to 3, which is the level outing 0 needs. Bottom button
        // 3 then opens the outing panel.
        Play.Do("wait 0.2", "press CFairyPanel.OnClickbtn_LevelUp 0", "press CMainBottomBtn.OnClickbtn_Buttom 3");
        Assert.Contains("mpOutingData0/mpBtn/mpBtnImg/mpAdd: 외출하기", Host.Run("show COutingPanel"));

        // Opening the outing saves it and the fairy data. It leaves the row's button no longer
        // interactable, so an outing opens once, and it brings up the webtoon.
        Play.Do("press COutingPanel.OnClickbtn_Get 0");
        Assert.True(Play.Mgr.mOutingSaveData[0].mIsOpen);
        Assert.Contains("\"mIsOpen\":true", PlayerPrefs.GetString("OutingSaveData"));
        Assert.Contains("\"mLevel\":3", PlayerPrefs.GetString("FairySaveData"));
        Assert.False(Host.Find<COutingPanel>().mpOutingData[0].mpBtn.interactable);
        Assert.Contains("mpTitle: 이슬 요정과 외출", Host.Run("show CWebToonPanel"));
    }

    [Fact]
    public void WebtoonFirstReadDoublesTheFairysHeal()
    {
        WithFairy0();
        Play.Mgr.mFairySaveData[0].mLevel = 3;
        // mLevel is written straight into the save data, so SetOutingData(0) refreshes outing 0's
        // row before its button is pressed.
        Host.Find<COutingPanel>().SetOutingData(0);
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 3", "press COutingPanel.OnClickbtn_Get 0");
        CWebToonPanel tWeb = Host.Find<CWebToonPanel>();
        // Outing 0 uses the sprites under WebToon/1-: the first cut is 1-1 and the fifth cut's
        // text is 1-5-text.
        Assert.Equal("WebToon/1-1", tWeb.mpCutArray[0].sprite.name);
        Assert.Equal("WebToon/1-5-text", tWeb.mpCut_TextArray[4].sprite.name);
        // While the webtoon is open, its music plays in place of track 0.
        Assert.True(CBgmMgr.GetInst().IsPlaying((int)EBGMINDEX.webtoon));
        Assert.False(CBgmMgr.GetInst().IsPlaying(0));

        Play.Do("press CWebToonPanel.OnClickbtn_Complete");
        // On the first read, Complete sets fairy 0's buff to 2 and shows a popup about it.
        Assert.Equal(2f, Play.Mgr.mFairySaveData[0].mBuff);
        Assert.Contains("mpPopUpContent: 치유력 2배", Host.Run("show CWebToonPanel"));
        // Pressing OK and waiting past a one-second tick closes the popup and brings track 0 back.
        // The heal per second becomes 20 × 2 = 40.
        Play.Do("press CWebToonPanel.OnClickbtn_PopUpOK", "wait 1.1");
        Assert.False(Host.Find<CPopUpMold>().gameObject.activeSelf);
        Assert.True(CBgmMgr.GetInst().IsPlaying(0));
        Assert.False(CBgmMgr.GetInst().IsPlaying((int)EBGMINDEX.webtoon));
        Assert.Equal(40, Play.Mgr.mSecHeal.mCount);
    }

    [Fact]
    public void AlbumListsOutingsAndReopensARead()
    {
        Play.NewGame();
        // Outing 2 is marked open and fairy 2's buff is already 2, as if it had been read before.
        Play.Mgr.mOutingSaveData[2].mIsOpen = true;
        Play.Mgr.mFairySaveData[2].mBuff = 2;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 3", "press COutingPanel.OnClickbtn_Album");
        string tShow = Host.Run("show CAlbumPanel");
        // One outing is open and nine are not, so the album lists ten.
        Assert.Contains("mpGet: 획득 : 1", tShow);
        Assert.Contains("mpNotAcquired: 미획득 : 9", tShow);
        CAlbumPanel tAlbum = Host.Find<CAlbumPanel>();
        // Only the album entry of an opened outing has its button enabled.
        Assert.True(tAlbum.mpAlbumArray[2].mpAlbumBtn.enabled);
        Assert.False(tAlbum.mpAlbumArray[0].mpAlbumBtn.enabled);

        Play.Do("press CAlbumPanel.OnClickbtn_WebToonView 2");
        Assert.Contains("mpTitle: 햇살 요정과 외출", Host.Run("show CWebToonPanel"));
        // Index 2 maps to the sprites under WebToon/3-.
        Assert.Equal("WebToon/3-1", Host.Find<CWebToonPanel>().mpCutArray[0].sprite.name);
        Play.Refused("press CAlbumPanel.OnClickbtn_WebToonView 2");      // the album lies under the webtoon
        // Read before: done closes it, no second buff.
        Play.Do("press CWebToonPanel.OnClickbtn_Complete");
        Assert.False(Host.Find<CPopUpMold>().gameObject.activeSelf);
        // With the buff already 2, Complete only closes the webtoon and the buff stays 2.
        Assert.Equal(2f, Play.Mgr.mFairySaveData[2].mBuff);
    }

    [Fact]
    public void FairyPriceRuleIsFixedFromLevel1000()
    {
        Play.NewGame();
        CUnit tFairy = Play.Mgr.mFairySaveData[0];
        tFairy.mIsOpen = true;
        tFairy.mLevel = 999;
        tFairy.mCount = 100;
        tFairy.mPrice = new long[] { 1, 0 };
        // 10 of tier 0 covers the price {1, 0}, which is 1.
        Play.Mgr.mTotalHealList[0].mCount = 10;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1", "wait 0.2", "press CFairyPanel.OnClickbtn_LevelUp 0");
        // At level 1000 the factor is 6 × 999 + 200 = 6194, and the count becomes 100 × 1.07 =
        // 107.
        Assert.Equal(1000, tFairy.mLevel);
        Assert.Equal(107, tFairy.mCount);
        Assert.Equal(new long[] { 758, 662 }, tFairy.mPrice);          // 107 × (6 × 999 + 200) = 662758

        // 1000 of tier 1, that is 1,000,000, covers the 662,758 price.
        Play.Mgr.mTotalHealList[1].mCount = 1000;
        Play.Do("wait 0.2", "press CFairyPanel.OnClickbtn_LevelUp 0");
        Assert.Equal(1001, tFairy.mLevel);
        // 107 × 1.07 = 114.49 keeps only 114.
        Assert.Equal(114, tFairy.mCount);
        Assert.Equal(new long[] { 116, 706 }, tFairy.mPrice);          // 114 × 6194 = 706116, not × 6200
        // mUpIndex follows the top group of mPrice: 1 here, as it was for {0, 4}.
        Assert.Equal(1, tFairy.mUpIndex);
    }

    [Fact]
    public void SecHealTakesTheTopTierAndTheTierBelowFrom1000()
    {
        Play.NewGame();
        CUnit[] tFairies = Play.Mgr.mFairySaveData;
        (bool mOpen, int mIndex, long mCount, float mBuff)[] tSet =
        {
            (true, 2, 5, 2f), (true, 1, 2500, 1f), (true, 1, 999, 1f), (true, 0, 900000, 1f), (false, 4, 7, 1f),
        };
        for (int i = 0; i < tSet.Length; i++)
        {
            tFairies[i].mIsOpen = tSet[i].mOpen;
            tFairies[i].mIndex = tSet[i].mIndex;
            tFairies[i].mCount = tSet[i].mCount;
            tFairies[i].mBuff = tSet[i].mBuff;
        }
        Play.Do("wait 1.1");
        // Fairy 2's 999 is below 1000, so it gives nothing in the tier above. Fairy 3 is two tiers
        // below the top, so even 900000 is left out.
        Assert.Equal(12, Play.Mgr.mSecHeal.mCount);                    // 5 × 2 + 2500 × 0.001; 999 and tier 0 add nothing
        Assert.Equal(2, Play.Mgr.mSecHeal.mIndex);
        // The sum 12.5 is shown as 12 of tier 2, whose letter is B, and its fraction is dropped.
        Assert.Contains("mpSecondsHeal: 12 B", Host.Run("show CGameInfoPanel"));
    }

    [Fact]
    public void OutingNeedsTheFairyOpenItsLevelAndTheGardenLevel()
    {
        Play.NewGame();
        // The garden is at level 2, which is below the level 3 that outing 3 needs.
        Play.Mgr.mGarden.mLevel = 2;
        CUnit[] tFairies = Play.Mgr.mFairySaveData;
        tFairies[0].mIsOpen = true; tFairies[0].mLevel = 2;           // outing 0: fairy level 3
        tFairies[1].mIsOpen = true; tFairies[1].mLevel = 5;           // outing 1: fairy level 5, garden 2
        tFairies[2].mIsOpen = false; tFairies[2].mLevel = 5;          // outing 2: same, fairy locked
        tFairies[3].mIsOpen = true; tFairies[3].mLevel = 8;           // outing 3: garden 3
        // Create rebuilds the rows from the save data edited above.
        Host.Find<COutingPanel>().Create();
        CPublicBarData[] tRows = Host.Find<COutingPanel>().mpOutingData;
        // Only row 1 meets all three needs, so it alone shows its button instead of the hold mark.
        Assert.True(tRows[1].mpBtn.gameObject.activeSelf);
        Assert.False(tRows[1].mpHold.gameObject.activeSelf);
        foreach (int i in new[] { 0, 2, 3 })
        {
            Assert.False(tRows[i].mpBtn.gameObject.activeSelf);
            Assert.True(tRows[i].mpHold.gameObject.activeSelf);
        }
    }

    [Fact]
    public void RainbowFairyShowsItsHealInOneUnitStep()
    {
        Play.NewGame();
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 1");
        // Fairy 9's heal is shown in tier B (tier 2, as in the heal-per-second test) with two
        // decimals: 1.50 B is 1,500,000 in tier 0 units.
        Assert.Contains("mpFairyBarData9/mpDec: 1.50 B", Host.Run("show CFairyPanel"));
    }
}
