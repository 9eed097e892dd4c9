/*
 * Does the game's arithmetic on player state shared through CGamePlayerMgr: buying skill levels
 * with cash, and buying unit upgrades with a large number stored as base-1000 tiers in
 * mTotalHealList. Purchases subtract from the tiers and borrow down from higher tiers when a lower
 * one is short. Calculation_High carries overflow upward, and Auto_sCale extends the tier list
 * with new letter labels. Successful purchases write the changed data to PlayerPrefs unless
 * mIsTestMode is set. SetMainScene must run before Buy or Calculation_High, which reach formulas,
 * panels and a UI flag through mpMainScene.
 */
using System;
using UnityEngine;

public class CCalculation : CMold
{
    /// <summary>
    /// Scene link that Buy uses for mFormula1, mFormula2 and the meditation panel, and that
    /// Calculation_High uses for the top UI's mIsReSize flag. It stays null until SetMainScene
    /// runs.
    /// </summary>
    public CMainScene mpMainScene = null;

    public CCalculation()
    {
    }

    public void SetMainScene(CMainScene tpMainScene)
    {
        mpMainScene = tpMainScene;
    }

    /// <summary>
    /// Formats a count of seconds as "MM : SS" and drops whole hours. For 3725, 3725 % 3600 = 125,
    /// which is 2 minutes and 5 seconds, giving "02 : 05".
    /// </summary>
    public string TimeChange(int tTime)
    {
        int tMinute = (tTime % 3600) / 60;
        int tSecond = (tTime % 3600) % 60;

        string tMinuteX = tMinute.ToString("00");
        string tSecondX = tSecond.ToString("00");
        string tTime1 = tMinuteX + " : " + tSecondX;

        return tTime1.ToString();
    }

