/*
 * Runs a costume popup with three categories: hair (type 0), costume (type 1) and mat (type 2).
 * Each category is a panel whose base row is free and whose item k (k ≥ 1) is drawn on buyable row
 * mCash_CostumeData[k-1]. Create picks the character model and shows the equipped pieces. It then
 * redraws every row with SetCosData and marks the equipped row with EquipChk; both read ownership,
 * level, price and equip indexes from the shared CGamePlayerMgr singleton. Buying takes two steps:
 * an OnClickbtn_*BuyPopUp handler stores the type in mType and the item in mBuyIndex, then
 * onClickbtn_CosBuy spends the cash, opens the item, adds its bonus and saves to PlayerPrefs.
 * Equip handlers toggle the saved index, redraw the previously equipped row, then rerun EquipChk.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Create is the override that fills the whole panel; every other public method is a button handler
/// or helper that refreshes part of it afterwards.
/// </summary>
public class CCosTumePanel : CMold
{
    /// <summary>
    /// Gives access to mpMainScene, which is used for the heal calculation and for the main and
    /// resting character views.
    /// </summary>
    public CPopUpMold mpPopUpMold;
    public Text mpTitle;
    /// <summary>
    /// One model per character, and only the one at mIndex is active. Its mpCosArray and
    /// mpHairArray are indexed directly by the saved equip indexes, so entry 0 is the base item.
    /// </summary>
    public CCharacter_Cos[] mCharacter_CosArray;

    //Cosplay
    public CCharCosPanel mCharCosPanel;
    /// <summary>
    /// Each panel, like mCharCosPanel above, has base rows in mCostumeData and buyable rows in
    /// mCash_CostumeData. Hair and mat use base row 0, while the costume panel addresses base row
    /// mGarden.mStep[0] in SetCosData and EquipChk.
    /// </summary>
    public CCharCosPanel mCharHairPanel;
    public CCharCosPanel mCharMatPanel;

    /// <summary>
    /// Three tab objects plus three highlight objects, switched as a set by OnClickbtn_Tap; both
    /// arrays need at least three entries.
    /// </summary>
    public GameObject[] mpTap;
    public GameObject[] mpTapOn;
    /// <summary>
    /// Character chosen in Create; SetCosView and SetHairView read it to pick the model whose
    /// pieces they toggle.
    /// </summary>
    private int mIndex = 0;

    //구매창
    public GameObject mpBuyPanel;
    /// <summary>
    /// Filled by BuyPopUpSet. The confirm button is interactable only when the current cash is at
    /// least the price.
    /// </summary>
    public Text mpBuyTitle;
    public Text mpBuyCash;
    public Text mpBuyDec;
    public Button mpBuyPopupBtn;
    /// <summary>
    /// Mat views are not per character: SetMatView indexes this array directly with
    /// mCurrentMatIndex.
    /// </summary>
    public GameObject[] mTopMatArray;
    /// <summary>
    /// Category of the pending purchase (0 hair, 1 costume, 2 mat). Only the popup openers set it,
    /// and onClickbtn_CosBuy reads it.
    /// </summary>
    private int mType;
    /// <summary>
    /// Full item index of the pending purchase, where 0 is the base item. It indexes the price
    /// table and save data directly and maps to cash row mBuyIndex-1.
    /// </summary>
    private int mBuyIndex;

    /// <summary>
    /// The steps run in a fixed order. First the model is chosen, then the equipped pieces are
    /// shown, then every row is redrawn, and only then are the equip markers set.
    /// </summary>
    public override void Create(int tIndex)
    {
        // Title text comes from entry 004 of the language table for the current mLanguageType.
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[004];
        mIndex = tIndex;
        // Leaves exactly the model at tIndex active; if tIndex is outside the array, every model
        // is hidden.
        for (int i = 0; i < mCharacter_CosArray.Length; i++)
        {
            if (i == tIndex)
            {
                mCharacter_CosArray[i].gameObject.SetActive(true);
            }
            else
            {
                mCharacter_CosArray[i].gameObject.SetActive(false);
            }
        }
        // These read mIndex, so they must come after the assignment above.
        SetCosView();
        SetHairView();
        SetMatView();

        // Base rows for hair and mat are always shown. For costume, the loop below shows only base
        // row tIndex.
        mCharHairPanel.mCostumeData[0].gameObject.SetActive(true);
        mCharMatPanel.mCostumeData[0].gameObject.SetActive(true);

        // Shows base costume row tIndex. SetCosData and EquipChk address row mGarden.mStep[0], so
        // they update the visible row only when tIndex equals that step.
        for (int i = 0; i < mCharCosPanel.mCostumeData.Length; i++)
        {
            if (i == tIndex)
            {
                mCharCosPanel.mCostumeData[i].gameObject.SetActive(true);
            }
            else
            {
                mCharCosPanel.mCostumeData[i].gameObject.SetActive(false);
            }
        }

        // Runs Length+1 times so that index 0 covers the base row and each later index covers one
        // cash row. With 4 cash rows, i runs 0..4 and rows mCash_CostumeData[0..3] are drawn for i
        // = 1..4. The price table and save arrays therefore need Length+1 entries.
        for (int i = 0; i < mCharCosPanel.mCash_CostumeData.Length + 1; i++)
        {
            SetCosData(1, i);
        }

        for (int i = 0; i < mCharHairPanel.mCash_CostumeData.Length + 1; i++)
        {
            SetCosData(0, i);
        }

        for (int i = 0; i < mCharMatPanel.mCash_CostumeData.Length + 1; i++)
        {
            SetCosData(2, i);
        }

        // Must follow the SetCosData loops. SetCosData turns mpComplete on for every owned row,
        // and EquipChk then hides it again on the equipped row.
        EquipChk(0);
        EquipChk(1);
        EquipChk(2);
    }

    /// <summary>
    /// Activates the costume piece whose index equals mCurrentCosIndex and hides the rest. An index
    /// outside the array leaves nothing shown.
    /// </summary>
    public void SetCosView()
    {
        for (int i = 0; i < mCharacter_CosArray[mIndex].mpCosArray.Length; i++)
        {
            if (i == CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex)
            {
                mCharacter_CosArray[mIndex].mpCosArray[i].gameObject.SetActive(true);
            }
            else
            {
                mCharacter_CosArray[mIndex].mpCosArray[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same pattern for hair on the model at mIndex, driven by mCurrentHairIndex.
    /// </summary>
    public void SetHairView()
    {
        for (int i = 0; i < mCharacter_CosArray[mIndex].mpHairArray.Length; i++)
        {
            if (i == CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex)
            {
                mCharacter_CosArray[mIndex].mpHairArray[i].gameObject.SetActive(true);
            }
            else
            {
                mCharacter_CosArray[mIndex].mpHairArray[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same pattern for mats, but on the shared mTopMatArray rather than on a character model.
    /// </summary>
    public void SetMatView()
    {
        for (int i = 0; i < mTopMatArray.Length; i++)
        {
            if (i == CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentMatIndex)
            {
                mTopMatArray[i].gameObject.SetActive(true);
            }
            else
            {
                mTopMatArray[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the equip marker, with language entry 005 as its text, on the row of the saved index
    /// for tType. Index 0 means the base row, and index k means cash row k-1; for example, a saved
    /// hair index of 3 marks mCash_CostumeData[2]. It hides mpEquip on the other rows but never
    /// turns their mpComplete back on. Callers therefore redraw the previously equipped row with
    /// SetCosData before calling this.
    /// </summary>
    public void EquipChk(int tType)
    {
        switch (tType)
        {
            case 0:     //Hair
                // Base hair is equipped, so every cash row loses its marker.
                if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex == 0)
                {
                    mCharHairPanel.mCostumeData[0].mpEquipText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[005];
                    mCharHairPanel.mCostumeData[0].mpEquip.gameObject.SetActive(true);
                    mCharHairPanel.mCostumeData[0].mpComplete.gameObject.SetActive(false);

                    for (int i = 0; i < mCharHairPanel.mCash_CostumeData.Length; i++)
                    {
                        mCharHairPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // A cash item is equipped: the base marker goes off and only row index-1 gets
                    // the marker while its completion label is hidden.
                    mCharHairPanel.mCostumeData[0].mpEquip.gameObject.SetActive(false);
                    for (int i = 0; i < mCharHairPanel.mCash_CostumeData.Length; i++)
                    {
                        if (i == CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex - 1)
                        {
                            mCharHairPanel.mCash_CostumeData[i].mpEquipText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[005];
                            mCharHairPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(true);
                            mCharHairPanel.mCash_CostumeData[i].mpComplete.gameObject.SetActive(false);
                        }
                        else
                        {
                            mCharHairPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(false);
                        }
                    }
                }

                break;

            case 1:     //Cos
                // The costume base row is addressed through mGarden.mStep[0], matching SetCosData,
                // not through the row Create showed.
                if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex == 0)
                {
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpEquipText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[005];
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpEquip.gameObject.SetActive(true);
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpComplete.gameObject.SetActive(false);

                    for (int i = 0; i < mCharCosPanel.mCash_CostumeData.Length; i++)
                    {
                        mCharCosPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(false);
                    }
                }
                else
                {
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpEquip.gameObject.SetActive(false);
                    for (int i = 0; i < mCharCosPanel.mCash_CostumeData.Length; i++)
                    {
                        if (i == CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex - 1)
                        {
                            mCharCosPanel.mCash_CostumeData[i].mpEquipText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[005];
                            mCharCosPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(true);
                            mCharCosPanel.mCash_CostumeData[i].mpComplete.gameObject.SetActive(false);
                        }
                        else
                        {
                            mCharCosPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(false);
                        }
                    }
                }
                break;

            case 2:     //Mat
                // Same logic as hair, driven by mCurrentMatIndex.
                if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentMatIndex == 0)
                {
                    mCharMatPanel.mCostumeData[0].mpEquipText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[005];
                    mCharMatPanel.mCostumeData[0].mpEquip.gameObject.SetActive(true);
                    mCharMatPanel.mCostumeData[0].mpComplete.gameObject.SetActive(false);

                    for (int i = 0; i < mCharMatPanel.mCash_CostumeData.Length; i++)
                    {
                        mCharMatPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(false);
                    }
                }
                else
                {
                    mCharMatPanel.mCostumeData[0].mpEquip.gameObject.SetActive(false);
                    for (int i = 0; i < mCharMatPanel.mCash_CostumeData.Length; i++)
                    {
                        if (i == CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentMatIndex - 1)
                        {
                            mCharMatPanel.mCash_CostumeData[i].mpEquipText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[005];
                            mCharMatPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(true);
                            mCharMatPanel.mCash_CostumeData[i].mpComplete.gameObject.SetActive(false);
                        }
                        else
                        {
                            mCharMatPanel.mCash_CostumeData[i].mpEquip.gameObject.SetActive(false);
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Redraws one row of category tTyep for item tIndex; 0 is the base row and k ≥ 1 is cash row
    /// k-1. A cash row ends in one of four states. It is owned (equip enabled, completion label
    /// from entry 006), buyable (price on the buy button plus a bonus text), drop-only (hold text
    /// from entry 022, no buy button), or level-locked (hold text "Lv. N"). Equip markers are not
    /// touched here; EquipChk sets them.
    /// </summary>
    public void SetCosData(int tTyep, int tIndex)
    {
        switch (tTyep)
        {
            case 0:     //Hair
                // The base item is always treated as owned: the equip button is on and the buy
                // button is off.
                if (tIndex == 0)
                {
                    mCharHairPanel.mCostumeData[tIndex].mpEquipBtn.enabled = true;
                    mCharHairPanel.mCostumeData[tIndex].mpEquipBtn.gameObject.SetActive(true);
                    mCharHairPanel.mCostumeData[tIndex].mpHold.gameObject.SetActive(false);
                    mCharHairPanel.mCostumeData[tIndex].mpComplete.gameObject.SetActive(true);
                    mCharHairPanel.mCostumeData[tIndex].mpCompleteText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[006];
                    mCharHairPanel.mCostumeData[tIndex].mpBuyBtn.gameObject.SetActive(false);
                    mCharHairPanel.mCostumeData[tIndex].mpBuyBtn.enabled = false;
                }
                else
                {
                    // For hair, ownership is tested before the level. An open hair item therefore
                    // always shows as owned, and the Drop field is never read for hair.
                    if(CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mHairData[tIndex].mIsOpen == true)
                    {
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = true;
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.gameObject.SetActive(true);
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(false);
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(false);
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(true);
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpCompleteText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[006];
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                        // Hair hides the bonus on every owned row, whereas costume and mat hide it
                        // only when Drop is 0.
                        mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBonus.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Buyable when the item's level is at most mGarden.mLevel. For example, an
                        // item at level 5 is buyable at garden level 5 and locked at level 4.
                        if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].level <= CGamePlayerMgr.GetInst().mGarden.mLevel)
                        {
                            // The buy button shows the price Value. The same Value is used later
                            // by BuyPopUpSet and deducted in onClickbtn_CosBuy.
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBuyBtnText.text = CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[0].costumeData[tIndex].Value.ToString();
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = true;
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(false);
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(true);
                            // The bonus text is the heal amount the purchase would add, computed
                            // by TypeChange.
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBonus.text = TypeChange(tIndex, tTyep);
                        }
                        else
                        {
                            // Level-locked: both buttons are disabled and the hold overlay and
                            // hold button show the required level.
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpHoldText.text = "Lv. " + CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].level.ToString();
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(true);
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                            mCharHairPanel.mCash_CostumeData[tIndex - 1].mpBonus.text = TypeChange(tIndex, tTyep);
                        }
                    }
                }
                break;

            case 1:     //Cos
                // The base costume row is the one at mGarden.mStep[0], not row tIndex.
                if (tIndex == 0)
                {
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpEquipBtn.enabled = true;
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpEquipBtn.gameObject.SetActive(true);
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpHold.gameObject.SetActive(false);
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpComplete.gameObject.SetActive(true);
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpCompleteText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[006];
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpBuyBtn.gameObject.SetActive(false);
                    mCharCosPanel.mCostumeData[CGamePlayerMgr.GetInst().mGarden.mStep[0]].mpBuyBtn.enabled = false;
                }
                else
                {
                    // For costume, the level test comes first. An item above mGarden.mLevel gets
                    // the locked layout whether or not its open flag is set.
                    if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].level <= CGamePlayerMgr.GetInst().mGarden.mLevel)
                    {
                        if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCosData[tIndex].mIsOpen == true)
                        {
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = true;
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.gameObject.SetActive(true);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(false);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(false);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(true);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpCompleteText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[006];
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                            // An owned row hides its bonus only when Drop is 0; with a nonzero
                            // Drop the bonus object keeps whatever state it had.
                            if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop == 0)
                                mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBonus.gameObject.SetActive(false);
                        }
                        else if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop != 0)
                        {
                            // Reached when the item is not open and its Drop value is nonzero. The
                            // row gets no buy button, and the hold overlay shows language entry
                            // 022.
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHoldText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[022];
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(true);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                        }
                        else
                        {

                            // Not open, level reached and Drop is 0: the row shows its price and
                            // enables purchase.
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtnText.text = CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[1].costumeData[tIndex].Value.ToString();
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = true;
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(false);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(true);
                            
                            if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop == 0)
                                mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBonus.text = TypeChange(tIndex, tTyep);
                        }
                    }
                    else
                    {
                        // Level not reached. A bonus text is written only for items whose Drop is
                        // 0.
                        mCharCosPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                        mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                        mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                        mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHoldText.text = "Lv. " + CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[1].costumeData[tIndex].level.ToString();
                        mCharCosPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(true);
                        mCharCosPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                        mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                        if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop == 0)
                            mCharCosPanel.mCash_CostumeData[tIndex - 1].mpBonus.text = TypeChange(tIndex, tTyep);
                    }
                }
                break;

            case 2:     //Mat
                // Mat follows the costume layout, except that the base row is fixed at row 0.
                if (tIndex == 0)
                {
                    mCharMatPanel.mCostumeData[tIndex].mpEquipBtn.enabled = true;
                    mCharMatPanel.mCostumeData[tIndex].mpEquipBtn.gameObject.SetActive(true);
                    mCharMatPanel.mCostumeData[tIndex].mpHold.gameObject.SetActive(false);
                    mCharMatPanel.mCostumeData[tIndex].mpComplete.gameObject.SetActive(true);
                    mCharMatPanel.mCostumeData[tIndex].mpCompleteText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[006];
                    mCharMatPanel.mCostumeData[tIndex].mpBuyBtn.gameObject.SetActive(false);
                    mCharMatPanel.mCostumeData[tIndex].mpBuyBtn.enabled = false;
                }
                else
                {
                    // As with costume, the level is checked before ownership.
                    if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].level <= CGamePlayerMgr.GetInst().mGarden.mLevel)
                    {
                        if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mMatData[tIndex].mIsOpen == true)
                        {
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = true;
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.gameObject.SetActive(true);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(false);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(false);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(true);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpCompleteText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[006];
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                            if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop == 0)
                                mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBonus.gameObject.SetActive(false);
                        }
                        else if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop != 0)
                        {
                            // Mat items with a nonzero Drop value cannot be bought here; the row
                            // shows language entry 022 instead.
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHoldText.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[022];
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(true);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                        }
                        else
                        {
                            // Buyable mat row; the price is read through tTyep rather than a fixed
                            // category index.
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtnText.text = CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Value.ToString();
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = true;
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(false);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(true);
                            if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop == 0)
                                mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBonus.text = TypeChange(tIndex, tTyep);
                        }
                    }
                    else
                    {
                        // Locked mat row showing the required level.
                        mCharMatPanel.mCash_CostumeData[tIndex - 1].mpEquipBtn.enabled = false;
                        mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.enabled = false;
                        mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHold.gameObject.SetActive(true);
                        mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHoldText.text = "Lv. " + CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].level.ToString();
                        mCharMatPanel.mCash_CostumeData[tIndex - 1].mpHoldBtn.gameObject.SetActive(true);
                        mCharMatPanel.mCash_CostumeData[tIndex - 1].mpComplete.gameObject.SetActive(false);
                        mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBuyBtn.gameObject.SetActive(false);
                        if (CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tTyep].costumeData[tIndex].Drop == 0)
                            mCharMatPanel.mCash_CostumeData[tIndex - 1].mpBonus.text = TypeChange(tIndex, tTyep);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Builds the bonus label for item tIndex of category tType as mHeal.mCount × Value × 10,
    /// scaled into units. It starts from the unit index mHeal.mIndex and moves one entry up
    /// mTotalHealList for each division by 1000. For example, mCount 250 and Value 30 give 75000,
    /// which becomes 75.00 at mHeal.mIndex+1.
    /// </summary>
    public string TypeChange(int tIndex, int tType)
    {
        long TempTotalHeal = CGamePlayerMgr.GetInst().mHeal.mCount;
        int TempTotalIndex = CGamePlayerMgr.GetInst().mHeal.mIndex;
        // The product is taken in a long before the conversion to float below.
        TempTotalHeal *= CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tType].costumeData[tIndex].Value;
        TempTotalHeal *= 10;
        float TempVal = TempTotalHeal;

        // Each division by 1000 moves to the next unit in mTotalHealList; a value under 1000 keeps
        // the unit at mHeal.mIndex.
        while(TempVal >= 1000)
        {
            TempVal /= 1000;
            TempTotalIndex++;
        }

        // When the resulting unit index reaches the last entry of mTotalHealList, the main scene's
        // Auto_sCale is called before the label is read.
        if(CGamePlayerMgr.GetInst().mTotalHealList.Length-1 <= TempTotalIndex)
        {
            mpPopUpMold.mpMainScene.mpCalculation.Auto_sCale();
        }

        // Formats the value with "##0.00" (for example, 75 becomes "75.00"), puts language entry
        // 007 before it and the unit's mType after it.
        return CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[007] + "\n( "+TempVal.ToString("##0.00")+" "+CGamePlayerMgr.GetInst().mTotalHealList[TempTotalIndex].mType + " )";
    }

    /// <summary>
    /// Fills the buy panel for item tIndex of category tType and stores the item in mBuyIndex.
    /// mType is not set here, so callers assign it first.
    /// </summary>
    public void BuyPopUpSet(int tType, int tIndex)
    {
        mBuyIndex = tIndex;
        mpBuyTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[008];
        mpBuyCash.text = CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tType].costumeData[tIndex].Value.ToString();
        mpBuyDec.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[009];

        // Affordable when cash minus price is zero or more, so a price equal to the current cash
        // still enables the button.
        if (0 <= CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[tType].costumeData[tIndex].Value)
        {
            mpBuyPopupBtn.interactable = true;
        }
        else
        {
            mpBuyPopupBtn.interactable = false;
        }
    }

    /// <summary>
    /// Buys the item named by mType and mBuyIndex. Cash is tested again with the same rule as
    /// BuyPopUpSet; if it falls short, the only effect is closing the panel.
    /// </summary>
    public void onClickbtn_CosBuy()
    {
        if(0 <= CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[mType].costumeData[mBuyIndex].Value)
        {
            CEffectMgr.GetInst().Play(15);
            // Any mType other than 0 or 1 is handled as a mat purchase.
            if (mType == 0)
            {
                CGamePlayerMgr.GetInst().mCash -= CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[mType].costumeData[mBuyIndex].Value;
                CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mHairData[mBuyIndex].mIsOpen = true;
                // Adds mHeal.mCount × Value × 10 to the total at mHeal.mIndex, the same amount
                // TypeChange displayed as the bonus.
                CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[mType].costumeData[mBuyIndex].Value * 10;
                // When that total reaches 1000 or more, Calculation_High is called for the same
                // index.
                if(CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
                {
                    mpPopUpMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
                }
                // Redraws only the bought row, which switches it to the owned layout. Equip
                // markers are unchanged, so EquipChk is not rerun.
                SetCosData(0, mBuyIndex);
            }
            else if (mType == 1)
            {
                CGamePlayerMgr.GetInst().mCash -= CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[mType].costumeData[mBuyIndex].Value;
                CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCosData[mBuyIndex].mIsOpen = true;
                CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[mType].costumeData[mBuyIndex].Value * 10;
                if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
                {
                    mpPopUpMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
                }
                SetCosData(1, mBuyIndex);
            }
            else
            {
                CGamePlayerMgr.GetInst().mCash -= CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[mType].costumeData[mBuyIndex].Value;
                CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mMatData[mBuyIndex].mIsOpen = true;
                CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mCharacter_CosDataAns.costume[mType].costumeData[mBuyIndex].Value * 10;
                if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
                {
                    mpPopUpMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
                }
                SetCosData(2, mBuyIndex);
            }
            // Each purchase adds one to quest entry 6, and the quest system is then notified.
            CGamePlayerMgr.GetInst().mQuestSaveData[6].mCurrentValue++;
            mpPopUpMold.mpMainScene.mpMainMold.mpQuestSystem.Q_Cos();

            // In test mode nothing is saved. Otherwise the costume save data is stored as JSON
            // under "Character_CosSaveData", and cash under "Cash" when it is not negative.
            if (CGamePlayerMgr.GetInst().mIsTestMode == false)
            {
                if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData != null)
                {
                    PlayerPrefs.SetString("Character_CosSaveData", JsonUtility.ToJson(CGamePlayerMgr.GetInst().mCharacter_CosSaveData));
                }

                if (CGamePlayerMgr.GetInst().mCash >= 0)
                {
                    PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                }
            }

        }
        // The buy panel closes whether or not the purchase went through.
        mpBuyPanel.SetActive(false);
    }

    public void BuyPopUpClose()
    {
        CEffectMgr.GetInst().Play(14);
        mpBuyPanel.SetActive(false);
    }

    /// <summary>
    /// Each opener sets mType before BuyPopUpSet, so the later confirm call reads the matching
    /// category.
    /// </summary>
    public void OnClickbtn_CosBuyPopUp(int tIndex)
    {
        CEffectMgr.GetInst().Play(14);
        mType = 1;
        BuyPopUpSet(1, tIndex);
        mpBuyPanel.SetActive(true);
    }

    public void OnClickbtn_HairBuyPopUp(int tIndex)
    {
        CEffectMgr.GetInst().Play(14);
        mType = 0;
        BuyPopUpSet(0, tIndex);
        mpBuyPanel.SetActive(true);
    }

    public void OnClickbtn_MatBuyPopUp(int tIndex)
    {
        CEffectMgr.GetInst().Play(14);
        mType = 2;
        BuyPopUpSet(2, tIndex);
        mpBuyPanel.SetActive(true);
    }

    /// <summary>
    /// Toggles the costume: clicking the equipped item returns to the base item (index 0), and any
    /// other item becomes equipped. For example, with costume 3 equipped, clicking 3 sets the index
    /// to 0, redraws row 3 as owned and marks the base row.
    /// </summary>
    public void OnClickbtn_CosEquip(int tIndex)
    {
        int tIndex2 = 0;
        // The previous index is saved before it changes so that its row can be redrawn below.
        tIndex2 = CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex;

        CEffectMgr.GetInst().Play(16);
        if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex == tIndex)
        {
            CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex = 0;
        }
        else
        {
            CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex = tIndex;
        }

        SetCosView();
        // Redraws the previously equipped row to bring back its completion label before EquipChk
        // marks the new one. Reversing the two calls would let SetCosData clear the new marker
        // when both rows are the same.
        SetCosData(1, tIndex2);
        EquipChk(1);

        // Both the main and the resting character are refreshed for the current garden step.
        mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.SetCos(CGamePlayerMgr.GetInst().mGarden.mStep[0]);
        mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpRestCharacter.SetCos(CGamePlayerMgr.GetInst().mGarden.mStep[0]);
    }

    /// <summary>
    /// Same toggle as the costume handler, but for hair. In both branches tTempIndex holds the hair
    /// index from before the change, and that previous index is what SetHairCos receives.
    /// </summary>
    public void OnClickbtn_HairEquip(int tIndex)
    {
        int tTempIndex = 0;
        int tTempIndex2 = 0; ;
        tTempIndex2 = CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex;

        CEffectMgr.GetInst().Play(16);
        if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex == tIndex)
        {
            tTempIndex = CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex;
            CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex = 0;

            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.SetHairCos(CGamePlayerMgr.GetInst().mGarden.mStep[0], tTempIndex);
            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpRestCharacter.SetHairCos(CGamePlayerMgr.GetInst().mGarden.mStep[0], tTempIndex);
        }
        else
        {
            tTempIndex = CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex;
            CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex = tIndex;
            
            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpCharacter.SetHairCos(CGamePlayerMgr.GetInst().mGarden.mStep[0], tTempIndex);
            mpPopUpMold.mpMainScene.mpMainMold.mpMainPanel.mpRestCharacter.SetHairCos(CGamePlayerMgr.GetInst().mGarden.mStep[0], tTempIndex);
        }
        // Redraws the previous hair row with SetCosData before EquipChk, for the same reason as in
        // the costume handler.
        SetHairView();
        SetCosData(0, tTempIndex2);
        EquipChk(0);
    }

    /// <summary>
    /// Same toggle for mats. Only the mat views in this panel are refreshed; no character view is
    /// updated.
    /// </summary>
    public void OnClickbtn_MatEquip(int tIndex)
    {
        int tIndex2 = 0;

        CEffectMgr.GetInst().Play(16);
        tIndex2 = CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentMatIndex;
        if (CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentMatIndex == tIndex)
        {
            CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentMatIndex = 0;
        }
        else
        {
            CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentMatIndex = tIndex;
        }

        SetMatView();
        SetCosData(2, tIndex2);
        EquipChk(2);
    }
    /// <summary>
    /// Highlights tab tIndex and hides the other two. Values other than 0–2 change nothing apart
    /// from playing the sound.
    /// </summary>
    public void OnClickbtn_Tap(int tIndex)
    {
        CEffectMgr.GetInst().Play(5);
        switch (tIndex)
        {
            case 0:
                mpTap[0].SetActive(true);
                mpTap[1].SetActive(false);
                mpTap[2].SetActive(false);
                mpTapOn[0].SetActive(true);
                mpTapOn[1].SetActive(false);
                mpTapOn[2].SetActive(false);
                break;
            case 1:
                mpTap[1].SetActive(true);
                mpTap[0].SetActive(false);
                mpTap[2].SetActive(false);
                mpTapOn[1].SetActive(true);
                mpTapOn[0].SetActive(false);
                mpTapOn[2].SetActive(false);
                break;
            case 2:
                mpTap[1].SetActive(false);
                mpTap[0].SetActive(false);
                mpTap[2].SetActive(true);
                mpTapOn[1].SetActive(false);
                mpTapOn[0].SetActive(false);
                mpTapOn[2].SetActive(true);
                break;
        }
    }
}
