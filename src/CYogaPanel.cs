/*
 * Drives the yoga panel, which has two tabs: one of yoga bars and one of yoga skills. Each row is
 * filled from the player manager's loaded data and save data in the current language. Create fills
 * every bar row and then every skill row, and the single-row refresh methods are called again
 * after purchases and level-ups. A bar row unlocks itself once the heal and garden levels reach
 * its thresholds, and it computes and saves an opening price at that moment. Starting a yoga
 * checks and spends that price through the scene's calculator, while skills six and seven run a
 * per-call cooldown countdown and grant rewards when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CYogaPanel : CMold
{
    public CMainBottomPanel mpMainBottomPanel;
    /// <summary>
    /// Row widgets matched by index to the Yoga entries of mYogaDataAns and to mYogaSaveData; the
    /// list loops run over this array's length, so those data arrays need at least as many entries.
    /// </summary>
    public CPublicBarData[] mpYogaBarData;
    /// <summary>
    /// Row widgets matched by index to the yogaSkill entries and mYogaSkillSaveData; indices 5 and
    /// 6 are the rows with timed clickable skills handled by YogaSkill6 and YogaSkill7.
    /// </summary>
    public CPublicBarData[] mpYogaSkillData;
    public Text mpTokenTime;
    public Text mpTokenCount;
    public GameObject mpYoga;
    public GameObject mpYogaSkill;
    /// <summary>
    /// Shown when a yoga is started so further input is blocked; nothing in this class hides it
    /// again.
    /// </summary>
    public GameObject mpNoTouchPanel;
    /// <summary>
    /// Bars are filled before skills; both list methods set each title and then leave the rest of
    /// the row to the single-row refresh.
    /// </summary>
    public override void Create()
    {
        SetYogaBarDataList();
        SetYogaSkillDataList();
    }
    public void SetYogaSkillDataList()
    {
        for (int ti = 0; ti < mpYogaSkillData.Length; ti++)
        {
            mpYogaSkillData[ti].mpTitle.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[ti].title[CGamePlayerMgr.GetInst().mLanguageType];
            SetYogaSkillData(ti);
        }

    }
    /// <summary>
    /// Levels are one-based, so level L reads skillData[L-1]. An open skill shows its next cost
    /// until its level equals the number of skillData entries, and then the row is locked at Max. A
    /// locked skill shows the hold overlay instead of the button.
    /// </summary>
    public void SetYogaSkillData(int tIndex)
    {
        mpYogaSkillData[tIndex].mpDec.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mLevel-1].Dec[CGamePlayerMgr.GetInst().mLanguageType];
        mpYogaSkillData[tIndex].mpLevel.text = "Lv. "+ CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mLevel;
        if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mIsOpen)
        {
            mpYogaSkillData[tIndex].mpHold.gameObject.SetActive(false);
            mpYogaSkillData[tIndex].mpBtn.gameObject.SetActive(true);

            // For example, with three skillData entries, levels 1 and 2 still show an upgrade
            // price and level 3 falls through to the Max branch.
            if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mLevel < CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData.Length)
            {
                mpYogaSkillData[tIndex].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[8];
                mpYogaSkillData[tIndex].mpAccount.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mLevel-1].Account.ToString();
            }
            else
            {
                mpYogaSkillData[tIndex].mpBtn.interactable = false;
                mpYogaSkillData[tIndex].mpAdd.text = string.Empty;
                mpYogaSkillData[tIndex].mpCashIcon.SetActive(false);
                mpYogaSkillData[tIndex].mpAccount.text = "Max";
                // The cost label is moved to the centre because the cash icon beside it is hidden.
                mpYogaSkillData[tIndex].mpAccount.transform.localPosition = new Vector2(0, 0);
            }
        }
        else
        {
            // Locked rows at index 5 and above show the first level's Account; lower rows show
            // Data[10] with the skill's openLevel.
            if(tIndex > 4)
            {
                mpYogaSkillData[tIndex].mpHoldText.text = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[0].Account.ToString();
            }
            else
            {
                mpYogaSkillData[tIndex].mpHoldText.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[10] + " Lv. " + CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].openLevel;
            }
            mpYogaSkillData[tIndex].mpHold.gameObject.SetActive(true);
            mpYogaSkillData[tIndex].mpBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the shared popup container first, then the CatSkillLevelUp popup, and passes 3 with
    /// the row index to its Create.
    /// </summary>
    public void OnClickbtn_YogaSkillGet(int tIndex)
    {
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Create(3, tIndex);
    }
    /// <summary>
    /// Disables the row's get button before redrawing the row from save data.
    /// </summary>
    public void YogaSkillGet(int tIndex)
    {
        mpYogaSkillData[tIndex].mpGetBtn.enabled = false;
        SetYogaSkillData(tIndex);
    }
    public void SetYogaBarDataList()
    {
        for (int ti = 0; ti < mpYogaBarData.Length; ti++)
        {
            mpYogaBarData[ti].mpTitle.text = CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[ti].title[CGamePlayerMgr.GetInst().mLanguageType];
            mpYogaBarData[ti].mpDec.text = " x " + CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[ti].Value;
            mpYogaBarData[ti].mpHoldText.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[10] + " Lv. " + CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[ti].Open0 + "\n" + CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[0] + " Lv. " + CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[ti].Open1;
            SetYogaBarData(ti);
        }
    }
    /// <summary>
    /// An open bar shows progress as mCurrentTap over Tab. A locked bar is opened here once its
    /// thresholds are met, which also fixes its price in save data. The price label at the end is
    /// drawn in both cases from mPrice and mIndex.
    /// </summary>
    public void SetYogaBarData(int tIndex)
    {
        if(CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIsOpen)
        {
            mpYogaBarData[tIndex].mpHold.gameObject.SetActive(false);
            mpYogaBarData[tIndex].mpBtn.gameObject.SetActive(true);
            // The float cast keeps the division from truncating: 3 taps of 10 give fill 0.3 and
            // the label 30.00 %.
            mpYogaBarData[tIndex].mpProgressBar.fillAmount = ((float)CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mCurrentTap / CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[tIndex].Tab);
            mpYogaBarData[tIndex].mpPer.text = (mpYogaBarData[tIndex].mpProgressBar.fillAmount * 100).ToString("#0.00") + " %";
            mpYogaBarData[tIndex].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[14];
        }
        else
        {
            // Open1 is compared with the heal level and Open0 with the garden level, the same
            // pairing the hold text in SetYogaBarDataList shows.
            if(CGamePlayerMgr.GetInst().mHeal.mLevel >= CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[tIndex].Open1 && CGamePlayerMgr.GetInst().mGarden.mLevel >= CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[tIndex].Open0)
            {
                // Writing mIsOpen makes the unlock lasting in save data, so later refreshes take
                // the open branch.
                CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIsOpen = true;
                mpYogaBarData[tIndex].mpBtn.gameObject.SetActive(true);
                mpYogaBarData[tIndex].mpHold.gameObject.SetActive(false);
                mpYogaBarData[tIndex].mpProgressBar.fillAmount = ((float)CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mCurrentTap / CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[tIndex].Tab);
                mpYogaBarData[tIndex].mpPer.text = (mpYogaBarData[tIndex].mpProgressBar.fillAmount * 100).ToString("#0.00") + " %";

                long lzOpenAccount0 = 0; //열리는 가격 
                int lzOpenIndex = 0; //열릴때 인덱스

                //실제 치유 가격보다 이전이나 같으면
                if (CGamePlayerMgr.GetInst().mHeal.mIndex - 1 == CGamePlayerMgr.GetInst().mSecHeal.mIndex ) // 1,0
                {
                    // The five branches cover every difference between the heal and second heal
                    // indices, and each index step is a factor of 1000. The count at the higher
                    // index is multiplied by 1000 and the other is added unscaled, and equal
                    // indices scale the sum. A gap of more than one keeps only the higher count.
                    // For example, heal index 2 with count 5 and second index 1 with count 300
                    // give 5300 at index 2.
                    lzOpenAccount0 = CGamePlayerMgr.GetInst().mHeal.mCount * 1000 + CGamePlayerMgr.GetInst().mSecHeal.mCount;
                    lzOpenIndex = CGamePlayerMgr.GetInst().mHeal.mIndex;
                }
                else if (CGamePlayerMgr.GetInst().mHeal.mIndex == CGamePlayerMgr.GetInst().mSecHeal.mIndex - 1) // 0,1
                {
                    lzOpenAccount0 = CGamePlayerMgr.GetInst().mHeal.mCount + CGamePlayerMgr.GetInst().mSecHeal.mCount * 1000;
                    lzOpenIndex = CGamePlayerMgr.GetInst().mSecHeal.mIndex;
                }
                else if (CGamePlayerMgr.GetInst().mHeal.mIndex == CGamePlayerMgr.GetInst().mSecHeal.mIndex)
                {
                    lzOpenAccount0 = (CGamePlayerMgr.GetInst().mHeal.mCount + CGamePlayerMgr.GetInst().mSecHeal.mCount) * 1000;
                    lzOpenIndex = CGamePlayerMgr.GetInst().mHeal.mIndex;
                }
                else if (CGamePlayerMgr.GetInst().mHeal.mIndex - 1 > CGamePlayerMgr.GetInst().mSecHeal.mIndex)
                {
                    lzOpenAccount0 = CGamePlayerMgr.GetInst().mHeal.mCount * 1000 ;
                    lzOpenIndex = CGamePlayerMgr.GetInst().mHeal.mIndex;
                }
                else if (CGamePlayerMgr.GetInst().mHeal.mIndex < CGamePlayerMgr.GetInst().mSecHeal.mIndex - 1)
                {
                    lzOpenAccount0 = CGamePlayerMgr.GetInst().mSecHeal.mCount * 1000;
                    lzOpenIndex = CGamePlayerMgr.GetInst().mSecHeal.mIndex;
                }

                // Reduces the amount to a whole part below 1000 plus a three-digit remainder,
                // raising the index once per division. Continuing the example, 5300 at index 2
                // becomes mPrice 5 and 300 at index 3, and 2500 at index 0 becomes 2 and 500 at
                // index 1.
                if (lzOpenAccount0 >= 1000)
                {
                    while (lzOpenAccount0 >= 1000)
                    {
                        CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[1] = lzOpenAccount0 / 1000;
                        CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[0] = lzOpenAccount0 % 1000;
                        lzOpenAccount0 = lzOpenAccount0 / 1000;
                        lzOpenIndex++;
                    }
                }
                else
                {
                    // Below 1000 the whole amount is kept in the low part at the chosen index.
                    CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[1] = 0;
                    CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[0] = lzOpenAccount0;
                }
                CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIndex = lzOpenIndex;
                // The computed opening price and index are also copied into the mOpen fields of
                // the save data.
                CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mOpenPrice[1] = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[1];
                CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mOpenPrice[0] = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[0];
                CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mOpenIndex = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIndex;
            }
            else
            {
                // Thresholds not yet met, so the hold overlay stays up.
                mpYogaBarData[tIndex].mpHold.gameObject.SetActive(true);
                mpYogaBarData[tIndex].mpBtn.gameObject.SetActive(false);
            }
            mpYogaBarData[tIndex].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[14];
            // When the bar's index reaches the last entry of mTotalHealList, the calculator's
            // Auto_sCale is called; this check runs on every locked-bar refresh, whether or not
            // the bar just unlocked.
            if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIndex)
            {
                mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
            }
        }
        // A non-zero high part is shown with two digits cut from the zero-padded low part, so 5
        // and 300 read 5.30 and 5 and 7 read 5.00, followed by the mType of the index. Otherwise
        // only the low part is shown.
        if (CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[1] != 0)
        {
            mpYogaBarData[tIndex].mpAccount.text = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[1] + "." + CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[0].ToString("000").Substring(0, 2) + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIndex].mType;
        }
        else
        {
            mpYogaBarData[tIndex].mpAccount.text = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[0] + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIndex].mType;
        }
    }
    /// <summary>
    /// Same popup path as OnClickbtn_YogaSkillGet, but with effect 14 and 1 passed to Create.
    /// </summary>
    public void OnClickbtn_SkillLevelUp(int tIndex)
    {
        CEffectMgr.GetInst().Play(14);
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Open();
        mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[(int)PopType.CatSkillLevelUp].Create(1, tIndex);
    }
    /// <summary>
    /// Copies the bar's saved price and index into a new CUnit for the calculator. If BuyChk
    /// accepts it, input is blocked, the exit button is disabled, the price is spent through Buy
    /// with 10 and the yoga is played. Otherwise popup slot 5 is opened and told which bar was
    /// chosen.
    /// </summary>
    public void OnClickbtn_StartYoga(int tIndex)
    {
        CUnit lzPrice = new CUnit();
        lzPrice.mPrice[1] = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[1];
        lzPrice.mPrice[0] = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mPrice[0];
        lzPrice.mUpIndex = CGamePlayerMgr.GetInst().mYogaSaveData[tIndex].mIndex;
        if (mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.BuyChk(lzPrice))
        {
            CEffectMgr.GetInst().Play(5);
            mpNoTouchPanel.SetActive(true);
            mpMainBottomPanel.mpMainBottomUIMold.mpMainBottomBtn.mpExitBtn.enabled = false;

            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Buy(lzPrice, 10);
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainMold.PlayYoga(tIndex);
            lzPrice = null;
        }
        else
        {
            CEffectMgr.GetInst().Play(14);
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.Open();
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[5].Open();
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpPopupArray[5].Create();
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpPopUpMold.mpYogaStart.SetIndex(tIndex);
        }
    }
    /// <summary>
    /// Counts the sixth skill's cooldown down by one each call and shows what is left through
    /// TimeChange, so the caller's call rate sets the pace. At zero the button is re-enabled and
    /// the on trigger fires, and this repeats on each call until the skill is used. A locked skill
    /// keeps its button disabled.
    /// </summary>
    public void YogaSkill6()
    {
        if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mIsOpen)
        {
            if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mCoolTime > 0)
            {
                mpYogaSkillData[5].mpSkillBtn.enabled = false;
                mpYogaSkillData[5].mpCoolTime.SetActive(true);
                CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mCoolTime -= 1;
                mpYogaSkillData[5].mpCoolTimeText.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mCoolTime);
            }
            else if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mCoolTime <= 0)
            {
                mpYogaSkillData[5].mpCoolTime.SetActive(false);
                mpYogaSkillData[5].mpSkillBtn.enabled = true;
                mpYogaSkillData[5].mpAni.SetTrigger("on");
            }
        }
        else
        {
            mpYogaSkillData[5].mpSkillBtn.enabled = false;
        }
    }
    /// <summary>
    /// Same countdown as YogaSkill6, for the seventh skill at index 6.
    /// </summary>
    public void YogaSkill7()
    {
        if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mIsOpen)
        {
            if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mCoolTime > 0)
            {
                mpYogaSkillData[6].mpSkillBtn.enabled = false;
                mpYogaSkillData[6].mpCoolTime.SetActive(true);
                CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mCoolTime -= 1;
                mpYogaSkillData[6].mpCoolTimeText.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mCoolTime);
            }
            else if (CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mCoolTime <= 0)
            {
                mpYogaSkillData[6].mpCoolTime.SetActive(false);
                mpYogaSkillData[6].mpSkillBtn.enabled = true;
                mpYogaSkillData[6].mpAni.SetTrigger("on");
            }
        }
        else
        {
            mpYogaSkillData[6].mpSkillBtn.enabled = false;
        }
    }
    /// <summary>
    /// Adds one garden experience point, restarts the cooldown from Value0 of the current level and
    /// shows the garden new marker when GardenLeveUpChk reports a level-up.
    /// </summary>
    public void OnClickbtn_YogaSkill7()
    {
        mpYogaSkillData[6].mpSkillBtn.enabled = false ;
        mpYogaSkillData[6].mpAni.SetTrigger("open");
        CGamePlayerMgr.GetInst().mGarden.mExp += 1;
        CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mCoolTime = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[6].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mLevel - 1].Value0;
        if (mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.GardenLeveUpChk())
        {
            mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpMainTopUIMold.mpGardenNew.SetActive(true);
        }
    }
    /// <summary>
    /// Adds 2 to mCash and restarts the cooldown from Value0 of the current level; the countdown in
    /// YogaSkill6 later re-enables the button.
    /// </summary>
    public void OnClickbtn_YogaSkill6()
    {
        mpYogaSkillData[5].mpSkillBtn.enabled = false;
        mpYogaSkillData[5].mpAni.SetTrigger("open");
        CGamePlayerMgr.GetInst().mCash += 2;
        CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mCoolTime = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[5].skillData[CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mLevel - 1].Value0;

    }
    /// <summary>
    /// Switches to the yoga tab; OnClickbtn_YogaSkill does the reverse.
    /// </summary>
    public void Onclickbtn_Yoga()
    {
        CEffectMgr.GetInst().Play(5);
        mpYoga.SetActive(true);
        mpYogaSkill.SetActive(false);
    }
    public void OnClickbtn_YogaSkill()
    {
        CEffectMgr.GetInst().Play(5);
        mpYoga.SetActive(false);
        mpYogaSkill.SetActive(true);
    }
}
