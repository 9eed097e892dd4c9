// The game's three scenes and its prefabs, built in code the way Unity's scene files would hold them (the art is
// missing: blank placeholders only). The tree is laid out here; SceneBuilder.Wire fills the inspector's fields
// from the tables below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Called once at start: the prefab factory and the three scenes.
    /// </summary>
    public static void Register()
    {
        Resources.PrefabFactory = Prefab;
        SceneManager.Register("TitleScene", BuildTitle);
        SceneManager.Register("TestScene", BuildTest);
        SceneManager.Register("MainScene", BuildMain);
    }

    #region Tables
    // Array lengths, keyed "Class.field" (or "ObjectName.field" where one class is held several times), read from
    // the data where the code indexes an array by a table's rows.
    public static readonly Dictionary<string, Func<int>> Lengths = new Dictionary<string, Func<int>>
    {
        ["CMainMold.mBackHeart_BackArray"] = () => 2, ["CMainMold.mBackHeart_FrontArray"] = () => 2,   // plain, skill 1
        ["CMainMold.mpBcakGroundArray"] = () => 5,                                                     // 0 plain, 1 skill 1, 2-4 skill 2
        ["CMainPanel.mpTree"] = () => 7, ["CTree.mpCTree_"] = Stages, ["CTree_.mGoldHeartArray"] = () => 3,
        ["CCharacter.mpCharacterData"] = Characters, ["CRestCharacter.mpCharacterData"] = Characters,
        ["CCharacter.ChangeParticle"] = () => 2, ["CCharacterData.mpCos"] = () => 2,                   // default, costume
        ["CCharacterData.mpCostume_Top"] = () => Costumes(1), ["CCharacterData.mpCostume_Buttom"] = () => Costumes(1),
        ["CCharacterData.mpHairCos"] = Hairs,
        ["CFairyMold.mpCos_Cap"] = () => FairyCostumes(0),                                             // cap n shows n - 1
        ["CFairyMold.mpCos_Wing"] = () => FairyCostumes(1) + 1, ["CFairyMold.mpCos_Stick"] = () => FairyCostumes(2) + 1,
        ["CMeditationPanel.mpMeditationSkill"] = Skills, ["CMeditationPanel.mpMeditationSkillBtn"] = Skills,
        ["CFairyPanel.mpFairyBarData"] = Fairies, ["COutingPanel.mpOutingData"] = Outings, ["CShopPanel.mpShopData"] = Shops,
        ["CYogaPanel.mpYogaBarData"] = Yogas, ["CYogaPanel.mpYogaSkillData"] = YogaSkills,
        ["CAlbumPanel.mpAlbumArray"] = Outings, ["CQuestPanel.mpQuestDataPanel"] = Quests,
        ["CGardenPanel.mpGardenData"] = () => GardenRows() + 1,                                         // entry 0 a header; entry n is row n - 1, Get(n - 1)
        ["CMuSicMold.mMusicList"] = Tracks,
        ["CsettingPanel.mpPanel"] = () => 3, ["CsettingPanel.mpBtnOn"] = () => 3,                       // settings, meditation, helpers
        ["CsettingPanel.mpSettingText"] = () => 4, ["CsettingPanel.mpMeditationText"] = () => 2,       // Data[0..3]; inhale, exhale
        ["CFairySetting.mpFairyBtn"] = Fairies, ["CFairySetting.mpFairyOn"] = Fairies, ["CFairySetting.mpHole"] = Fairies,
        ["CFairyShop.mCFairy_cosArray"] = Fairies, ["CFairyShop.mpBtn_On"] = () => 3, ["CFairyShop.mpTap"] = () => 3,
        ["CFairyShop.mpCapDataArray"] = () => FairyCostumes(0), ["CFairyShop.mpWingDataArray"] = () => FairyCostumes(1),
        ["CFairyShop.mpStickDataArray"] = () => FairyCostumes(2),
        ["CCosTumePanel.mCharacter_CosArray"] = Characters, ["CCosTumePanel.mpTap"] = () => 3, ["CCosTumePanel.mpTapOn"] = () => 3,
        ["CCosTumePanel.mTopMatArray"] = () => Costumes(2),
        ["CCharacter_Cos.mpHairArray"] = Hairs, ["CCharacter_Cos.mpCosArray"] = () => Costumes(1),
        // Entry 0 of each kind is the free default in mCostumeData (the costume's one per character), n >= 1 is cash slot n - 1.
        ["mCharHairPanel.mCostumeData"] = () => 1, ["mCharHairPanel.mCash_CostumeData"] = () => Hairs() - 1,
        ["mCharCosPanel.mCostumeData"] = Characters, ["mCharCosPanel.mCash_CostumeData"] = () => Costumes(1) - 1,
        ["mCharMatPanel.mCostumeData"] = () => 1, ["mCharMatPanel.mCash_CostumeData"] = () => Costumes(2) - 1,
        ["CWebToonPanel.mpCutArray"] = () => 5, ["CWebToonPanel.mpCut_TextArray"] = () => 5,
        ["CSkillLevelUpPanel.mSkillImg"] = () => 2, ["CYogaClearPanel.mYogaIcon"] = Yogas,
        ["CBoxPanel.mpBox"] = () => 3, ["CBoxPanel.mpBoxBtn"] = () => 3, ["CBoxPanel.mpitem"] = () => 3, ["CBoxPanel.mpCount"] = () => 3,
        ["CBoxPanel.mitem"] = Items,
        ["CPlayYogaPanel.mpClear"] = () => 3,
        ["CYogaCharacter.mpYogaObjArray"] = Characters, ["CYogaCharacter.mpYogaObjSideArray"] = Characters,
        ["CYogaCharacter.mHair1"] = Hairs, ["CYogaCharacter.mHair2"] = Hairs, ["CYogaCharacter.mHair3"] = Hairs, ["CYogaCharacter.mHair4"] = Hairs,
        ["CYogaCharacter.mHair5"] = Hairs, ["CYogaCharacter.mHair1_s"] = Hairs, ["CYogaCharacter.mHair2_s"] = Hairs, ["CYogaCharacter.mHair3_s"] = Hairs,
        ["CYogaCharacter.mHair4_s"] = Hairs, ["CYogaCharacter.mHair5_s"] = Hairs,                      // per growth step, front and side
        ["CYogaCharacter.mNomal"] = () => 3, ["CYogaCharacter.mlegend"] = () => 3, ["CYogaCharacter.mNomal_s"] = () => 3, ["CYogaCharacter.mlegend_s"] = () => 3,
        ["CYogaObj.mCos"] = () => 3, ["CYogaObj.mHairVec2"] = Hairs,
        ["CTutoMold.mTutoArray"] = () => 5,
        ["CEventCatMold.mEventCatRes"] = () => 4, ["CEventCatMold.mPosArray"] = () => 4, ["CEventCatMold.mEventCat"] = () => 4,
        ["CatPanel.mCatBody"] = () => 4, ["CatPanel.mCatEye1"] = () => 4, ["CatPanel.mCatEye2"] = () => 4, ["CatPanel.mTail"] = () => 4,
        ["CatPanel.mCatPos"] = () => 5,
        ["CSkill_3Fx.mpParticleSystem"] = () => 2, ["CTopUISkillInfo.mpSkillInfo"] = Skills,
    };

    // Fields the code fills itself, where a scene value would be wrong or in the way.
    public static readonly HashSet<string> Skip = new HashSet<string>
    {
        "CMainBottomBtn.mpBottomDataArray", "CMap.mMapDataArray", "CYogaCharacter.mpYogaObj", "CCharacter.mpCharAni",
        "CPFJewelry.mpFairyObj",
    };

    // Arrays of prefab references (the elements are prefabs, not scene objects) and arrays that start with empty slots.
    public static readonly HashSet<string> Prefabs = new HashSet<string>
    {
        "CEventCatMold.mEventCatRes", "CYogaCharacter.mpYogaObjArray", "CYogaCharacter.mpYogaObjSideArray",
    };
    public static readonly HashSet<string> Empty = new HashSet<string> { "CEventCatMold.mEventCat" };

    // Objects that start inactive: "Class.field" (every element of an array), "Class.field+" (all but the first).
    public static readonly HashSet<string> Off = new HashSet<string>
    {
        "CTitleScene.mpStart",
        "CPublicBarData.mpHold", "CMeditationSkill.mpHold", "CMainMold.mpBcakGroundArray+", "CTree.mpCTree_", "CTree_.mGoldHeartArray",
        "CCharacter.mpSmile", "CCharacter.ChangeParticle+", "CCharacterData.mpHairCos", "CCharacterData.mpCos+",
        "CSkill_3Fx.mpSkill3_Fx", "CSpeechbubble.mpBubble",
        "CMainTopUIMold.mpNew", "CMainTopUIMold.mpGardenNew", "CMainTopUIMold.mpChange_",
        "mpMeditationBar.mpGetBtn", "CYogaPanel.mpNoTouchPanel", "CYogaPanel.mpYogaSkill",
        "CsettingPanel.mpBreathPanel", "CsettingPanel.mpPanel+", "CsettingPanel.mpBtnOn+",
        "CFairyShop.mpBuyPanel", "CFairyShop.mCFairy_cosArray+", "CFairyShop.mpBtn_On+", "CFairyShop.mpTap+",
        "CCosTumePanel.mpBuyPanel", "CCosTumePanel.mpTap+", "CCosTumePanel.mpTapOn+",
        "CWebToonPanel.mpFairBuffPopup", "CTutoMold.mTutoArray", "CPrologMold.mpContent", "CPrologMold.mpChar1",
    };

    // Covers: drawn over the buttons before them (a Cover), they take the finger while shown. They start hidden: the
    // locked rows' covers, and the panel over the yoga list during a play.
    public static readonly HashSet<string> Covers = new HashSet<string> { "CPublicBarData.mpHold", "CMeditationSkill.mpHold", "CYogaPanel.mpNoTouchPanel" };

    // Labels and parts that sit inside another field's object (a button's text, a lock's text, a tab's list), so
    // they hide with it; "Class.field" -> the field holding the parent (element by element when both are arrays, or
    // "field[i]" for one element).
    public static readonly Dictionary<string, string> Under = new Dictionary<string, string>
    {
        ["CPublicBarData.mpGetText"] = "mpGetBtn", ["CPublicBarData.mpHoldText"] = "mpHold", ["CPublicBarData.mpCoolTimeText"] = "mpCoolTime",
        ["CPublicBarData.mpBtnImg"] = "mpBtn", ["CPublicBarData.mpAdd"] = "mpBtnImg", ["CPublicBarData.mpAccount"] = "mpBtnImg",
        ["CPublicBarData.mpCashIcon"] = "mpBtnImg", ["CMeditationSkill.mpHoldText"] = "mpHold",
        ["CGardenData.mpGetBtnText"] = "mpGetBtn", ["CGardenData.mpBtnHoldText"] = "mpBtnHold", ["CGardenData.mpHoldText"] = "mpHold",
        ["CCostumeData.mpBuyBtnText"] = "mpBuyBtn", ["CCostumeData.mpEquipText"] = "mpEquip", ["CCostumeData.mpHoldText"] = "mpHold",
        ["CCostumeData.mpCompleteText"] = "mpComplete", ["CQuestDataPanel.mpGetText"] = "mpGetBtn",
        ["CSpeechbubble.mpText"] = "mpBubble", ["CMainBottomBtn.mpExit"] = "mpExitBtn",
        ["CMainTopUIMold.mpGardenLevel"] = "mpGardeninfo", ["CMainTopUIMold.mpExpBar"] = "mpGardeninfo",
        ["CMainTopUIMold.mpGardenInfoBtn"] = "mpGardeninfo", ["CMainTopUIMold.mpGardenNew"] = "mpGardeninfo",
        ["CMainTopUIMold.mpNew"] = "mpQuest", ["CMainTopUIMold.mpChange_"] = "mpChange",
        ["CCharacter.mpBackHeartImg"] = "mpBackHeart", ["CCharacter.mpBackHeartBar"] = "mpBackHeart", ["CCharacter.mpSmile"] = "mpBackHeart",
        ["CSkill_3Fx.mpText"] = "mpSkill3_Fx", ["CSkill_3Fx.mpParticleSystem"] = "mpSkill3_Fx",
        ["CYogaPanel.mpYogaBarData"] = "mpYoga", ["CYogaPanel.mpTokenTime"] = "mpYoga", ["CYogaPanel.mpTokenCount"] = "mpYoga", ["CYogaPanel.mpNoTouchPanel"] = "mpYoga",
        ["CYogaPanel.mpYogaSkillData"] = "mpYogaSkill", ["mpYogaSkillData5.mpGetBtn"] = "mpHold", ["mpYogaSkillData6.mpGetBtn"] = "mpHold",
        ["CsettingPanel.BreathTitle"] = "mpBreathPanel", ["CsettingPanel.mpInputField"] = "mpBreathPanel",
        ["CsettingPanel.mpBreath_input_Ex"] = "mpBreathPanel", ["CsettingPanel.mpBreatOkhBtn"] = "mpBreathPanel",
        ["CsettingPanel.mpBreathNextBtn"] = "mpBreathPanel", ["CsettingPanel.mpBreathAni"] = "mpBreathPanel",
        // The settings tabs (OnClickbtn_TapMenu): sounds, bubbles, tutorial, store and test on tab 0; breathing on tab 1.
        ["CsettingPanel.mpBgmText"] = "mpPanel[0]", ["CsettingPanel.mpEffectText"] = "mpPanel[0]", ["CsettingPanel.mpSpeechbubbleText"] = "mpPanel[0]",
        ["CsettingPanel.mpTutoText"] = "mpPanel[0]", ["CsettingPanel.mpRestorePurchase"] = "mpPanel[0]", ["CsettingPanel.mpTestBtn"] = "mpPanel[0]",
        ["CsettingPanel.Breath1"] = "mpPanel[1]", ["CsettingPanel.Breath2"] = "mpPanel[1]", ["CsettingPanel.mpMeditationText"] = "mpPanel[1]",
        ["CsettingPanel.mpMaxBreath"] = "mpPanel[1]", ["CsettingPanel.mpBreathPanel"] = "mpPanel[1]",
        ["CWebToonPanel.mpTitle"] = "mpTitleObj", ["CWebToonPanel.mpCompleteText"] = "mpComplete", ["CWebToonPanel.mpViewContent"] = "mpCut",
        ["CWebToonPanel.mpCutArray"] = "mpViewContent", ["CWebToonPanel.mpCut_TextArray"] = "mpViewContent",
        ["CWebToonPanel.mpPopUptitle"] = "mpFairBuffPopup", ["CWebToonPanel.mpPopUpContent"] = "mpFairBuffPopup", ["CWebToonPanel.mpPopUpOk"] = "mpFairBuffPopup",
        ["CFairyShop.mpBuyTitle"] = "mpBuyPanel", ["CFairyShop.mpBuyCash"] = "mpBuyPanel", ["CFairyShop.mpBuyDec"] = "mpBuyPanel", ["CFairyShop.mpBuyPopupBtn"] = "mpBuyPanel",
        ["CFairyShop.mpCapDataArray"] = "mpTap[0]", ["CFairyShop.mpWingDataArray"] = "mpTap[1]", ["CFairyShop.mpStickDataArray"] = "mpTap[2]",
        ["CCosTumePanel.mCharHairPanel"] = "mpTap[0]", ["CCosTumePanel.mCharCosPanel"] = "mpTap[1]", ["CCosTumePanel.mCharMatPanel"] = "mpTap[2]",
        ["CCosTumePanel.mpBuyTitle"] = "mpBuyPanel", ["CCosTumePanel.mpBuyCash"] = "mpBuyPanel", ["CCosTumePanel.mpBuyDec"] = "mpBuyPanel", ["CCosTumePanel.mpBuyPopupBtn"] = "mpBuyPanel",
        ["CFairy_cos.mpCap"] = "mpCos", ["CFairy_cos.mpWing"] = "mpCos", ["CFairy_cos.mpStick"] = "mpCos",
        ["CPrologMold.mpNamePanel"] = "mpContent", ["CPrologMold.mpNameText"] = "mpNamePanel", ["CPrologMold.mpText2"] = "mpContent",
        ["CBoxPanel.mpitem"] = "mpBox", ["CBoxPanel.mpCount"] = "mpBox", ["CBoxPanel.mpBoxBtn"] = "mpBox",
    };

    // Game components that each field naming them gets a child of its own for (parts held many times); every
    // other game component is held once by the scene and shared by all fields that name it.
    public static readonly HashSet<Type> PerOwner = new HashSet<Type>
    {
        typeof(CPublicBarData), typeof(CMeditationSkill), typeof(CSpeechbubble), typeof(CCharacterData), typeof(CCostumeData),
        typeof(CCharCosPanel), typeof(CCharacter_Cos), typeof(CBackGround), typeof(CGoldHeart), typeof(CMusicList),
        typeof(CAlbum), typeof(CGardenData), typeof(CFairyObj), typeof(CFairy_cos), typeof(CQuestDataPanel), typeof(CMapData),
        typeof(CTree), typeof(CTree_), typeof(CMainBottomData), typeof(CAudioBundle), typeof(CYogaObj), typeof(CEventCat),
    };

    // The buttons the game's handlers are hooked to, as the scene file holds them: "Class.Method" (or "Class.Method ARG"
    // for one argument) -> a path of fields from the handler's object. "a.b" the Button at that field (added to its
    // object when it is no Button); "a.b/", or "", a plain Button of its own under that object. "[i]" one Button per
    // element, called with its index ("[i+1]": element i + 1 calls with i); "[*]" every element, called alike; a class
    // name in place of a field, its components under the object. "PointerDown "/"PointerUp " first: the finger going
    // down on the button or lifting (an EventTrigger), not its click.
    public static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
    {
        ["CTitleMold.OnClickbtn_Start"] = "mpTitleScene.mpStart", ["CTestScene.OnClickbtn_Test"] = "", ["CTestScene.OnClickbtn_Start"] = "",
        ["CMainTopUIMold.OnClickbtn_Setting"] = "mpSetting", ["CMainTopUIMold.OnClickbtn_Music"] = "mpMusic",
        ["CMainTopUIMold.OnClickbtn_YogaChange"] = "mpChange", ["CMainTopUIMold.OnClickbtn_Garden"] = "mpGardenInfoBtn",
        ["CMainTopUIMold.OnClickbtn_Quest"] = "mpQuest",
        ["CMainBottomBtn.ButtomBtnSound"] = "CMainBottomData[*]", ["CMainBottomBtn.OnClickbtn_Buttom"] = "CMainBottomData[i]", ["CMainBottomBtn.OnClickbtn_Exit"] = "mpExitBtn",
        // The cheats sit on TestMold, shown by the settings' test button in test mode.
        ["CMainBottomBtn.OnClickbtn_Test"] = "mpMainBottomUIMold.mpMainScene.mpTestMold/", ["CMainBottomBtn.OnClickbtn_Test_1"] = "mpMainBottomUIMold.mpMainScene.mpTestMold/",
        ["CMainBottomBtn.OnClickbtn_Test_2"] = "mpMainBottomUIMold.mpMainScene.mpTestMold/", ["CMainBottomBtn.OnClickbtn_Test_3"] = "mpMainBottomUIMold.mpMainScene.mpTestMold/",
        ["CMainBottomBtn.OnClickbtn_Test_4"] = "mpMainBottomUIMold.mpMainScene.mpTestMold/",
        ["CPFCat.OnClickbtn_Cat"] = "", ["CPFJewelry.OnClibtkn_Jewelry"] = "", ["CEventCat.OnClickbtn_Event"] = "mBtn",
        ["CMeditationPanel.OnClickbtn_LevelUp"] = "mpMeditationBar.mpBtn", ["CMeditationPanel.OnClicibtn_LevelUpOn"] = "PointerDown mpMeditationBar.mpBtn",
        ["CMeditationPanel.OnClicibtn_LevelUpOff"] = "PointerUp mpMeditationBar.mpBtn", ["CMeditationPanel.OnClickbtn_EventBox"] = "mpMeditationBar.mpGetBtn",
        ["CMeditationPanel.OnClickbtn_CosOpen"] = "mpCosBtn", ["CMeditationPanel.OnClickbtn_SkillLevelUp"] = "mpMeditationSkill[i].mpBtn",
        ["CMeditationPanel.OnClickbtn_Skill_1"] = "mpMeditationSkillBtn[0].mpBtn", ["CMeditationPanel.OnClickbtn_Skill_2"] = "mpMeditationSkillBtn[1].mpBtn",
        ["CMeditationPanel.OnClickbtn_Skill_3"] = "mpMeditationSkillBtn[2].mpBtn", ["CMeditationPanel.OnClickbtn_Skill_4"] = "mpMeditationSkillBtn[3].mpBtn",
        // An ad ends a skill's run and cooldown (on what SetAD hides: the timer of 0 and 1, the cooldown cover of 2); skill 4
        // is unlocked by an ad or gems (on its locked cover).
        ["CMeditationPanel.OnClickbtn_AD 0"] = "mpMeditationSkillBtn[0].mpTime", ["CMeditationPanel.OnClickbtn_AD 1"] = "mpMeditationSkillBtn[1].mpTime",
        ["CMeditationPanel.OnClickbtn_AD 2"] = "mpMeditationSkillBtn[2].mpCoolImg", ["CMeditationPanel.OnClickbtn_AD 3"] = "mpMeditationSkillBtn[3].mpHold/",
        ["CMeditationPanel.OnClickbtn_BuySkill_4"] = "mpMeditationSkillBtn[3].mpHold/",
        ["CFairyPanel.OnClickbtn_GetFairy"] = "mpFairyBarData[i].mpGetBtn", ["CFairyPanel.OnClickbtn_LevelUp"] = "mpFairyBarData[i].mpBtn",
        ["CFairyPanel.OnClicibtn_LevelUpOn"] = "PointerDown mpFairyBarData[i].mpBtn", ["CFairyPanel.OnClicibtn_LevelUpOff"] = "PointerUp mpFairyBarData[*].mpBtn",
        ["CFairyPanel.OnClickbtn_FairySetting"] = "", ["CFairyPanel.OnClickbtn_FairyShop"] = "",
        ["CFairySetting.OnClickbtn_OnOff"] = "mpFairyBtn[i]",
        ["CFairyShop.TapChange 0"] = "", ["CFairyShop.TapChange 1"] = "", ["CFairyShop.TapChange 2"] = "",
        ["CFairyShop.OnClickBtn_Prev"] = "", ["CFairyShop.OnClickBtn_Next"] = "",
        ["CFairyShop.OnClickbtn_Buy_Cap"] = "mpCapDataArray[i].mpBuyBtn", ["CFairyShop.OnClickbtn_Buy_Wing"] = "mpWingDataArray[i].mpBuyBtn",
        ["CFairyShop.OnClickbtn_Buy_Stick"] = "mpStickDataArray[i].mpBuyBtn", ["CFairyShop.OnClickbtn_Equip_Cap"] = "mpCapDataArray[i].mpEquipBtn",
        ["CFairyShop.OnClickbtn_Equip_Wing"] = "mpWingDataArray[i].mpEquipBtn", ["CFairyShop.OnClickbtn_Equip_Stick"] = "mpStickDataArray[i].mpEquipBtn",
        ["CFairyShop.OnClickbtn_CosBuy"] = "mpBuyPopupBtn", ["CFairyShop.OnClickbtn_BuyClose"] = "mpBuyPanel/",
        ["CYogaPanel.Onclickbtn_Yoga"] = "", ["CYogaPanel.OnClickbtn_YogaSkill"] = "",
        ["CYogaPanel.OnClickbtn_StartYoga"] = "mpYogaBarData[i].mpBtn", ["CYogaPanel.OnClickbtn_SkillLevelUp"] = "mpYogaSkillData[i].mpBtn",
        // Yoga skills 5 and 6 are learned with gems (their get button on the locked cover); 0-4 are opened by the garden.
        ["CYogaPanel.OnClickbtn_YogaSkillGet 5"] = "mpYogaSkillData[5].mpGetBtn", ["CYogaPanel.OnClickbtn_YogaSkillGet 6"] = "mpYogaSkillData[6].mpGetBtn",
        ["CYogaPanel.OnClickbtn_YogaSkill6"] = "mpYogaSkillData[5].mpSkillBtn", ["CYogaPanel.OnClickbtn_YogaSkill7"] = "mpYogaSkillData[6].mpSkillBtn",
        ["CYogaStart.OnClickbtn_Ad"] = "", ["CYogaStart.OnClickbtn_ToKen"] = "",
        ["CPlayYogaPanel.OnClickbtn_ClearOK"] = "mpYogaClearPanel.mpOkBtnText",
        ["CBoxPanel.OnClickbtn_Box"] = "mpBoxBtn[i]", ["CBoxPanel.OnClickbtn_Exit"] = "mpExitBtn",
        ["COutingPanel.OnClickbtn_Get"] = "mpOutingData[i].mpBtn", ["COutingPanel.OnClickbtn_Album"] = "",
        ["CAlbumPanel.OnClickbtn_WebToonView"] = "mpAlbumArray[i].mpAlbumBtn",
        ["CWebToonPanel.OnClickbtn_Complete"] = "mpComplete", ["CWebToonPanel.OnClickbtn_PopUpOK"] = "mpPopUpOk",
        ["CShopPanel.OnClickbtn_AD"] = "mpAdData.mpBtn", ["CShopPanel.OnClickbtn_Buy"] = "mpShopData[i].mpBtn",
        ["CPopUpMold.Close"] = "", ["CMuSicMold.Close"] = "", ["CMuSicMold.OnClickbtn_MuSicStart"] = "mMusicList[i]",
        ["CsettingPanel.OnClickbtn_TapMenu 0"] = "", ["CsettingPanel.OnClickbtn_TapMenu 1"] = "", ["CsettingPanel.OnClickbtn_TapMenu 2"] = "",
        ["CsettingPanel.Onclickbtn_Korean"] = "mpPanel[0]/", ["CsettingPanel.Onclickbtn_English"] = "mpPanel[0]/",
        ["CsettingPanel.OnClickbtn_Bgm"] = "mpBgmText", ["CsettingPanel.OnClickbtn_Effect"] = "mpEffectText",
        ["CsettingPanel.OnClickbtn_Speechbubble"] = "mpSpeechbubbleText", ["CsettingPanel.OnClickbtn_Tuto"] = "mpTutoText",
        ["CsettingPanel.RestorePurchase"] = "mpRestorePurchase", ["CsettingPanel.OnClickbtn_TestOn"] = "mpTestBtn",
        ["CsettingPanel.OnClickbtn_TimeChange 0"] = "Breath1", ["CsettingPanel.OnClickbtn_TimeChange 1"] = "Breath2",
        ["CsettingPanel.Onclickbtn_input"] = "mpInputField", ["CsettingPanel.Onclickbtn_input2"] = "mpBreathPanel/",
        ["CsettingPanel.OnClickbtn_InputNext"] = "mpBreathNextBtn", ["CsettingPanel.OnClickbtn_InputOK"] = "mpBreatOkhBtn",
        ["CsettingPanel.OnClickbtn_BreathPanelClose"] = "mpBreathPanel/",
        ["CGardenPanel.OnClickbtn_Get"] = "mpGardenData[i+1].mpGetBtn", ["CQuestPanel.OnClickbtn_GetReward"] = "mpQuestDataPanel[i].mpGetBtn",
        ["CCosTumePanel.OnClickbtn_Tap 0"] = "", ["CCosTumePanel.OnClickbtn_Tap 1"] = "", ["CCosTumePanel.OnClickbtn_Tap 2"] = "",
        ["CCosTumePanel.OnClickbtn_HairBuyPopUp"] = "mCharHairPanel.mCash_CostumeData[i-1].mpBuyBtn",
        ["CCosTumePanel.OnClickbtn_CosBuyPopUp"] = "mCharCosPanel.mCash_CostumeData[i-1].mpBuyBtn",
        ["CCosTumePanel.OnClickbtn_MatBuyPopUp"] = "mCharMatPanel.mCash_CostumeData[i-1].mpBuyBtn",
        // Entry 0 of each kind is the free default (the costume's one per character), n >= 1 is cash slot n - 1.
        ["CCosTumePanel.OnClickbtn_HairEquip 0"] = "mCharHairPanel.mCostumeData[*].mpEquipBtn", ["CCosTumePanel.OnClickbtn_HairEquip"] = "mCharHairPanel.mCash_CostumeData[i-1].mpEquipBtn",
        ["CCosTumePanel.OnClickbtn_CosEquip 0"] = "mCharCosPanel.mCostumeData[*].mpEquipBtn", ["CCosTumePanel.OnClickbtn_CosEquip"] = "mCharCosPanel.mCash_CostumeData[i-1].mpEquipBtn",
        ["CCosTumePanel.OnClickbtn_MatEquip 0"] = "mCharMatPanel.mCostumeData[*].mpEquipBtn", ["CCosTumePanel.OnClickbtn_MatEquip"] = "mCharMatPanel.mCash_CostumeData[i-1].mpEquipBtn",
        ["CCosTumePanel.onClickbtn_CosBuy"] = "mpBuyPopupBtn", ["CCosTumePanel.BuyPopUpClose"] = "mpBuyPanel/",
        ["CSkillLevelUpPanel.OnClickbtn_LevelUp"] = "mpNextBtn",
        ["CConnect_RewardPanel.OnClickbtn_Get"] = "", ["CExitPanel.OnClickbtn_Exit"] = "", ["CGetFairyPanel.OnClickbtn_Close"] = "",
        ["CTutoMold.OnClickbtn_Next"] = "", ["CTutoMold.OnClickbtn_Prev"] = "mpPrevBtn", ["CPrologMold.OnClickbtn_Next"] = "",
    };

    // Animation events: the clip a trigger starts calls the method on the scripts of the animator's object after
    // the delay. "Play" is the clip an object plays by itself when it starts (SceneBuilder.ClipOnStart).
    public static readonly (string mClass, string mTrigger, float mDelay, string mMethod)[] Events =
    {
        ("CSkill_3Fx", "skill", 1.0f, "Skill_3"),
        ("CFairy_Hand", "Move", 0.5f, "JewelryEvent"),
        ("CMainBottomUIMold", "Open", 0.3f, "EndAni"), ("CMainBottomUIMold", "Close", 0.3f, "EndAni"),
        ("CMainPanel", "Open", 0.3f, "TouchReSize"), ("CMainPanel", "Close", 0.3f, "TouchReSize"),
        ("CBackGround", "Close", 0.5f, "Close"),
        ("CPF_Heart_Particle", ClipOnStart.Trigger, 1.0f, "Destroy"), ("CPFHealText", ClipOnStart.Trigger, 1.0f, "Destroy"),
        ("CPFText", ClipOnStart.Trigger, 1.0f, "Destroy"),
    };

    // CPopUpMold.mpPopupArray by slot (6 is PopType.Cosmo_Info, 11 PopType.CatSkillLevelUp); CPopUpMold.Close closes
    // them all, so every popup the mold holds has a slot.
    static readonly Type[] PopupSlots =
    {
        typeof(CsettingPanel), typeof(CGardenPanel), typeof(CFairySetting), typeof(CFairyShop), typeof(CQuestPanel),
        typeof(CYogaStart), typeof(CCosTumePanel), typeof(CAlbumPanel), typeof(CWebToonPanel), typeof(CConnect_RewardPanel),
        typeof(CGetFairyPanel), typeof(CSkillLevelUpPanel), typeof(CExitPanel),
    };

    // The prefabs Resources.Load asks for, by name: their components (otherwise just the asked type).
    static readonly Dictionary<string, Type[]> PrefabParts = new Dictionary<string, Type[]>
    {
        ["PFText"] = new[] { typeof(Text), typeof(CPFText) },
        ["StarBurst2D"] = new[] { typeof(ParticleSystem) }, ["StarBurst2D_c"] = new[] { typeof(ParticleSystem) },
    };
    #endregion

    #region Data
    static T Data<T>(string tName) where T : class
    {
        TextAsset tText = Resources.Load<TextAsset>("Data/" + tName);
        return tText == null ? null : JsonUtility.FromJson<T>(tText.ToString());
    }

    // A count from the data, or the shipped game's when the data can't be read.
    static int CountOr(Func<int> tCount, int tDefault)
    {
        try { return tCount(); }
        catch (Exception) { return tDefault; }
    }

    static int Fairies() => CountOr(() => Data<CFairyDataAns>("Fairy").Fairy.Length, 10);
    static int Yogas() => CountOr(() => Data<CYogaDataAns>("Yoga").Yoga.Length, 24);
    static int YogaSkills() => CountOr(() => Data<CYogaSkillDataAns>("YogaSkill").yogaSkill.Length, 7);
    static int Skills() => CountOr(() => Data<MeditationSkillAns>("MeditationSkill").skill.Length, 4);
    static int Outings() => CountOr(() => Data<COutingDataAns>("Outing").outing.Length, 10);
    static int Quests() => CountOr(() => Data<CQuestDataAns>("Quest").quest.Length, 12);
    static int Shops() => CountOr(() => Data<CShopDataAns>("Shop").shop.Length, 4);
    static int GardenRows() => CountOr(() => Data<CCGardenAns>("Garden").garden.Length, 25);
    static int Tracks() => CountOr(() => Data<languageAns>("music_language").language[0].Data.Length, 6);
    static int Costumes(int tKind) => CountOr(() => Data<CCharacter_CosDataAns>("Character_Costume").costume[tKind].costumeData.Length, new[] { 5, 12, 5 }[tKind]);
    static int Hairs() => Costumes(0);
    static int FairyCostumes(int tKind) => CountOr(() => Data<CFairyCosTumeDataAns>("FairyCostume").costume[tKind].costumeData.Length, 4);
    // Garden type 0 is the character's growth (step s shows character s - 1), types 1-7 the trees' stages.
    static int Characters() => CountOr(() => Data<CCGardenAns>("Garden").garden.Where(g => g.Type == 0).Max(g => g.Step), 5);
    static int Stages() => CountOr(() => Data<CCGardenAns>("Garden").garden.Where(g => g.Type != 0).Max(g => g.Step), 3);
    // CBoxPanel.mitem holds the normal rewards (0 to normalPer - 1) and each special item at its index.
    static int Items() => CountOr(() => { CItemDataAns tItem = Data<CItemDataAns>("Item"); return Math.Max(tItem.normalPer, tItem.item.Max(i => i.index) + 1); }, 4);

    // The music list's slots play tracks 0-3 and 6 on: 4 is the prologue's track and 5 the webtoon's (CMuSicMold).
    static int MusicIndex(int tSlot) => tSlot < 4 ? tSlot : tSlot + 2;

    // One source per sound number the code plays: the highest of the named sound tables (and the plain numbers).
    static int SoundCount(int tHighest, params string[] tTables)
    {
        foreach (string tName in tTables)
        {
            Type tType = SceneBuilder.Game.GetType(tName);
            if (tType == null) continue;
            IEnumerable<object> tValues = tType.IsEnum ? Enum.GetValues(tType).Cast<object>()
                : tType.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral).Select(f => f.GetValue(null));
            foreach (object tValue in tValues) tHighest = Math.Max(tHighest, Convert.ToInt32(tValue));
        }
        return tHighest + 1;
    }
    #endregion

    #region Scenes
    static GameObject sMainRoot;

    // Where the wiring adds a game component the tree lacks (none should be missing; SceneBuilder.Notes says so).
    public static Transform Place(Type tType)
    {
        return sMainRoot != null ? sMainRoot.transform : null;
    }

    static void Finish(params GameObject[] tRoots)
    {
        foreach (GameObject tRoot in tRoots) SceneBuilder.AddEvents(tRoot);
        SceneBuilder.Wire(tRoots, true);
    }

    static void BuildTitle()
    {
        sMainRoot = null;
        GameObject tRoot = SceneBuilder.Node("TitleScene", null, true, typeof(CTitleScene));
        SceneBuilder.Add<CTitleMold>(tRoot.transform);
        tRoot.GetComponent<CTitleScene>().mIsTest = Host.IsTest;
        Finish(tRoot);
    }

    static void BuildTest()
    {
        sMainRoot = null;
        Finish(SceneBuilder.Node("TestScene", null, true, typeof(CTestScene)));
    }

    static void BuildMain()
    {
        // CMainScene first: its Start (data, saves, Create calls) runs before every other script's.
        GameObject tRoot = sMainRoot = SceneBuilder.Node("MainScene", null, true, typeof(CMainScene));
        CMainScene tScene = tRoot.GetComponent<CMainScene>();
        foreach (Type tType in new[] { typeof(CCalculation), typeof(CQuestSystem), typeof(CTouchEvent), typeof(CUnityAds), typeof(CUnityIAP) })
        {
            SceneBuilder.Node(SceneBuilder.Label(tType), tRoot.transform, true, tType);
        }

        // The two sound bundles are roots, as CBgmMgr / CEffectMgr keep them over scene loads.
        tScene.mpEffectBundle = Bundle("EffectBundle", SoundCount(33, "SfxItem", "CEffectMgrEnum+eSfxList", "ESOUND_NAME", "EffectSoundList", "CEffectMgr+Index"));
        tScene.mpBgmBundle = Bundle("BgmBundle", SoundCount(Math.Max(4, MusicIndex(Tracks() - 1)), "EBGMINDEX"));

        Transform tCanvas = SceneBuilder.Node("Canvas", null, true).transform;

        // The main screen: backgrounds, the character and its tap zones, the fairies, the cats, the trees; yoga over it.
        CMainMold tMainMold = SceneBuilder.Add<CMainMold>(tCanvas);
        SceneBuilder.Add<LightRays2DCanvas>(tMainMold.transform, "LightRays");
        CMainPanel tMainPanel = SceneBuilder.Add<CMainPanel>(tMainMold.transform);
        CTouchPanel tTouchPanel = SceneBuilder.Add<CTouchPanel>(tMainPanel.transform);
        Zone("touch_0", tTouchPanel.transform, new Vector3(-3, 0, 0));
        Zone("touch_1", tTouchPanel.transform, new Vector3(3, 0, 0));
        CCharacter tCharacter = SceneBuilder.Add<CCharacter>(tMainPanel.transform);
        SceneBuilder.Add<CSkill_3Fx>(tCharacter.transform);
        SceneBuilder.Add<CRestCharacter>(tMainPanel.transform, null, false);
        BuildFairies(SceneBuilder.Add<CFairyMold>(tMainPanel.transform));
        SceneBuilder.Add<CEventCatMold>(tMainPanel.transform);
        SceneBuilder.Add<CatPanel>(tMainPanel.transform);

        CPlayYogaPanel tYoga = SceneBuilder.Add<CPlayYogaPanel>(tMainMold.transform, null, false);
        SceneBuilder.Add<CYogaCharacter>(tYoga.transform);
        Zone("touch_yoga", tYoga.transform, new Vector3(0, -10, 0));
        SceneBuilder.Add<CYogaClearPanel>(tYoga.transform, null, false);
        SceneBuilder.Add<CBoxPanel>(tYoga.transform, null, false);

        CMainTopUIMold tTop = SceneBuilder.Add<CMainTopUIMold>(tCanvas);
        SceneBuilder.Add<CTotalHeal>(tTop.transform);
        SceneBuilder.Add<CTopUISkillInfo>(tTop.transform);

        // The bottom bar: five tabs (their order is their index) over the five panels, all active until
        // CMainBottomPanel.Create has found them.
        CMainBottomUIMold tBottom = SceneBuilder.Add<CMainBottomUIMold>(tCanvas);
        CMainBottomBtn tBtn = SceneBuilder.Add<CMainBottomBtn>(tBottom.transform);
        for (int i = 0; i < 5; i++)
        {
            SceneBuilder.Add<CMainBottomData>(tBtn.transform, "Tab" + i);
        }
        CMainBottomPanel tPanel = SceneBuilder.Add<CMainBottomPanel>(tBottom.transform);
        foreach (Type tType in new[] { typeof(CMeditationPanel), typeof(CGameInfoPanel), typeof(CFairyPanel), typeof(CYogaPanel), typeof(COutingPanel), typeof(CShopPanel) })
        {
            SceneBuilder.Node(SceneBuilder.Label(tType), tPanel.transform, true, tType);
        }

        // The popups, closed. The popup mold, each popup (over those before it), the tutorial and the prologue cover
        // what is under them while shown.
        CPopUpMold tPopUp = SceneBuilder.Add<CPopUpMold>(tCanvas, null, false);
        tPopUp.mpPopupArray = PopupSlots.Select(t => (CMold)SceneBuilder.Node(SceneBuilder.Label(t), tPopUp.transform, false, t, typeof(Cover)).GetComponent(t)).ToArray();
        tPopUp.gameObject.AddComponent<Cover>();
        SceneBuilder.Add<CMuSicMold>(tCanvas, null, false);
        SceneBuilder.Node("TutoMold", tCanvas, false, typeof(CTutoMold), typeof(Cover));
        SceneBuilder.Node("PrologMold", tCanvas, false, typeof(CPrologMold), typeof(Cover));
        tScene.mpTestMold = SceneBuilder.Node("TestMold", tCanvas, false);

        Finish(tRoot, tCanvas.gameObject);

        // Inspector numbers.
        CMuSicMold tMusic = tCanvas.GetComponentInChildren<CMuSicMold>(true);
        for (int i = 0; i < tMusic.mMusicList.Length; i++)
        {
            tMusic.mMusicList[i].mMuSic_Index = MusicIndex(i);
        }
        CatPanel tCat = tMainPanel.GetComponentInChildren<CatPanel>(true);
        for (int i = 0; i < tCat.mCatPos.Length; i++)
        {
            tCat.mCatPos[i].localPosition = new Vector3(-200 + 100 * i, -150 + 50 * (i % 2), 0);
        }
        CEventCatMold tCats = tMainPanel.GetComponentInChildren<CEventCatMold>(true);
        for (int i = 0; i < tCats.mPosArray.Length; i++)
        {
            tCats.mPosArray[i].localPosition = new Vector3(-300 + 200 * i, -250, 0);
        }
    }

    static CAudioBundle Bundle(string tName, int tCount)
    {
        CAudioBundle tBundle = SceneBuilder.Node(tName, null, true, typeof(CAudioBundle)).GetComponent<CAudioBundle>();
        tBundle.mArray = Enumerable.Range(0, tCount).Select(i => SceneBuilder.Add<AudioSource>(tBundle.transform, tName + i)).ToArray();
        return tBundle;
    }

    // A tap zone: a tagged BoxCollider2D, apart from the others so a touch at its position hits only it.
    static void Zone(string tTag, Transform tParent, Vector3 tPos)
    {
        BoxCollider2D tZone = SceneBuilder.Add<BoxCollider2D>(tParent, tTag);
        tZone.gameObject.tag = tTag;
        tZone.size = new Vector2(4, 4);
        tZone.transform.localPosition = tPos;
    }

    // Ten fairies (hidden until CFairyObj.Create shows the open ones), each with its hand, whose "Move" clip drops
    // that fairy's jewel; the map points they fly between lie inside x -280..280, where hands drop jewels.
    static void BuildFairies(CFairyMold tMold)
    {
        CMap tMap = SceneBuilder.Add<CMap>(tMold.transform);
        for (int i = 0; i < 12; i++)
        {
            SceneBuilder.Add<CMapData>(tMap.transform, "Point" + i).transform.localPosition = new Vector3(-250 + 500f * i / 11, 150 + 100 * (i % 3), 0);
        }
        tMold.mFairyObjArray = new CFairyObj[Fairies()];
        for (int i = 0; i < tMold.mFairyObjArray.Length; i++)
        {
            CFairyObj tFairy = tMold.mFairyObjArray[i] = SceneBuilder.Add<CFairyObj>(tMold.transform, "Fairy" + i, false);
            CFairy_Hand tHand = SceneBuilder.Add<CFairy_Hand>(tFairy.transform, "Hand");
            tHand.mpFairyObj = tFairy;
            tHand.mIndex = i;
            tFairy.mpHandAnimator = tHand.gameObject.AddComponent<Animator>();
        }
    }
    #endregion

    #region Prefabs
    static readonly Dictionary<string, UnityEngine.Object> sPrefabs = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Resources.Load of a component or GameObject: the prefab at tPath built once (again after Engine.Reset), its
    /// links to the scene left to the code that instantiates it.
    /// </summary>
    static UnityEngine.Object Prefab(string tPath, Type tType)
    {
        string tKey = tType.FullName + ":" + tPath;
        if (sPrefabs.TryGetValue(tKey, out UnityEngine.Object tCached) && tCached != null) return tCached;

        string tName = tPath.Substring(tPath.LastIndexOf('/') + 1);
        Type[] tParts = PrefabParts.TryGetValue(tName, out Type[] tFound) ? tFound
            : tName.StartsWith("jewel") || tName.EndsWith("_Particle") || tName.EndsWith("_Particle_2") ? new[] { typeof(CPF_Heart_Particle), typeof(ParticleSystem) }
            : typeof(Component).IsAssignableFrom(tType) ? new[] { tType } : new Type[0];
        GameObject tGo = SceneBuilder.Node(tName, null, true, tParts);
        SceneBuilder.AddEvents(tGo);
        SceneBuilder.Wire(new[] { tGo }, false);
        Engine.MakePrefab(tGo);

        UnityEngine.Object tPrefab = tType == typeof(GameObject) ? tGo : tGo.GetComponent(tType);
        sPrefabs[tKey] = tPrefab;
        return tPrefab;
    }
    #endregion
}
