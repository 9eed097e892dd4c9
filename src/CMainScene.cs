using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Start of MainScene: creates the singletons, loads the game data and the saves (or a new game's
/// state), hands itself to the molds and creates them, then opens the prologue on a first run.
/// Saves what no other file saves when the game pauses or quits.
/// </summary>
public class CMainScene : MonoBehaviour
{
    public CCalculation mpCalculation;
    public CMainMold mpMainMold;
    public CPopUpMold mpPopUpMold;
    public CMainBottomUIMold mpMainBottomUIMold;
    public CMainTopUIMold mpMainTopUIMold;
    public CQuestSystem mpQuestSystem;
    public CTutoMold mpTutoMold;
    public CPrologMold mpPrologMold;
    public CMuSicMold mpMuSicMold;
    public CTouchEvent mpTouchEvent;
    public CatPanel mpCatPanel;
    public CUnityAds mpUnityAds;
    public CUnityIAP mpUnityIAP;

    // Popups that nothing else opens: the return reward and the quit question.
    public CConnect_RewardPanel mpConnect_RewardPanel;
    public CExitPanel mpExitPanel;

    // Test panel, shown only through CsettingPanel.OnClickbtn_TestOn in test mode.
    public GameObject mpTestMold;

    // Sound sources: music (CBgmMgr) and effects (CEffectMgr), each indexed by its sound number.
    public CAudioBundle mpBgmBundle;
    public CAudioBundle mpEffectBundle;

    // Set once the prologue and tutorial are done (or at once when they were done before); touches
    // count only after that.
    public bool mIsLoad = false;

    // Growth per level: mFormula1 below meditation level 16, mFormula2 from 16 and for fairies.
    public float mFormula1 = 1.1f;
    public float mFormula2 = 1.07f;

    // Away this many hours or more, the return reward is the larger one (CConnect_RewardPanel 1).
    const double mRewardHours = 12.0;

    const string mDateFormat = "yyyy-MM-dd HH:mm:ss";

    void Start()
    {
        CGamePlayerMgr.GetInst().Create();
        CPFMgr.GetInst().Create();

        CBgmMgr.GetInst().Create();
        CBgmMgr.GetInst().SetAudioBundle(mpBgmBundle);
        CBgmMgr.GetInst().Build();

        CEffectMgr.GetInst().Create();
        CEffectMgr.GetInst().SetAudioBundle(mpEffectBundle);
        CEffectMgr.GetInst().Build();

        // A new game starts with music, effects and speech bubbles on; CsettingPanel reads 1 as on.
        if (!PlayerPrefs.HasKey("Bgm"))
        {
            PlayerPrefs.SetInt("Bgm", 1);
        }
        if (!PlayerPrefs.HasKey("Effect"))
        {
            PlayerPrefs.SetInt("Effect", 1);
        }
        if (!PlayerPrefs.HasKey("Speechbubble"))
        {
            PlayerPrefs.SetInt("Speechbubble", 1);
        }
        if (!PlayerPrefs.HasKey("MusicIndex"))
        {
            PlayerPrefs.SetInt("MusicIndex", 0);
        }
        SoundChk();

        DataLoad();
        SaveLoad();

        // Every mold gets the scene before its Create, since they all reach the others through it.
        mpCalculation.SetMainScene(this);
        mpPopUpMold.SetMainScene(this);
        mpMainMold.SetMainScene(this);
        mpMainBottomUIMold.SetMainScene(this);
        mpMainTopUIMold.mpMainScene = this;
        mpPrologMold.SetMainScene(this);
        mpTutoMold.SetMainScene(this);
        mpTouchEvent.SetMainScene(this);
        mpCatPanel.mpMainScene = this;

        // The main mold first (CMainMold.Create reads the quest system, and its panel builds the
        // character and the fairies), then the bottom UI, whose panels and loops use the main
        // panel, then the cat.
        mpMainMold.Create();
        mpMainBottomUIMold.Create();
        mpCatPanel.Create();

        // A skill still running from the last session brings its background back.
        mpMainMold.Load_ChangeBackGround();

        mpMainTopUIMold.SetGardenLevel();
        mpMainTopUIMold.mpChange_.SetActive(false);
        mpMainTopUIMold.mpGardenNew.SetActive(mpCalculation.GardenLeveUpChk());
        // A claimable quest lights the quest badge (DayEvent may have lit it already).
        for (int ti = 0; ti < CGamePlayerMgr.GetInst().mQuestSaveData.Length; ti++)
        {
            if (!CGamePlayerMgr.GetInst().mQuestSaveData[ti].mIsGet)
            {
                mpMainTopUIMold.mpNew.SetActive(true);
            }
        }

        if (mpTestMold != null)
        {
            mpTestMold.SetActive(false);
        }

        CBgmMgr.GetInst().Play(PlayerPrefs.GetInt("MusicIndex"));

        mpTutoMold.Close();
        // A first run ("DataSave" is written by the tutorial's last page) plays the prologue, which
        // opens the tutorial, which sets mIsLoad.
        if (!PlayerPrefs.HasKey("DataSave"))
        {
            mpPrologMold.Open();
            mpPrologMold.Create();
        }
        else
        {
            mpPrologMold.Close();
            mIsLoad = true;
            RewardChk();
        }
    }

    /// <summary>
    /// The phone's back key asks whether to quit.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            mpPopUpMold.Open();
            mpExitPanel.Open();
            mpExitPanel.Create();
        }
    }

    void OnApplicationPause(bool tPause)
    {
        if (tPause)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// Applies the saved "Bgm" and "Effect" choices the way CsettingPanel does: 1 is on, anything
    /// else off.
    /// </summary>
    public void SoundChk()
    {
        if (PlayerPrefs.GetInt("Bgm") == 1)
        {
            CBgmMgr.GetInst().DoSoundOn();
        }
        else
        {
            CBgmMgr.GetInst().DoSoundOff();
        }

        if (PlayerPrefs.GetInt("Effect") == 1)
        {
            CEffectMgr.GetInst().DoSoundOn();
        }
        else
        {
            CEffectMgr.GetInst().DoSoundOff();
        }
    }

    /// <summary>
    /// A CloseDate left by the last pause or quit offers the return reward; CConnect_RewardPanel
    /// clears it when taken. A long absence gets the larger reward.
    /// </summary>
    void RewardChk()
    {
        string tCloseDate = PlayerPrefs.GetString("CloseDate");
        if (string.IsNullOrEmpty(tCloseDate))
        {
            return;
        }

        int tIndex = 0;
        DateTime tDate;
        if (DateTime.TryParseExact(tCloseDate, mDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out tDate))
        {
            if ((DateTime.Now - tDate).TotalHours >= mRewardHours)
            {
                tIndex = 1;
            }
        }

        mpPopUpMold.Open();
        mpConnect_RewardPanel.Open();
        mpConnect_RewardPanel.Create(tIndex);
    }

    #region Data
    T DataLoad<T>(string tName)
    {
        string tData = Resources.Load<TextAsset>("Data/" + tName).ToString();
        return JsonUtility.FromJson<T>(tData);
    }

    void DataLoad()
    {
        CGamePlayerMgr tMgr = CGamePlayerMgr.GetInst();

        tMgr.mSetting_language = DataLoad<languageAns>("Setting_language");
        tMgr.mMainBottomUI_language = DataLoad<languageAns>("MainBottomUI_language");
        tMgr.mSpeech_language = DataLoad<languageAns>("Speech_language");
        tMgr.mPopup_Language = DataLoad<languageAns>("Popup_language");

        tMgr.mMeditationSkillAns = DataLoad<MeditationSkillAns>("MeditationSkill");
        tMgr.mYogaSkillDataAns = DataLoad<CYogaSkillDataAns>("YogaSkill");
        tMgr.mFairyDataAns = DataLoad<CFairyDataAns>("Fairy");
        tMgr.mYogaDataAns = DataLoad<CYogaDataAns>("Yoga");
        tMgr.mCGardenAns = DataLoad<CCGardenAns>("Garden");
        tMgr.mShopDataAns = DataLoad<CShopDataAns>("Shop");
        tMgr.mOutingDataAns = DataLoad<COutingDataAns>("Outing");
        tMgr.mCharacter_CosDataAns = DataLoad<CCharacter_CosDataAns>("Character_Costume");
        tMgr.mItemDataAns = DataLoad<CItemDataAns>("Item");
        tMgr.mFairyCosTumeDataAns = DataLoad<CFairyCosTumeDataAns>("FairyCostume");
        tMgr.mQuestDataAns = DataLoad<CQuestDataAns>("Quest");
    }
    #endregion

    #region Load
    /// <summary>
    /// Reads every save; a missing one becomes a new game's state. Saved arrays shorter than their
    /// table are filled up with new entries, so a longer table never leaves a gap.
    /// </summary>
    void SaveLoad()
    {
        CGamePlayerMgr tMgr = CGamePlayerMgr.GetInst();

        // What a scene keeps in the singleton from an earlier load starts over.
        tMgr.mMeditationBuff.Clear();
        tMgr.mSecHeal = new CUnit();
        tMgr.mYogaMode = 0;

        tMgr.mCash = PlayerPrefs.HasKey("Cash") ? PlayerPrefs.GetInt("Cash") : 100;
        tMgr.mLanguageType = PlayerPrefs.GetInt("LanguageType");
        tMgr.mAD_Cool = PlayerPrefs.GetInt("AD_Cool");
        tMgr.mSkillTapCount = PlayerPrefs.HasKey("SkillTapCount") ? PlayerPrefs.GetInt("SkillTapCount") : 1;

        // 호흡
        tMgr.mBreath = PlayerPrefs.HasKey("Breath") ? JsonUtility.FromJson<CBreath>(PlayerPrefs.GetString("Breath")) : DataLoad<CBreath>("Breath");

        // 힐 단위 리스트 : tier 0 has no label, then A to Z; Auto_sCale goes on with AA.
        if (PlayerPrefs.HasKey("TotalHealList"))
        {
            tMgr.mTotalHealList = JsonHelper.FromJson<CHeal>(PlayerPrefs.GetString("TotalHealList"));
        }
        else
        {
            tMgr.mTotalHealList = new CHeal[27];
            for (int ti = 0; ti < tMgr.mTotalHealList.Length; ti++)
            {
                tMgr.mTotalHealList[ti] = new CHeal();
                tMgr.mTotalHealList[ti].mType = ti == 0 ? string.Empty : ((char)('A' + ti - 1)).ToString();
                tMgr.mTotalHealList[ti].mCount = 0;
            }
        }
        // The highest tier holding heal, the bound the buy rules borrow up to.
        tMgr.mCurrentIndex = 0;
        for (int ti = 0; ti < tMgr.mTotalHealList.Length; ti++)
        {
            if (tMgr.mTotalHealList[ti].mCount > 0)
            {
                tMgr.mCurrentIndex = ti;
            }
        }

        // 명상 (heal per tap)
        if (PlayerPrefs.HasKey("Heal"))
        {
            tMgr.mHeal = JsonUtility.FromJson<CUnit>(PlayerPrefs.GetString("Heal"));
        }
        else
        {
            tMgr.mHeal = NewHeal();
        }

        // 요정
        tMgr.mFairySaveData = FitArray(PlayerPrefs.HasKey("FairySaveData") ? JsonHelper.FromJson<CUnit>(PlayerPrefs.GetString("FairySaveData")) : null,
            tMgr.mFairyDataAns.Fairy.Length, NewFairy);

        // 스킬
        tMgr.mSkillSaveData = FitArray(PlayerPrefs.HasKey("SkillSaveData") ? JsonHelper.FromJson<CSkillSaveData>(PlayerPrefs.GetString("SkillSaveData")) : null,
            tMgr.mMeditationSkillAns.skill.Length, NewSkill);
        tMgr.mYogaSkillSaveData = FitArray(PlayerPrefs.HasKey("YogaSkillSaveData") ? JsonHelper.FromJson<CSkillSaveData>(PlayerPrefs.GetString("YogaSkillSaveData")) : null,
            tMgr.mYogaSkillDataAns.yogaSkill.Length, NewSkill);

        // 요가
        tMgr.mYogaSaveData = FitArray(PlayerPrefs.HasKey("YogaSaveData") ? JsonHelper.FromJson<CYogaSaveData>(PlayerPrefs.GetString("YogaSaveData")) : null,
            tMgr.mYogaDataAns.Yoga.Length, NewYoga);

        // 토큰 : count, then the seconds to the next one.
        tMgr.mToken = PlayerPrefs.HasKey("Token") ? JsonHelper.FromJson<int>(PlayerPrefs.GetString("Token")) : null;
        if (tMgr.mToken == null || tMgr.mToken.Length < 2)
        {
            tMgr.mToken = new int[] { 5, 1200 };
        }

        // 외출
        tMgr.mOutingSaveData = FitArray(PlayerPrefs.HasKey("OutingSaveData") ? JsonHelper.FromJson<COutingSaveData>(PlayerPrefs.GetString("OutingSaveData")) : null,
            tMgr.mOutingDataAns.outing.Length, NewOuting);

        // 퀘스트
        tMgr.mQuestSaveData = FitArray(PlayerPrefs.HasKey("QuestSaveData") ? JsonHelper.FromJson<CQuestSaveData>(PlayerPrefs.GetString("QuestSaveData")) : null,
            tMgr.mQuestDataAns.quest.Length, NewQuest);

        // 정원
        tMgr.mGarden = PlayerPrefs.HasKey("Garden") ? JsonUtility.FromJson<CGarden>(PlayerPrefs.GetString("Garden")) : null;
        if (tMgr.mGarden == null)
        {
            tMgr.mGarden = new CGarden();
            tMgr.mGarden.mLevel = 1;
            tMgr.mGarden.mExp = 0;
        }
        GardenFit(tMgr.mGarden);

        // 주얼리
        tMgr.mJewelrySaveData = PlayerPrefs.HasKey("JewelrySaveData") ? JsonUtility.FromJson<CJewelrySaveData>(PlayerPrefs.GetString("JewelrySaveData")) : null;
        if (tMgr.mJewelrySaveData == null)
        {
            tMgr.mJewelrySaveData = new CJewelrySaveData();
        }
        if (tMgr.mJewelrySaveData.mJewelryData == null)
        {
            tMgr.mJewelrySaveData.mJewelryData = new CJewelrySaveData.CJewelryData();
        }
        if (tMgr.mJewelrySaveData.mEvent_JewelryData == null)
        {
            tMgr.mJewelrySaveData.mEvent_JewelryData = new CJewelrySaveData.CEvent_JewelryData();
        }
        // CFairyMold.EventJewelLoad counts each event jewel again as it drops it back.
        tMgr.mJewelrySaveData.mEvent_JewelryCount = 0;

        // 요정 코스튬
        tMgr.mFairyCosSaveData = PlayerPrefs.HasKey("FairyCosSaveData") ? JsonUtility.FromJson<CFairyCosSaveData>(PlayerPrefs.GetString("FairyCosSaveData")) : null;
        if (tMgr.mFairyCosSaveData == null)
        {
            tMgr.mFairyCosSaveData = new CFairyCosSaveData();
        }
        tMgr.mFairyCosSaveData.mCos_Cap = FitArray(tMgr.mFairyCosSaveData.mCos_Cap, tMgr.mFairyCosTumeDataAns.costume[0].costumeData.Length, NewFairyCos);
        tMgr.mFairyCosSaveData.mCos_Wing = FitArray(tMgr.mFairyCosSaveData.mCos_Wing, tMgr.mFairyCosTumeDataAns.costume[1].costumeData.Length, NewFairyCos);
        tMgr.mFairyCosSaveData.mCos_Stick = FitArray(tMgr.mFairyCosSaveData.mCos_Stick, tMgr.mFairyCosTumeDataAns.costume[2].costumeData.Length, NewFairyCos);

        // 캐릭터 코스튬 : entry 0 of each kind is the free default, owned from the start.
        tMgr.mCharacter_CosSaveData = PlayerPrefs.HasKey("Character_CosSaveData") ? JsonUtility.FromJson<CCharacter_CosSaveData>(PlayerPrefs.GetString("Character_CosSaveData")) : null;
        if (tMgr.mCharacter_CosSaveData == null)
        {
            tMgr.mCharacter_CosSaveData = new CCharacter_CosSaveData();
        }
        tMgr.mCharacter_CosSaveData.mHairData = FitArray(tMgr.mCharacter_CosSaveData.mHairData, tMgr.mCharacter_CosDataAns.costume[0].costumeData.Length, NewCos);
        tMgr.mCharacter_CosSaveData.mCosData = FitArray(tMgr.mCharacter_CosSaveData.mCosData, tMgr.mCharacter_CosDataAns.costume[1].costumeData.Length, NewCos);
        tMgr.mCharacter_CosSaveData.mMatData = FitArray(tMgr.mCharacter_CosSaveData.mMatData, tMgr.mCharacter_CosDataAns.costume[2].costumeData.Length, NewCos);
    }

    /// <summary>
    /// Keeps a saved array's entries and adds new ones up to tLength.
    /// </summary>
    T[] FitArray<T>(T[] tArray, int tLength, Func<int, T> tNew)
    {
        if (tArray == null)
        {
            tArray = new T[0];
        }
        int tOld = tArray.Length;
        if (tOld < tLength)
        {
            Array.Resize(ref tArray, tLength);
        }
        for (int ti = 0; ti < tArray.Length; ti++)
        {
            if (ti >= tOld || tArray[ti] == null)
            {
                tArray[ti] = tNew(ti);
            }
        }
        return tArray;
    }

    /// <summary>
    /// Level 1 heals 10 a tap; its first price is worked out as Buy does (10 × 100 = 1000, i.e.
    /// 1 of tier 1).
    /// </summary>
    CUnit NewHeal()
    {
        CUnit tHeal = new CUnit();
        tHeal.mIsOpen = true;
        tHeal.mIsActive = true;
        tHeal.mIndex = 0;
        tHeal.mLevel = 1;
        tHeal.mCount = 10;
        tHeal.mBoxEventCount = 20;
        tHeal.mBuff = 1f;
        SetPrice(tHeal, tHeal.mCount * ((tHeal.mLevel - 1) * 3 + 100));
        return tHeal;
    }

    /// <summary>
    /// Splits a price into the two highest base-1000 digits, as CCalculation.Buy does.
    /// </summary>
    void SetPrice(CUnit tUnit, long tPrice)
    {
        tUnit.mUpIndex = tUnit.mIndex;
        if (tPrice >= 1000)
        {
            while (tPrice >= 1000)
            {
                tUnit.mPrice[1] = tPrice / 1000;
                tUnit.mPrice[0] = tPrice % 1000;
                tPrice = tPrice / 1000;
                tUnit.mUpIndex++;
            }
        }
        else
        {
            tUnit.mPrice[0] = tPrice;
            tUnit.mPrice[1] = 0;
        }
    }

    /// <summary>
    /// A locked fairy at level 1 with its table heal; CFairyPanel.OnClickbtn_GetFairy opens it and
    /// sets its first price.
    /// </summary>
    CUnit NewFairy(int tIndex)
    {
        CUnit tFairy = new CUnit();
        tFairy.mIsOpen = false;
        tFairy.mIsActive = false;
        tFairy.mLevel = 1;
        tFairy.mIndex = CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[tIndex].Index;
        tFairy.mUpIndex = tFairy.mIndex;
        tFairy.mCount = CGamePlayerMgr.GetInst().mFairyDataAns.Fairy[tIndex].Value;
        tFairy.mBuff = 1f;
        return tFairy;
    }

    CSkillSaveData NewSkill(int tIndex)
    {
        CSkillSaveData tSkill = new CSkillSaveData();
        tSkill.mLevel = 1;
        return tSkill;
    }

    CYogaSaveData NewYoga(int tIndex)
    {
        return new CYogaSaveData();
    }

    COutingSaveData NewOuting(int tIndex)
    {
        return new COutingSaveData();
    }

    /// <summary>
    /// Each slot starts at its first target (value1[0]), steps by value2[0] after the last one;
    /// slots 3 and 4 count the meditation and garden levels, which start at 1.
    /// </summary>
    CQuestSaveData NewQuest(int tIndex)
    {
        CQuestSaveData tQuest = new CQuestSaveData();
        tQuest.mLevel = 0;
        tQuest.mValue = CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].value1[0];
        if (CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].value2 != null && CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].value2.Length > 0)
        {
            tQuest.mValue2 = CGamePlayerMgr.GetInst().mQuestDataAns.quest[tIndex].value2[0];
        }
        tQuest.mCurrentValue = 0;
        if (tIndex == (int)QuestType.Meditation)
        {
            tQuest.mCurrentValue = CGamePlayerMgr.GetInst().mHeal.mLevel;
        }
        else if (tIndex == 4)
        {
            tQuest.mCurrentValue = 1;
        }
        tQuest.mIsComPlete = false;
        tQuest.mIsGet = true;
        return tQuest;
    }

    CFairyCosData NewFairyCos(int tIndex)
    {
        return new CFairyCosData();
    }

    CosData NewCos(int tIndex)
    {
        CosData tCos = new CosData();
        tCos.mIsOpen = tIndex == 0;
        return tCos;
    }

    /// <summary>
    /// mStep: 0 the character's growth, 1 to 7 the trees; mIsOpen: one more than the garden rows
    /// (CGardenPanel marks row i + 1 when row i is taken); four cat slots, -1 empty.
    /// </summary>
    void GardenFit(CGarden tGarden)
    {
        if (tGarden.mLevel < 1)
        {
            tGarden.mLevel = 1;
        }
        tGarden.mStep = FitInt(tGarden.mStep, 8, 0);
        tGarden.mGoldHeartcnt = FitInt(tGarden.mGoldHeartcnt, 7, 0);
        tGarden.mEventCat = FitInt(tGarden.mEventCat, 4, -1);

        int tOpenLength = CGamePlayerMgr.GetInst().mCGardenAns.garden.Length + 1;
        if (tGarden.mIsOpen == null)
        {
            tGarden.mIsOpen = new bool[tOpenLength];
        }
        else if (tGarden.mIsOpen.Length < tOpenLength)
        {
            Array.Resize(ref tGarden.mIsOpen, tOpenLength);
        }
    }

    int[] FitInt(int[] tArray, int tLength, int tValue)
    {
        if (tArray == null)
        {
            tArray = new int[0];
        }
        int tOld = tArray.Length;
        if (tOld < tLength)
        {
            Array.Resize(ref tArray, tLength);
            for (int ti = tOld; ti < tLength; ti++)
            {
                tArray[ti] = tValue;
            }
        }
        return tArray;
    }
    #endregion

    #region Save
    /// <summary>
    /// Writes the state the game changes without saving it itself (garden, jewels, yoga, breathing,
    /// timers, costumes worn, fairies on and off, quest counters, the heal total), then the
    /// CloseDate that the next start turns into the return reward. Test mode writes nothing.
    /// </summary>
    void Save()
    {
        CGamePlayerMgr tMgr = CGamePlayerMgr.GetInst();
        if (tMgr.mIsTestMode || tMgr.mHeal == null || tMgr.mGarden == null)
        {
            return;
        }

        // The gold hearts grown on each shown tree stage come back through CMainPanel.SetObject.
        if (mpMainMold.mpMainPanel != null)
        {
            for (int ti = 0; ti < tMgr.mGarden.mGoldHeartcnt.Length && ti < mpMainMold.mpMainPanel.mpTree.Length; ti++)
            {
                if (tMgr.mGarden.mStep[ti + 1] > 0)
                {
                    tMgr.mGarden.mGoldHeartcnt[ti] = mpMainMold.mpMainPanel.mpTree[ti].mpCTree_[tMgr.mGarden.mStep[ti + 1] - 1].mCount;
                }
            }
        }

        if (tMgr.mCash >= 0)
        {
            PlayerPrefs.SetInt("Cash", tMgr.mCash);
        }
        PlayerPrefs.SetInt("AD_Cool", tMgr.mAD_Cool);
        PlayerPrefs.SetInt("SkillTapCount", tMgr.mSkillTapCount);

        PlayerPrefs.SetString("TotalHealList", JsonHelper.ToJson(tMgr.mTotalHealList));
        PlayerPrefs.SetString("Heal", JsonUtility.ToJson(tMgr.mHeal));
        PlayerPrefs.SetString("FairySaveData", JsonHelper.ToJson(tMgr.mFairySaveData));
        PlayerPrefs.SetString("SkillSaveData", JsonHelper.ToJson(tMgr.mSkillSaveData));
        PlayerPrefs.SetString("YogaSkillSaveData", JsonHelper.ToJson(tMgr.mYogaSkillSaveData));
        PlayerPrefs.SetString("YogaSaveData", JsonHelper.ToJson(tMgr.mYogaSaveData));
        PlayerPrefs.SetString("Token", JsonHelper.ToJson(tMgr.mToken));
        PlayerPrefs.SetString("OutingSaveData", JsonHelper.ToJson(tMgr.mOutingSaveData));
        PlayerPrefs.SetString("QuestSaveData", JsonHelper.ToJson(tMgr.mQuestSaveData));
        PlayerPrefs.SetString("FairyCosSaveData", JsonUtility.ToJson(tMgr.mFairyCosSaveData));
        PlayerPrefs.SetString("Character_CosSaveData", JsonUtility.ToJson(tMgr.mCharacter_CosSaveData));
        PlayerPrefs.SetString("Garden", JsonUtility.ToJson(tMgr.mGarden));
        PlayerPrefs.SetString("JewelrySaveData", JsonUtility.ToJson(tMgr.mJewelrySaveData));
        PlayerPrefs.SetString("Breath", JsonUtility.ToJson(tMgr.mBreath));

        PlayerPrefs.SetString("CloseDate", DateTime.Now.ToString(mDateFormat, CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }
    #endregion
}
