/*
 * Three behaviours work on fairy data held by the CGamePlayerMgr singleton. CFairySetting switches
 * open fairies between active and inactive and keeps counts of them. CFairyShop pages through
 * fairies and buys and equips costumes, and CFairy_cos draws one fairy's page from its saved
 * slots. Costume types 0, 1 and 2 select caps, wings and sticks in both the costume table and the
 * save arrays. Buying takes two clicks: a buy button stores the type and index and opens a confirm
 * panel, whose button spends cash, adds an owned copy, raises the heal total and saves. Equipping
 * needs a free owned copy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One preview page for a single fairy; CFairyShop.SetFairyData calls Create with the page's own
/// array index as the fairy index.
/// </summary>
public class CFairy_cos : MonoBehaviour
{
    /// <summary>
    /// Used only to reach the main panel's fairy mold, which holds the costume sprite arrays and
    /// the fairy objects.
    /// </summary>
    public CFairyShop mpFairyShop;

    public Image mpCap;
    public Image mpWing;
    public Image mpStick;

    public GameObject mpHold;
    public GameObject mpCos;

    public void Create(int tIndex)
    {
        // A locked fairy gets only the hold placeholder, and none of the sprites or fairy objects
        // are touched.
        if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsOpen)
        {
            mpCos.SetActive(true);
            mpHold.SetActive(false);

            // The cap slot stores item index plus one, so 0 hides the cap image and a saved 3
            // selects mpCos_Cap[2].
            if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCap == 0)
            {
                mpCap.enabled = false;
            }
            else
            {
                mpCap.enabled = true;
                mpCap.sprite = mpFairyShop.mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.mpCos_Cap[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mCap - 1];
            }

            // Unlike the cap, the wing and stick slots index their sprite arrays directly, so a
            // saved 0 shows entry 0 and a saved 2 shows entry 2.
            mpWing.sprite = mpFairyShop.mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.mpCos_Wing[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mWing];

            mpStick.sprite = mpFairyShop.mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.mpCos_Stick[CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mStick];

            // Calls Create on the fairy object with the same index in the main panel's fairy mold,
            // so it runs again after every equip change made through CFairyShop.SetCosData.
            mpFairyShop.mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.mFairyObjArray[tIndex].Create(tIndex);
        }
        else
        {
            mpCos.SetActive(false);
            mpHold.SetActive(true);
        }
    }
}

/// <summary>
/// Shows every fairy slot as locked or open and lets the player switch open fairies between active
/// and inactive, telling the main panel's fairy mold about each switch.
/// </summary>
public class CFairySetting : CMold
{
    public CPopUpMold mpPopUpMold;

    /// <summary>
    /// These three arrays are indexed by fairy index in step with mFairySaveData, so each needs at
    /// least as many entries as the save array.
    /// </summary>
    public Button[] mpFairyBtn;
    public GameObject[] mpFairyOn;
    public GameObject[] mpHole;

    public Text mpGetFairy;
    public Text mpActive;
    public Text mpUnActive;

    public Text mpTitle;

    /// <summary>
    /// Running totals shown by SetText; Create rebuilds them from save data, while OnClickbtn_OnOff
    /// adjusts them through ActiveCnt instead of recounting.
    /// </summary>
    private int mGetFairyCount;
    private int mActiveCount;
    private int mUnActive;

    public void OnClickbtn_OnOff(int tIndex)
    {
        CEffectMgr.GetInst().Play(5);

        // A locked fairy only gets the sound and a text refresh; its flags and counts stay as they
        // are.
        if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsOpen)
        {
            if (CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsActive)
            {
                CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsActive = false;
                mpFairyOn[tIndex].gameObject.SetActive(false);
                // Type 1 moves one fairy from the active total to the inactive total before the
                // fairy mold is told.
                ActiveCnt(1);
                mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.FairyUnActive(tIndex);
            }
            else
            {
                CGamePlayerMgr.GetInst().mFairySaveData[tIndex].mIsActive = true;
                mpFairyOn[tIndex].gameObject.SetActive(true);
                ActiveCnt(0);
                mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpFairyMold.FairyActive(tIndex);
            }
        }
        SetText();
    }

    public void SetText()
    {
        // Each label is the language entry followed directly by the number, with no separator
        // added.
        mpGetFairy.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[12] + mGetFairyCount;
        mpActive.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[13] + mActiveCount;
        mpUnActive.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[14] + mUnActive;
    }

    /// <summary>
    /// Type 0 moves one fairy from the inactive count to the active count, and type 1 does the
    /// reverse. The count being lowered stops at 0, while the other count still rises. For example,
    /// 2 active and 1 inactive become 1 and 2 after type 1. Other values change nothing.
    /// </summary>
    public void ActiveCnt(int tType)
    {
        switch(tType)
        {
            case 0:
                mActiveCount++;
                if (mUnActive > 0)
                {
                    mUnActive--;
                }
                break;
            case 1:
                if(mActiveCount > 0)
                {
                    mActiveCount--;
                }
                mUnActive++;
                break;

        }
    }

    public override void Create()
    {
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[11];
        // Counters are zeroed first because the loop only adds, so running Create again would
        // otherwise add onto the previous totals.
        mGetFairyCount = 0;
        mActiveCount = 0;
        mUnActive = 0;

        for (int a = 0; a < CGamePlayerMgr.GetInst().mFairySaveData.Length; a++)
        {
            if (CGamePlayerMgr.GetInst().mFairySaveData[a].mIsOpen)
            {
                mpHole[a].SetActive(false);
                // An open fairy gets a clickable button and loses the hole cover, and its on
                // marker follows the saved active flag.
                mpFairyBtn[a].enabled = true;
                mGetFairyCount++;

                if (CGamePlayerMgr.GetInst().mFairySaveData[a].mIsActive)
                {
                    mpFairyOn[a].SetActive(true);
                    mActiveCount++;
                }
                else
                {
                    mpFairyOn[a].SetActive(false);
                    mUnActive++;
                }
            }
            else
            {
                // A locked fairy gets a disabled button, a visible hole and no on marker, and it
                // adds to no total.
                mpFairyBtn[a].enabled = false;
                mpHole[a].SetActive(true);
                mpFairyOn[a].SetActive(false);
            }
        }
        SetText();
    }
}

/// <summary>
/// Shop panel with one preview page per fairy and three tabs of costume rows. It keeps the page
/// cursor, and it keeps the pending purchase between the buy click and the confirm click.
/// </summary>
public class CFairyShop : CMold
{
    public CPopUpMold mpPopUpMold;

    public Text mpTitle;

    /// <summary>
    /// One page per fairy, where a page's position in the array is also the fairy's save index.
    /// </summary>
    public CFairy_cos[] mCFairy_cosArray;

    /// <summary>
    /// Tab highlights and tab contents, paired by tab number 0 to 2 in TapChange.
    /// </summary>
    public GameObject[] mpBtn_On;
    public GameObject[] mpTap;

    /// <summary>
    /// Index of the fairy page on show; Create does not reset it, so each Create shows the page
    /// last left on.
    /// </summary>
    private int mCurrentIndex;

    /// <summary>
    /// Rows for caps, wings and sticks; a row's position is the item index in both the costume
    /// table and the matching save array.
    /// </summary>
    public CCostumeData[] mpCapDataArray;
    public CCostumeData[] mpWingDataArray;
    public CCostumeData[] mpStickDataArray;

    public GameObject mpBuyPanel;

    public Text mpBuyTitle;
    public Text mpBuyCash;
    public Text mpBuyDec;

    /// <summary>
    /// Type and item index of the purchase awaiting confirmation. The OnClickbtn_Buy_ methods set
    /// them, and BuyPopUpSet and OnClickbtn_CosBuy read them.
    /// </summary>
    private int mBuy_Cos_Type;
    private int mBuy_Cos_Index;
    public Button mpBuyPopupBtn;

    public override void Create()
    {
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[10];
        SetFairyData();
        SetData();
    }

    public void TapChange(int tType)
    {
        CEffectMgr.GetInst().Play(5);
        // Exactly one highlight and one content object are switched on. A value outside 0 to 2
        // matches no case and leaves the tabs as they were, though the sound still plays.
        switch (tType)
        {
            case 0:
                mpBtn_On[0].SetActive(true);
                mpBtn_On[1].SetActive(false);
                mpBtn_On[2].SetActive(false);

                mpTap[0].SetActive(true);
                mpTap[1].SetActive(false);
                mpTap[2].SetActive(false);
                break;

            case 1:
                mpBtn_On[0].SetActive(false);
                mpBtn_On[1].SetActive(true);
                mpBtn_On[2].SetActive(false);

                mpTap[0].SetActive(false);
                mpTap[1].SetActive(true);
                mpTap[2].SetActive(false);
                break;

            case 2:
                mpBtn_On[0].SetActive(false);
                mpBtn_On[1].SetActive(false);
                mpBtn_On[2].SetActive(true);

                mpTap[0].SetActive(false);
                mpTap[1].SetActive(false);
                mpTap[2].SetActive(true);
                break;
        }
    }

    public void OnClickBtn_Prev()
    {
        // On the first page the click does nothing, not even the sound. The old page is hidden
        // before the index moves, so only one page stays active.
        if (mCurrentIndex > 0)
        {
            CEffectMgr.GetInst().Play(5);
            mCFairy_cosArray[mCurrentIndex].gameObject.SetActive(false);
            mCurrentIndex--;
            SetFairyData();
        }
    }

    public void OnClickBtn_Next()
    {
        // The last page is Length - 1, so Next stops there in the same way.
        if (mCurrentIndex < mCFairy_cosArray.Length - 1)
        {
            CEffectMgr.GetInst().Play(5);
            mCFairy_cosArray[mCurrentIndex].gameObject.SetActive(false);
            mCurrentIndex++;
            SetFairyData();
        }
    }

    public void SetFairyData()
    {
        // The page is activated before Create, and Create then picks between the costume view and
        // the locked placeholder.
        mCFairy_cosArray[mCurrentIndex].gameObject.SetActive(true);
        mCFairy_cosArray[mCurrentIndex].Create(mCurrentIndex);
    }

    public void SetData()
    {
        // Each loop is bounded by its own row array, so the save arrays and costume table rows
        // must be at least that long.
        for(int a =0; a< mpCapDataArray.Length; a++)
        {
            SetCapData(a);
        }

        for (int b = 0; b < mpWingDataArray.Length; b++)
        {
            SetWingData(b);
        }

        for (int c = 0; c < mpStickDataArray.Length; c++)
        {
            SetStickData(c);
        }
    }

    /// <summary>
    /// Builds the bonus label for one item. It multiplies the heal count by the item's Value and by
    /// 10, then divides by 1000 per step while the unit index into mTotalHealList rises by one per
    /// step. For example, with mHeal.mCount 5, mHeal.mIndex 2 and Value 30, 1500 becomes 1.50 with
    /// index 3. The label is the language text, a line break and "( 1.50 " plus entry 3's mType and
    /// " )".
    /// </summary>
    public string TypeChange(int tIndex, int tType)
    {
        long tVal = CGamePlayerMgr.GetInst().mHeal.mCount;
        int tIndex_Temp = CGamePlayerMgr.GetInst().mHeal.mIndex;

        tVal = tVal * CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[tType].costumeData[tIndex].Value * 10;
        // Scaling is done in a float so that fractions survive the division; the long product
        // itself is not changed.
        float tVal_Temp = tVal;
        while (tVal_Temp >= 1000.0f)
        {
            tVal_Temp = tVal_Temp / 1000.0f;
            tIndex_Temp++;
        }

        // When the scaled index reaches the last entry of mTotalHealList, Auto_sCale on the
        // calculation object is called before that entry is read for the label.
        if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= tIndex_Temp)
        {
            mpPopUpMold.mpMainScene.mpCalculation.Auto_sCale();
        }
        return CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[7] + "\n( " + tVal_Temp.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[tIndex_Temp].mType + " )";
    }

    /// <summary>
    /// Refreshes one cap row: owned over limit, price from Value, bonus from TypeChange, and a buy
    /// button enabled only below the limit. So 2 owned of 3 shows "2 / 3" with an active button,
    /// while 3 of 3 disables it.
    /// </summary>
    public void SetCapData(int tIndex)
    {
        mpCapDataArray[tIndex].mpCountText.text = CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[tIndex].mCurrentCount + " / " + CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[0].costumeData[tIndex].Limit;
        mpCapDataArray[tIndex].mpBuyBtnText.text = CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[0].costumeData[tIndex].Value.ToString();
        mpCapDataArray[tIndex].mpBonus.text = TypeChange(tIndex, 0);
        if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[tIndex].mCurrentCount < CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[0].costumeData[tIndex].Limit)
        {
            mpCapDataArray[tIndex].mpBuyBtn.interactable = true;
        }
        else
        {
            mpCapDataArray[tIndex].mpBuyBtn.interactable = false;
        }
    }

    /// <summary>
    /// Same steps as SetCapData, using costume row 1 and the wing save array; the index is also
    /// logged.
    /// </summary>
    public void SetWingData(int tIndex)
    {
        Debug.Log(tIndex);
        mpWingDataArray[tIndex].mpCountText.text = CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[tIndex].mCurrentCount + " / " + CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[1].costumeData[tIndex].Limit;
        mpWingDataArray[tIndex].mpBuyBtnText.text = CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[1].costumeData[tIndex].Value.ToString();
        mpWingDataArray[tIndex].mpBonus.text = TypeChange(tIndex, 1);
        if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[tIndex].mCurrentCount < CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[1].costumeData[tIndex].Limit)
        {
            mpWingDataArray[tIndex].mpBuyBtn.interactable = true;
        }
        else
        {
            mpWingDataArray[tIndex].mpBuyBtn.interactable = false;
        }
    }

    /// <summary>
    /// Same steps as SetCapData, using costume row 2 and the stick save array; the index is also
    /// logged.
    /// </summary>
    public void SetStickData(int tIndex)
    {
        Debug.Log(tIndex);
        mpStickDataArray[tIndex].mpCountText.text = CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[tIndex].mCurrentCount + " / " + CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[2].costumeData[tIndex].Limit;
        mpStickDataArray[tIndex].mpBuyBtnText.text = CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[2].costumeData[tIndex].Value.ToString();
        mpStickDataArray[tIndex].mpBonus.text = TypeChange(tIndex, 2);
        if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[tIndex].mCurrentCount < CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[2].costumeData[tIndex].Limit)
        {
            mpStickDataArray[tIndex].mpBuyBtn.interactable = true;
        }
        else
        {
            mpStickDataArray[tIndex].mpBuyBtn.interactable = false;
        }
    }

    /// <summary>
    /// Toggles one item on the current fairy. Clicking the item the fairy already wears removes it
    /// and frees one use. Any other item goes on only while its in-use count is below its owned
    /// count, and the item held in that slot before is freed first. Example: a cap owned twice with
    /// 2 in use cannot go on a third fairy, and only the row refresh happens.
    /// </summary>
    public void SetCosData(int tType, int tIndex)
    {
        switch (tType)
        {
            case 0:
                // Slots store item index plus one, so item 0 is recorded as 1 and 0 means an empty
                // slot.
                if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mCap == tIndex + 1)
                {
                    CEffectMgr.GetInst().Play(16);
                    CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mCap = 0;
                    CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[tIndex].mActiveCount--;
                }
                else
                {
                    if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[tIndex].mActiveCount < CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[tIndex].mCurrentCount)
                    {
                        CEffectMgr.GetInst().Play(16);
                        // The old item's use count is lowered and its row refreshed before the
                        // slot is overwritten, since the old index is lost afterwards.
                        if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mCap != 0)
                        {
                            CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mCap - 1].mActiveCount--;
                            SetCapData(CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mCap - 1);
                        }
                        CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mCap = tIndex + 1;
                        CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[tIndex].mActiveCount++;
                    }
                }
                // The clicked row is refreshed in every branch, even when equipping was refused.
                SetCapData(tIndex);
                break;

            case 1:
                // The wing and stick cases repeat the cap logic on their own slot, save array and
                // row method.
                if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mWing == tIndex + 1)
                {
                    CEffectMgr.GetInst().Play(16);
                    CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mWing = 0;
                    CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[tIndex].mActiveCount--;
                }
                else
                {
                    if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[tIndex].mActiveCount < CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[tIndex].mCurrentCount)
                    {
                        CEffectMgr.GetInst().Play(16);

                        if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mWing != 0)
                        {
                            CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mWing - 1].mActiveCount--;
                            SetWingData(CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mWing - 1);
                        }

                        CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mWing = tIndex + 1;
                        CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[tIndex].mActiveCount++;
                    }
                }
                SetWingData(tIndex);
                break;

            case 2:
                if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mStick == tIndex + 1)
                {
                    CEffectMgr.GetInst().Play(16);
                    CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mStick = 0;
                    CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[tIndex].mActiveCount--;
                }
                else
                {
                    if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[tIndex].mActiveCount < CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[tIndex].mCurrentCount)
                    {
                        CEffectMgr.GetInst().Play(16);
                        if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mStick != 0)
                        {
                            CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mStick - 1].mActiveCount--;
                            SetStickData(CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mStick - 1);
                        }

                        CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mStick = tIndex + 1;
                        CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[tIndex].mActiveCount++;
                    }
                }
                SetStickData(tIndex);
                break;
        }
        // Rebuilds the preview page so it reflects the fairy's new slots.
        SetFairyData();
    }

    /// <summary>
    /// Reads the pending type and index, so one of the OnClickbtn_Buy_ methods must set them first.
    /// The confirm button is enabled when cash minus price is at least 0, so 100 cash against a
    /// price of 100 still allows buying.
    /// </summary>
    public void BuyPopUpSet()
    {
        mpBuyTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[8];
        mpBuyCash.text = CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value.ToString();
        mpBuyDec.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[9];
        if (CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value >= 0)
        {
            mpBuyPopupBtn.interactable = true;
        }
        else
        {
            mpBuyPopupBtn.interactable = false;
        }
    }

    public void OnClickbtn_Buy_Cap(int tIndex)
    {
        CEffectMgr.GetInst().Play(14);
        // The pending purchase is stored before BuyPopUpSet, which reads it.
        mBuy_Cos_Type = 0;
        mBuy_Cos_Index = tIndex;

        BuyPopUpSet();
        mpBuyPanel.SetActive(true);
    }

    public void OnClickbtn_Buy_Wing(int tIndex)
    {
        CEffectMgr.GetInst().Play(14);
        mBuy_Cos_Type = 1;
        mBuy_Cos_Index = tIndex;

        BuyPopUpSet();
        mpBuyPanel.SetActive(true);
    }

    public void OnClickbtn_Buy_Stick(int tIndex)
    {
        CEffectMgr.GetInst().Play(14);
        mBuy_Cos_Type = 2;
        mBuy_Cos_Index = tIndex;

        BuyPopUpSet();
        mpBuyPanel.SetActive(true);
    }

    public void OnClickbtn_Equip_Cap(int tIndex)
    {
        // Equip clicks on a locked fairy's page are ignored, with no sound.
        if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mIsOpen)
        {
            SetCosData(0, tIndex);
        }
    }

    public void OnClickbtn_Equip_Wing(int tIndex)
    {
        if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mIsOpen)
        {
            SetCosData(1, tIndex);
        }
    }

    public void OnClickbtn_Equip_Stick(int tIndex)
    {
        if (CGamePlayerMgr.GetInst().mFairySaveData[mCurrentIndex].mIsOpen)
        {
            SetCosData(2, tIndex);
        }
    }

    public void OnClickbtn_BuyClose()
    {
        CEffectMgr.GetInst().Play(14);
        // Closing keeps the pending type and index; the next buy click overwrites them.
        mpBuyPanel.SetActive(false);
    }

    /// <summary>
    /// Completes the pending purchase and checks the limit and the cash again. If either check
    /// fails, nothing changes and only the panel closes. On success, cash drops by Value and the
    /// owned count rises. The heal total entry at mHeal.mIndex then grows by mHeal.mCount times
    /// Value times 10, the same amount TypeChange shows as the bonus.
    /// </summary>
    public void OnClickbtn_CosBuy()
    {
        CEffectMgr.GetInst().Play(15);
        Debug.Log(mBuy_Cos_Type);
        switch (mBuy_Cos_Type)
        {
            case 0:
                if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[mBuy_Cos_Index].mCurrentCount < CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Limit)
                {
                    if (CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value >= 0)
                    {
                        CGamePlayerMgr.GetInst().mCash = CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value;
                        CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[mBuy_Cos_Index].mCurrentCount++;
                        Debug.Log(CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Cap[mBuy_Cos_Index].mCurrentCount);
                        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount = CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount + CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value * 10;
                        // Example: mHeal.mCount 5 and Value 30 add 1500. Once that entry reaches
                        // 1000, Calculation_High is called with the same index.
                        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
                        {
                            mpPopUpMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
                        }
                        // Outside test mode, the costume save data is written to PlayerPrefs as
                        // JSON under FairyCosSaveData. Cash is written under Cash only when it is
                        // not negative.
                        if (!CGamePlayerMgr.GetInst().mIsTestMode)
                        {
                            if (CGamePlayerMgr.GetInst().mFairyCosSaveData != null)
                                PlayerPrefs.SetString("FairyCosSaveData", JsonUtility.ToJson(CGamePlayerMgr.GetInst().mFairyCosSaveData));
                            if (CGamePlayerMgr.GetInst().mCash >= 0)
                                PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                        }
                        // Refreshes the row so it shows the new count and, at the limit, the
                        // disabled buy button.
                        SetCapData(mBuy_Cos_Index);
                    }
                }
                break;

            case 1:
                // Wing and stick purchases repeat the cap steps with their own save array and row
                // method.
                if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[mBuy_Cos_Index].mCurrentCount < CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Limit)
                {
                    if (CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value >= 0)
                    {
                        CGamePlayerMgr.GetInst().mCash = CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value;
                        CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Wing[mBuy_Cos_Index].mCurrentCount++;
                        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount = CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount + CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value * 10;
                        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
                        {
                            mpPopUpMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
                        }
                        if (!CGamePlayerMgr.GetInst().mIsTestMode)
                        {
                            if (CGamePlayerMgr.GetInst().mFairyCosSaveData != null)
                                PlayerPrefs.SetString("FairyCosSaveData", JsonUtility.ToJson(CGamePlayerMgr.GetInst().mFairyCosSaveData));
                            if (CGamePlayerMgr.GetInst().mCash >= 0)
                                PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                        }
                        SetWingData(mBuy_Cos_Index);
                    }
                }
                break;

            case 2:
                if (CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[mBuy_Cos_Index].mCurrentCount < CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Limit)
                {
                    if (CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value >= 0)
                    {
                        CGamePlayerMgr.GetInst().mCash = CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value;
                        CGamePlayerMgr.GetInst().mFairyCosSaveData.mCos_Stick[mBuy_Cos_Index].mCurrentCount++;
                        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount = CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount + CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mFairyCosTumeDataAns.costume[mBuy_Cos_Type].costumeData[mBuy_Cos_Index].Value * 10;
                        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
                        {
                            mpPopUpMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
                        }
                        if (!CGamePlayerMgr.GetInst().mIsTestMode)
                        {
                            if (CGamePlayerMgr.GetInst().mFairyCosSaveData != null)
                                PlayerPrefs.SetString("FairyCosSaveData", JsonUtility.ToJson(CGamePlayerMgr.GetInst().mFairyCosSaveData));
                            if (CGamePlayerMgr.GetInst().mCash >= 0)
                                PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                        }
                        SetStickData(mBuy_Cos_Index);
                    }
                }
                break;

        }
        // The panel closes in every case, including a failed check or an unknown type.
        mpBuyPanel.SetActive(false);
    }
}
