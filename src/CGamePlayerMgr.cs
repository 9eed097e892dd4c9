using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Process-wide singleton reached only through GetInst; the private constructor blocks other
/// instances. Call Create before play so the core records exist.
/// </summary>
public class CGamePlayerMgr {
	static CGamePlayerMgr mpInstance = null;
	public CHeal[] mTotalHealList; // 전체 힐 리스트
	public CUnit mHeal; // 메인 힐
	public CGarden mGarden;
	public int mCurrentIndex; // 현재 Index
	public int mLanguageType;
	public int[] mToken;
	public CUnit mSecHeal; // secondHeal
	public int mSkillTapCount = 1; // 스킬 연타 개수
	public CBreath mBreath; // 호흡치유력 
	public int mAD_Cool;
	public int mYogaMode; // 선택한 Yoga 모드
	public bool mIsTestMode = false;

	public int     mCash;                    // 현금. 보석

	/////////////////////////////////////////////////
	//                    언어
	public languageAns mSetting_language; // Setting 언어 데이터
	public languageAns mMainBottomUI_language; // 메인 하단 UI 언어 데이터
	public languageAns mSpeech_language; // 대화 ( Speech ) 언어 데이터
	public languageAns mPopup_Language; // Popup 언어 데이터

	/////////////////////////////////////////////////


	// meditation Data
	public MeditationSkillAns mMeditationSkillAns;

	public Dictionary <string, float> mMeditationBuff;

	//////////////////////////////////////////////////////

	// fairy Data
	
	public CFairyDataAns mFairyDataAns;

	//////////////////////////////////////////////////////

	// yoga Data
	
	public CYogaDataAns mYogaDataAns;
	public CYogaSaveData[] mYogaSaveData;

	/////////////////////////////////////////////////////

	// skill Data
	public CCGardenAns mCGardenAns;
	
	public CYogaSkillDataAns mYogaSkillDataAns;
	public CShopDataAns mShopDataAns;
	public COutingDataAns mOutingDataAns;
	public CCharacter_CosDataAns mCharacter_CosDataAns;
	public CItemDataAns mItemDataAns;

	////////////////////////////////////////////////////

	// Outing Data
	public COutingSaveData[] mOutingSaveData;

	// skill Data
	public CSkillSaveData[] mSkillSaveData;
	public CSkillSaveData[] mYogaSkillSaveData;

	// Fairy Data
	public CUnit[] mFairySaveData;

	// fairyCos Data
	public CFairyCosSaveData mFairyCosSaveData;
	public CFairyCosTumeDataAns mFairyCosTumeDataAns;

	public CQuestDataAns mQuestDataAns; // 퀘스트 데이터
	public CQuestSaveData[] mQuestSaveData; // 퀘스트 Save

	public CCharacter_CosSaveData mCharacter_CosSaveData;

	public CJewelrySaveData mJewelrySaveData; // 주얼리 데이터

	/// <summary>
	/// Assigning null here has no effect on the shared instance, because GetInst stores the new
	/// object only after this constructor returns.
	/// </summary>
	private CGamePlayerMgr() { mpInstance = null; }
	public static
		CGamePlayerMgr GetInst()

	{
		// Lazy creation with no locking, so the first call should come from Unity's main thread to
		// avoid two instances.
		if (mpInstance == null) {
			mpInstance = new CGamePlayerMgr();
		}

		return mpInstance;
	}

	/// <summary>
	/// Idempotent: each record is built only while null, so repeated calls keep loaded data. Fields
	/// not listed here stay null until something else fills them.
	/// </summary>
	public void Create() {
		if (mHeal == null) {
			mHeal = new CUnit();
		}

		if (mBreath == null) {
			mBreath = new CBreath();
		}

		if (mMeditationBuff == null) {
			mMeditationBuff = new Dictionary <string, float>();
		}
		if (mFairySaveData == null) {
			// Fixed at 10 slots, all null until filled.
			mFairySaveData = new CUnit[10];
		}
		if (mSecHeal == null) {
			mSecHeal = new CUnit();
		}
	}
}