    #region Skill
    /// <summary>
    /// Buys one more level of a skill for cash. tType 0 reads mMeditationSkillAns and saves under
    /// "SkillSaveData", tType 1 reads mYogaSkillDataAns and saves under "YogaSkillSaveData", and
    /// any other type does nothing. tpSkillSaveData is the caller's save entry for skill tIndex.
    /// Its mLevel is 1-based, so it must be at least 1 for the mLevel - 1 row lookup and the later
    /// mLevel - 2 lookup.
    /// </summary>
    public void SkillBuy(int tType, CSkillSaveData tpSkillSaveData, int tIndex)
    {
        switch (tType)
        {
            case 0:
                

                // Buying needs a next row in the table (Length > mLevel) and enough cash for the
                // row at mLevel - 1. With 3 rows, a skill at level 3 can't be bought further, and
                // at level 2 it pays row 1's Account.
                if (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData.Length > tpSkillSaveData.mLevel && CGamePlayerMgr.GetInst().mCash >= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[tpSkillSaveData.mLevel - 1].Account)
                {
                    CGamePlayerMgr.GetInst().mCash -= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[tIndex].skillData[tpSkillSaveData.mLevel - 1].Account;
                    tpSkillSaveData.mLevel++;

                    switch (tIndex)
                    {
                        case (int)Enum_Skill.Tap:
                            // While the skill's active time is running, it restarts at the new
                            // level's Time. Otherwise only the cooldown moves to the new level.
                            if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime > 0)
                            {
                                CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[tpSkillSaveData.mLevel - 1].Time;
                            }
                            else
                            {
                                // Carries cooldown progress across the level change: new mCoolTime
                                // = new CoolTime - (previous level's CoolTime - mCoolTime). With a
                                // previous CoolTime of 60, mCoolTime 20 and a new CoolTime of 50,
                                // it becomes 50 - 40 = 10.
                                CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[tpSkillSaveData.mLevel - 1].CoolTime - (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.Tap].skillData[tpSkillSaveData.mLevel - 2].CoolTime - CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.Tap].mCoolTime);
                            }
                            break;
                        case (int)Enum_Skill.LightningClicker:
                            if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime > 0)
                            {
                                CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[tpSkillSaveData.mLevel - 1].Time;
                            }
                            else
                            {
                                CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[tpSkillSaveData.mLevel - 1].CoolTime - (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.LightningClicker].skillData[tpSkillSaveData.mLevel - 2].CoolTime - CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.LightningClicker].mCoolTime);
                            }
                            break;
                        case (int)Enum_Skill.AutoClicker:
                            // AutoClicker has no active-time branch; its cooldown is rescaled only
                            // while it is above 0.
                            if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime > 0)
                            {
                                CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.AutoClicker].skillData[tpSkillSaveData.mLevel - 1].CoolTime - (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.AutoClicker].skillData[tpSkillSaveData.mLevel - 2].CoolTime - CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.AutoClicker].mCoolTime);
                            }
                            break;
                        case (int)Enum_Skill.UnityAds:
                            if (CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime > 0)
                            {
                                CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[tpSkillSaveData.mLevel - 1].Time;
                            }
                            else
                            {
                                CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mCoolTime = CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[tpSkillSaveData.mLevel - 1].CoolTime - (CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[tpSkillSaveData.mLevel - 2].CoolTime - CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mCoolTime);
                            }
                            break;
                    }

                    // Saving comes after the level and timers change. In test mode, all of this
                    // stays in memory only.
                    if (!CGamePlayerMgr.GetInst().mIsTestMode)
                    {
                        if (CGamePlayerMgr.GetInst().mSkillSaveData != null)
                        {
                            PlayerPrefs.SetString("SkillSaveData", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mSkillSaveData));
                        }

                        // Cash is written only when it is not negative.
                        if (CGamePlayerMgr.GetInst().mCash >= 0)
                        {
                            PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                        }
                    }
                }
                break;
            case 1:
                // Same gate as tType 0, applied to the yoga table: a next row must exist, and cash
                // must cover the row at mLevel - 1.
                if (CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData.Length > tpSkillSaveData.mLevel && CGamePlayerMgr.GetInst().mCash >= CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[tpSkillSaveData.mLevel - 1].Account)
                {
                    CGamePlayerMgr.GetInst().mCash -= CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[tpSkillSaveData.mLevel - 1].Account;
                    tpSkillSaveData.mLevel++;
                    switch (tIndex)
                    {
                        // Only yoga skills 5 and 6 rescale a cooldown. They use Value0 as the
                        // cooldown length with the same carry-over formula as the meditation
                        // skills; other yoga skills just gain the level.
                        case 5:
                            CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mCoolTime = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[5].skillData[tpSkillSaveData.mLevel - 1].Value0 - (CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[5].skillData[tpSkillSaveData.mLevel - 2].Value0 - CGamePlayerMgr.GetInst().mYogaSkillSaveData[5].mCoolTime);
                            break;
                        case 6:
                            CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mCoolTime = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[6].skillData[tpSkillSaveData.mLevel - 1].Value0 - (CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[6].skillData[tpSkillSaveData.mLevel - 2].Value0 - CGamePlayerMgr.GetInst().mYogaSkillSaveData[6].mCoolTime);
                            break;
                    }

                    if (!CGamePlayerMgr.GetInst().mIsTestMode)
                    {
                        if (CGamePlayerMgr.GetInst().mYogaSkillSaveData != null)
                        {
                            PlayerPrefs.SetString("YogaSkillSaveData", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mYogaSkillSaveData));
                        }

                        if (CGamePlayerMgr.GetInst().mCash >= 0)
                        {
                            PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                        }
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Unlocks yoga skill tIndex. When cash covers row 0's Account, it sets mIsOpen, starts
    /// mCoolTime at row 0's Value0, pays the cost, and saves unless in test mode.
    /// </summary>
    public void Skill_Get(int tIndex)
    {
        // Written as a difference so that cash exactly equal to the cost (a difference of 0) is
        // enough.
        if (CGamePlayerMgr.GetInst().mCash - CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[0].Account >= 0)
        {
            CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mIsOpen = true;
            CGamePlayerMgr.GetInst().mYogaSkillSaveData[tIndex].mCoolTime = CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[0].Value0;
            CGamePlayerMgr.GetInst().mCash -= CGamePlayerMgr.GetInst().mYogaSkillDataAns.yogaSkill[tIndex].skillData[0].Account;

            if (!CGamePlayerMgr.GetInst().mIsTestMode)
            {
                if (CGamePlayerMgr.GetInst().mYogaSkillSaveData != null)
                {
                    PlayerPrefs.SetString("YogaSkillSaveData", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mYogaSkillSaveData));
                }

                if (CGamePlayerMgr.GetInst().mCash >= 0)
                {
                    PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                }
            }
        }
    }

    /// <summary>
    /// Activates the UnityAds meditation skill for row 0's Account when it is not already active
    /// and cash covers the cost. An active skill or short cash leaves everything unchanged.
    /// </summary>
    public void Skill_Charge()
    {
        if (!CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mIsActive && CGamePlayerMgr.GetInst().mCash >= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[0].Account)
        {
            CGamePlayerMgr.GetInst().mCash -= CGamePlayerMgr.GetInst().mMeditationSkillAns.skill[(int)Enum_Skill.UnityAds].skillData[0].Account;
            CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mIsActive = true;

            if (!CGamePlayerMgr.GetInst().mIsTestMode)
            {
                if (CGamePlayerMgr.GetInst().mSkillSaveData != null)
                {
                    PlayerPrefs.SetString("SkillSaveData", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mSkillSaveData));
                }

                if (CGamePlayerMgr.GetInst().mCash >= 0)
                {
                    PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                }
            }
        }
    }
    #endregion


    #region Calculation
    /// <summary>
    /// Carries overflow upward, starting at tier tIndex: while the current tier holds 1000 or more,
    /// its thousands move to the next tier and the remainder stays. Example: tier 2 = 2500 and tier
    /// 3 = 999 become tier 3 = 1001 and tier 2 = 500. Then tier 4 gains 1 and tier 3 keeps 1, and
    /// the loop stops at the first tier under 1000.
    /// </summary>
    public void Calculation_High(int tIndex)
    {
        for (int i = 1; CGamePlayerMgr.GetInst().mTotalHealList[tIndex + (i - 1)].mCount / 1000 >= 1; i++)
        {
            // When the carry needs a tier past the end, the list first grows by six tiers, and
            // mIsReSize tells the top UI the list changed.
            if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 < tIndex + i)
            {
                mpMainScene.mpMainTopUIMold.mIsReSize = true;

                Auto_sCale();
            }

            CGamePlayerMgr.GetInst().mTotalHealList[tIndex + i].mCount += CGamePlayerMgr.GetInst().mTotalHealList[tIndex + (i - 1)].mCount / 1000;
            CGamePlayerMgr.GetInst().mTotalHealList[tIndex + (i - 1)].mCount = CGamePlayerMgr.GetInst().mTotalHealList[tIndex + (i - 1)].mCount % 1000;

            // mCurrentIndex tracks the highest tier reached so far. HighChk and the borrowing
            // loops in Buy scan only up to it.
            if (CGamePlayerMgr.GetInst().mCurrentIndex < tIndex + i)
            {
                CGamePlayerMgr.GetInst().mCurrentIndex = tIndex + i;
            }
        }

        // Cleared after the loop whether or not a resize happened.
        mpMainScene.mpMainTopUIMold.mIsReSize = false;
    }

    /// <summary>
    /// Tells whether a tier above tIndex, up to mCurrentIndex, still holds a unit to borrow.
    /// mCurrentIndex can still point at a tier that a purchase has just emptied.
    /// </summary>
    bool HighChk(int tIndex)
    {
        for (int i = tIndex + 1; i <= CGamePlayerMgr.GetInst().mCurrentIndex; i++)
        {
            if (CGamePlayerMgr.GetInst().mTotalHealList[i].mCount > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Answers whether Buy would find a way to pay, testing the same cases in the same order
    /// without changing any tier. A price spans two tiers: mPrice[1] at tier mUpIndex and mPrice[0]
    /// at the tier below. When mUpIndex is not above 0, only mPrice[0] at tier mUpIndex is used,
    /// and a price of 0 there reports not buyable.
    /// </summary>
    public bool BuyChk(CUnit tUnit)
    {
        bool tIsBuy = false;

        if (tUnit.mUpIndex > 0)
        {
            // First case: the price is payable directly. Second case: mPrice[1] + 1 in the upper
            // tier is enough, because one spare unit breaks into 1000 of the lower tier, which
            // covers any mPrice[0] under 1000. Third case: any unit in a higher tier, up to
            // mCurrentIndex, can be borrowed down.
            if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount >= tUnit.mPrice[1] && CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex - 1].mCount >= tUnit.mPrice[0])
            {
                tIsBuy = true;
            }
            else if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount >= (tUnit.mPrice[1] + 1))
            {
                tIsBuy = true;
            }
            else if (HighChk(tUnit.mUpIndex))
            {
                tIsBuy = true;
            }
        }
        else if (tUnit.mPrice[0] > 0)
        {
            // Single-tier price: pay from tier mUpIndex, or break one unit of the next tier, or
            // borrow from further up.
            if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount >= tUnit.mPrice[0])
            {
                tIsBuy = true;
            }
            else if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex + 1].mCount >= 1)
            {
                tIsBuy = true;
            }
            else if (HighChk(tUnit.mUpIndex))
            {
                tIsBuy = true;
            }
        }

        return tIsBuy;
    }

    /// <summary>
    /// Pays tUnit's price from mTotalHealList using the first case that fits: direct payment, one
    /// spare upper unit, or borrowing down from higher tiers. On success it levels the unit up and
    /// computes the next price; tType selects the level formula and what gets saved. If no case
    /// fits, nothing changes.
    /// </summary>
    public void Buy(CUnit tUnit, int tType)
    {
        bool tIsBuySuccess = false;

        if (tUnit.mUpIndex > 0)
        {
            if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount >= tUnit.mPrice[1] && CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex - 1].mCount >= tUnit.mPrice[0])
            {
                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount -= tUnit.mPrice[1];
                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex - 1].mCount -= tUnit.mPrice[0];

                tIsBuySuccess = true;
            }
            else if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount >= (tUnit.mPrice[1] + 1))
            {
                // Breaks one upper unit into 1000 lower units while paying. Price [300, 5] with
                // upper 6 and lower 100 leaves upper 6 - 6 = 0 and lower 100 + 700 = 800.
                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount -= (tUnit.mPrice[1] + 1);
                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex - 1].mCount += (1000 - tUnit.mPrice[0]);

                tIsBuySuccess = true;
            }
            else if (HighChk(tUnit.mUpIndex))
            {
                // Some tier above mUpIndex holds a unit. That unit is brought down one tier at a
                // time until the tiers holding the price have enough.
                int tbreakPos = 0;

                // The lower tier already covers mPrice[0] but the upper tier is short, so
                // borrowing stops at tier mUpIndex (tbreakPos).
                if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex - 1].mCount >= tUnit.mPrice[0] && CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount < tUnit.mPrice[1])
                {
                    tbreakPos = tUnit.mUpIndex;
                    // Finds the lowest non-empty tier above tbreakPos, moves one unit down as
                    // 1000, and repeats from the tier just filled until tier tbreakPos receives
                    // 1000. Example with mUpIndex 2, price [50, 3] and tiers 1..4 = 60, 1, 0, 2:
                    // tier 4 gives 1000 to tier 3, and tier 3 gives 1000 to tier 2, leaving 60,
                    // 1001, 999, 1. Paying then leaves 10, 998, 999, 1.
                    for (int i = tbreakPos + 1; i <= CGamePlayerMgr.GetInst().mCurrentIndex; i++)
                    {
                        if (CGamePlayerMgr.GetInst().mTotalHealList[i].mCount > 0)
                        {
                            CGamePlayerMgr.GetInst().mTotalHealList[i].mCount--;
                            CGamePlayerMgr.GetInst().mTotalHealList[i - 1].mCount += 1000;

                            if ((i - 1) == tbreakPos)
                            {
                                break;
                            }
                            else
                            {
                                // i -= 2 followed by the loop's i++ makes the next pass look at
                                // tier i - 1, the tier that just received 1000.
                                i -= 2;
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // Pays only after the loop has moved 1000 into tier mUpIndex. That covers
                    // mPrice[1], which the price split keeps under 1000.
                    CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount -= tUnit.mPrice[1];
                    CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex - 1].mCount -= tUnit.mPrice[0];
                    tIsBuySuccess = true;

                }
                else
                {
                    // Reached only when the lower tier is short of mPrice[0], so borrowing goes
                    // one tier further down, into tier mUpIndex - 1.
                    tbreakPos = tUnit.mUpIndex - 1;
                    for (int i = tbreakPos + 1; i <= CGamePlayerMgr.GetInst().mCurrentIndex; i++)
                    {
                        if (CGamePlayerMgr.GetInst().mTotalHealList[i].mCount > 0)
                        {
                            CGamePlayerMgr.GetInst().mTotalHealList[i].mCount--;
                            CGamePlayerMgr.GetInst().mTotalHealList[i - 1].mCount += 1000;

                            if ((i - 1) == tbreakPos)
                            {
                                // After a unit reaches tier mUpIndex - 1, the loop stops only if
                                // tier mUpIndex still holds mPrice[1]. Otherwise it runs on from i
                                // = mUpIndex + 1 and borrows again from above. Example: mUpIndex
                                // 1, price [200, 2] and tiers 0..2 = 100, 0, 1 become 1100, 999,
                                // 0, and paying then leaves 900, 997, 0.
                                if (CGamePlayerMgr.GetInst().mTotalHealList[i].mCount >= tUnit.mPrice[1])
                                {
                                    break;
                                }
                            }
                            else
                            {
                                i -= 2;
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }

                    CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount -= tUnit.mPrice[1];
                    CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex - 1].mCount -= tUnit.mPrice[0];
                    tIsBuySuccess = true;
                }
            }
        }
        else if (tUnit.mPrice[0] > 0)
        {
            // Single-tier case: pay mPrice[0] from tier mUpIndex directly.
            if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount >= tUnit.mPrice[0])
            {
                Debug.Log("4");
                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount -= tUnit.mPrice[0];
                tIsBuySuccess = true;
            }
            else if (CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex + 1].mCount >= 1)
            {
                Debug.Log("5");
                // Breaks one unit of the tier above into 1000 while paying. Price 300 with tier 0
                // = 100 and tier 1 = 1 leaves tier 1 = 0 and tier 0 = 100 + 700 = 800.
                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex + 1].mCount--;
                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount += (1000 - tUnit.mPrice[0]);

                tIsBuySuccess = true;
            }
            else if (HighChk(tUnit.mUpIndex))
            {
                Debug.Log("6");
                // Same downward borrowing as the two-tier case, stopping once tier mUpIndex has
                // received 1000.
                int tbreakPos = tUnit.mUpIndex;
                for (int i = tbreakPos + 1; i <= CGamePlayerMgr.GetInst().mCurrentIndex; i++)
                {
                    if (CGamePlayerMgr.GetInst().mTotalHealList[i].mCount > 0)
                    {
                        CGamePlayerMgr.GetInst().mTotalHealList[i].mCount--;
                        CGamePlayerMgr.GetInst().mTotalHealList[i - 1].mCount += 1000;

                        if ((i - 1) == tbreakPos)
                        {
                            break;
                        }
                        else
                        {
                            i -= 2;
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }

                CGamePlayerMgr.GetInst().mTotalHealList[tUnit.mUpIndex].mCount -= tUnit.mPrice[0];
                tIsBuySuccess = true;
            }
        }

        if (tIsBuySuccess)
        {
            // tType 0 and tType 1 each raise mLevel, grow mCount, and rebuild mPrice and mUpIndex
            // for the next purchase. Any other tType takes the payment and changes nothing else.
            switch (tType)
            {
                case 0:
                    // Below level 16, mCount is scaled by mFormula1. From level 16 on, it is
                    // scaled by mFormula2 with a tier check.
                    if (tUnit.mLevel < 16)
                    {
                        tUnit.mLevel++;
                        tUnit.mCount = (long)(tUnit.mCount * mpMainScene.mFormula1);
                    }
                    else
                    {
                        tUnit.mLevel++;
                        // When one level adds at least 1,000,000, mCount shrinks by a factor of
                        // 1000 and mIndex rises by one, so mCount stays small while mIndex records
                        // its tier. For instance, if mFormula2 were 2 and mCount 1,500,000, the
                        // gain is 1,500,000, so mCount becomes 3,000,000 * 0.001 = 3000.
                        long lRecountCost = (long)(tUnit.mCount * mpMainScene.mFormula2) - tUnit.mCount;
                        tUnit.mCount = (long)(tUnit.mCount * mpMainScene.mFormula2);

                        if (lRecountCost >= 1000000)
                        {
                            tUnit.mCount = (long)(tUnit.mCount * 0.001);
                            tUnit.mIndex++;
                        }

                    }

                    long tPrice;
                    // The price is mCount times ((mLevel - 1) * 3 + 100) up to level 999. From
                    // level 1000 the multiplier stays at 3097, the value the formula reaches at
                    // level 1000 (999 * 3 + 100).
                    if (tUnit.mLevel < 1000)
                    {
                        tPrice = (long)(tUnit.mCount * (((tUnit.mLevel - 1) * 3d + 100d)));
                    }
                    else
                    {
                        tPrice = (long)(tUnit.mCount * 3097d);
                    }
                    // Splits the price into its two highest base-1000 groups, counting tiers up
                    // from mIndex. Price 1,234,567 with mIndex 2: the first pass gives [567, 1234]
                    // and mUpIndex 3, and the second gives [234, 1] and mUpIndex 4. So mPrice[1] =
                    // 1 at tier 4 and mPrice[0] = 234 at tier 3, and the lowest group, 567, is not
                    // kept.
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
                        // A price under 1000 fits in one group: mPrice[1] = 0 and mUpIndex stays
                        // at mIndex.
                        tUnit.mPrice[0] = tPrice;
                        tUnit.mPrice[1] = 0;
                    }

                    mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.MeditationEventChk();

                    if (!CGamePlayerMgr.GetInst().mIsTestMode)
                    {
                        if (CGamePlayerMgr.GetInst().mHeal != null)
                        {
                            // mHeal is serialized with JsonUtility under "Heal"; test mode skips
                            // the write.
                            PlayerPrefs.SetString("Heal", JsonUtility.ToJson(CGamePlayerMgr.GetInst().mHeal));
                        }
                    }
                    CEffectMgr.GetInst().Play((int)EffectSoundList.LevelUp);


                    break;
                case 1:

                    // tType 1 always uses mFormula2 with the same 1,000,000 tier check. Its price
                    // multiplier is (mLevel - 1) * 6 + 200, which stays at 6194 from level 1000
                    // on, the formula's level-1000 value (999 * 6 + 200).
                    tUnit.mLevel++;
                    long tLowUp = (long)(tUnit.mCount * mpMainScene.mFormula2) - tUnit.mCount;
                    tUnit.mCount = (long)(tUnit.mCount * mpMainScene.mFormula2);

                    if (tLowUp >= 1000000)
                    {
                        tUnit.mCount = (long)(tUnit.mCount * 0.001);
                        tUnit.mIndex++;
                    }

                    long tPrice1;
                    if (tUnit.mLevel < 1000)
                    {
                        tPrice1 = (long)(tUnit.mCount * (((tUnit.mLevel - 1) * 6d + 200d)));
                    }
                    else
                    {
                        tPrice1 = (long)(tUnit.mCount * 6194d);
                    }
                    tUnit.mUpIndex = tUnit.mIndex;

                    // Same two-group split as tType 0.
                    if (tPrice1 >= 1000)
                    {
                        while (tPrice1 >= 1000)
                        {
                            tUnit.mPrice[1] = tPrice1 / 1000;
                            tUnit.mPrice[0] = tPrice1 % 1000;
                            tPrice1 = tPrice1 / 1000;
                            tUnit.mUpIndex++;
                        }
                    }
                    else
                    {
                        tUnit.mPrice[0] = tPrice1;
                        tUnit.mPrice[1] = 0;
                    }

                    // Saves mFairySaveData instead of mHeal; test mode skips it.
                    if (!CGamePlayerMgr.GetInst().mIsTestMode)
                    {
                        if (CGamePlayerMgr.GetInst().mFairySaveData != null)
                        {
                            PlayerPrefs.SetString("FairySaveData", JsonHelper.ToJson(CGamePlayerMgr.GetInst().mFairySaveData));
                        }
                    }
                    CEffectMgr.GetInst().Play((int)EffectSoundList.LevelUp);

                    break;
            }

        }
    }

    /// <summary>
    /// Grows mTotalHealList by six tiers and names each new tier from the one below it by
    /// incrementing its letter label like a base-26 counter. Each pass reads tier i's mType and
    /// writes the new CHeal to i + 1, so starting at the old last index fills exactly the six new
    /// slots. Only mType is set on the new entries.
    /// </summary>
    public void Auto_sCale()
    {
        int tPos = CGamePlayerMgr.GetInst().mTotalHealList.Length - 1;
        Array.Resize(ref CGamePlayerMgr.GetInst().mTotalHealList, CGamePlayerMgr.GetInst().mTotalHealList.Length + 6);
        for (int i = tPos; i < tPos + 6; i++)
        {
            CHeal tHeal = new CHeal();
            tHeal.mType = string.Empty;
            // Works from the last letter leftward: a letter below Z becomes the next letter and
            // stops, while Z becomes A and carries left. "AB" gives "AC", "AZ" gives "BA" and "ZZ"
            // gives "AAA".
            for (int j = CGamePlayerMgr.GetInst().mTotalHealList[i].mType.Length - 1; j >= 0; j--)
            {
                string tStart = string.Empty;
                string tStart1 = string.Empty;
                // After a carry, tHeal.mType already holds the partly incremented label, so later
                // passes read and edit that label instead of tier i's original mType.
                if (!tHeal.mType.Equals(string.Empty))
                {
                    Debug.Log("1");
                    tStart = tHeal.mType[j].ToString();
                    tStart1 = tHeal.mType;
                }
                else
                {
                    Debug.Log("2");
                    tStart = CGamePlayerMgr.GetInst().mTotalHealList[i].mType[j].ToString();
                    tStart1 = CGamePlayerMgr.GetInst().mTotalHealList[i].mType;
                }

                if (tStart.Equals("A"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'B';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("B"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'C';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("C"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'D';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("D"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'E';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("E"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'F';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("F"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'G';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("G"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'H';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("H"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'I';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("I"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'J';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("J"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'K';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("K"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'L';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("L"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'M';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("M"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'N';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("N"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'O';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("O"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'P';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("P"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'Q';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("Q"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'R';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("R"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'S';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("S"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'T';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("T"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'U';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("U"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'V';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("V"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'W';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("W"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'X';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("X"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'Y';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("Y"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'Z';
                    tHeal.mType = new string(tChArray);
                    break;
                }
                else if (tStart.Equals("Z"))
                {
                    char[] tChArray;
                    tChArray = tStart1.ToCharArray();
                    tChArray[j] = 'A';
                    tHeal.mType = new string(tChArray);

                    // A carry out of the first letter adds a new leading A, so "Z" becomes "AA"
                    // and the label grows by one letter.
                    if (j == 0)
                    {
                        tHeal.mType = "A" + tHeal.mType;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            // Placing the new tier at i + 1 lets the next pass read this new label as its source.
            CGamePlayerMgr.GetInst().mTotalHealList[i + 1] = tHeal;
        }
    }
    #endregion

    #region Garden
    /// <summary>
    /// Reports a level-up only while the current level is within the table length. Exp thresholds
    /// are read at mLevel - 1, so mLevel is 1-based.
    /// </summary>
    public bool GardenLeveUpChk()
    {
        bool tLevelUPChk = false;
        if (CGamePlayerMgr.GetInst().mGarden.mLevel <= CGamePlayerMgr.GetInst().mCGardenAns.garden.Length)
        {
            // Reaching the threshold exactly counts as a level-up, since the comparison is >=.
            if (CGamePlayerMgr.GetInst().mGarden.mExp >= CGamePlayerMgr.GetInst().mCGardenAns.garden[CGamePlayerMgr.GetInst().mGarden.mLevel - 1].Exp)
            {
                tLevelUPChk = true;
            }
            else
            {
                tLevelUPChk = false;
            }
        }

        return tLevelUPChk;
    }
    #endregion
}
