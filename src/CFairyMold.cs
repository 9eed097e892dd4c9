/*
 * Runs the fairies on the main screen and spawns their jewels. Create builds the map's point list,
 * then creates every fairy and starts one FairyMoveStart loop. That loop moves each open, active
 * fairy toward a free map point and releases the point when the trip's tick budget runs out.
 * JewelLoad and EventJewelLoad respawn saved jewels one at a time. EventBox drops a batch of event
 * jewels. Both event paths keep the event jewels in mpPFJewelryArray, share the save data's
 * mEvent_JewelryCount and limit, and use each jewel's slot as its mIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFairyMold : MonoBehaviour
{
    public CMainPanel mpMainPanel;
    public CFairyObj[] mFairyObjArray;

    /// <summary>
    /// Event jewels indexed by slot, with 50 slots; JewelLoad's ordinary jewels are not stored
    /// here.
    /// </summary>
    public CPFJewelry[] mpPFJewelryArray = new CPFJewelry[50];

    public CMap mpMap;

    /// <summary>
    /// Handle to the running FairyMoveStart loop; Create and Stop use it so that at most one loop
    /// runs.
    /// </summary>
    Coroutine co_FairyMoveStart;

    public Sprite[] mpCos_Cap;
    public Sprite[] mpCos_Wing;
    public Sprite[] mpCos_Stick;

    public void Start()
    {
      
    }

    /// <summary>
    /// Frees the fairy's claimed map point, if any, clears its trip state and closes it.
    /// </summary>
    public void FairyUnActive(int tIndex)
    {
        // Must run before mMapIndex is reset, since it reads the held point through that index. A
        // fairy holds a point only while it moves.
        if (mFairyObjArray[tIndex].mIsMove)
        {
            mpMap.mMapDataArray[mFairyObjArray[tIndex].mMapIndex].mIsFairy = false;
            mpMap.mMapDataArray[mFairyObjArray[tIndex].mMapIndex].mFairyIndex = 0;
        }
        mFairyObjArray[tIndex].mMapIndex = 0;
        mFairyObjArray[tIndex].mCurrentTime = 0;
        mFairyObjArray[tIndex].mRanSec = 0;
        mFairyObjArray[tIndex].mIsMove = false;
        mFairyObjArray[tIndex].Close();
    }
    
    /// <summary>
    /// Passes tIndex to the fairy's Create, as Create does for every fairy at startup.
    /// </summary>
    public void FairyActive(int tIndex)
    {
        mFairyObjArray[tIndex].Create(tIndex);
    }

    /// <summary>
    /// Respawns the ordinary jewels counted in the save data for types 0 to 9, one every 0.05 s;
    /// each jewel is tied to the fairy with the same index as its type. The save counts are read,
    /// not changed.
    /// </summary>
    public IEnumerator JewelLoad()
    {
        for (int ti = 0; ti < 10; ti++)
        {
            for (int tl = 0; tl < CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryData.mJewelry[ti]; tl++)
            {
                // Spawns at a random x between -0.3 and 0.3 and a height of 5, passing this
                // object's transform.
                CPFJewelry mpPFJewelry = CJewelryPactory.CreateJewelry(ti, 1, new Vector3(Random.Range(-0.3f, 0.3f), 5, 0), transform);
                mpPFJewelry.mpFairyObj = mFairyObjArray[ti];
                mpPFJewelry.mDropType = (int)EDropType._Nor_;

                CEffectMgr.GetInst().Play(33);

                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// Drops 15 to 20 event jewels of one type while the cat buttons stay disabled, then re-enables
    /// them and hands control back to the meditation panel.
    /// </summary>
    public IEnumerator EventBox(int tType)
    {
        // The buttons are disabled again inside each later loop, presumably to catch any that were
        // enabled during a yield.
        for (int a = 0; a < 4; a++)
        {
            if (mpMainPanel.mpEventCatMold.mEventCat[a] != null)
                mpMainPanel.mpEventCatMold.mEventCat[a].mBtn.enabled = false;
        }
        // Random.Range with ints excludes the upper bound, so temp is 15 to 20.
        int temp = Random.Range(15 , 21);

        // If this batch would pass the limit, every stored jewel is collected first and the count
        // starts over. For example, count 40, limit 50 and temp 15 gives 55, which is over 50, so
        // the array is emptied and the count becomes 0.
        if (temp + CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryCount > CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryLimit)
        {
          
            for (int ti = 0; ti < mpPFJewelryArray.Length; ti++)
            {
                for (int a = 0; a < 4; a++)
                {
                    if (mpMainPanel.mpEventCatMold.mEventCat[a] != null)
                        mpMainPanel.mpEventCatMold.mEventCat[a].mBtn.enabled=false;
                }
                if (mpPFJewelryArray[ti] != null)
                {
                    mpPFJewelryArray[ti].OnClibtkn_Jewelry();
                    mpPFJewelryArray[ti] = null;
                    yield return new WaitForSeconds(0.05f);
                }
            }
            CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryCount = 0;
        }

        // A tType of 0 picks a random type from 0 to 9; 1, 2 and 3 map to types 10, 11 and 12; any
        // other value keeps type 0.
        int mType = 0;
        switch (tType)
        {
            case 0: mType = Random.Range(0, 10); break;
            case 1: mType = 10; break;
            case 2: mType = 11; break;
            case 3: mType = 12; break;
        }
        for (int ti = 0; ti < temp; ti++)
        {
            for (int a = 0; a < 4; a++)
            {
                if (mpMainPanel.mpEventCatMold.mEventCat[a] != null)
                    mpMainPanel.mpEventCatMold.mEventCat[a].mBtn.enabled = false;
            }
            // Stops early once the limit is reached, so fewer than temp jewels can drop.
            if (CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryCount >= CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryLimit)
                break;

            CPFJewelry mpPFJewelry = CJewelryPactory.CreateJewelry(mType, 1, new Vector3(Random.Range(-0.3f, 0.3f), 5, 0), transform);
            mpPFJewelry.mpFairyObj = mFairyObjArray[0];
            mpPFJewelry.mDropType = 1;

            CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryCount++;
            // The per-type tally is what EventJewelLoad replays on the next load.
            CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryData.mJewelry[mType]++;

            // Puts the jewel in the first empty slot. If all 50 slots are full, the jewel exists
            // but is not stored and keeps its default mIndex.
            for (int ti1 = 0; ti1 < mpPFJewelryArray.Length; ti1++)
            {
                if (mpPFJewelryArray[ti1] == null)
                {
                    mpPFJewelry.mIndex = ti1;
                    mpPFJewelryArray[ti1] = mpPFJewelry;
                    break;
                }
            }

            CEffectMgr.GetInst().Play(33);

            yield return new WaitForSeconds(0.05f);
        }

        for (int a = 0; a < 4; a++)
        {
            if (mpMainPanel.mpEventCatMold.mEventCat[a] != null)
                mpMainPanel.mpEventCatMold.mEventCat[a].mBtn.enabled = true;
        }
        // Clears the cat-event flag before MeditationEventChk runs, so the check sees that the
        // event has finished.
        mpMainPanel.mpMainMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsCatEvent = false;
        mpMainPanel.mpMainMold.mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.MeditationEventChk();
    }


    /// <summary>
    /// Rebuilds the event jewels from the per-type tally, filling slots 0 upward. Each restored
    /// jewel adds one to mEvent_JewelryCount.
    /// </summary>
    public IEnumerator EventJewelLoad()
    {
        int tIndex = 0;
        for (int ti = 0; ti < CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryData.mJewelry.Length; ti++)
        {
            for (int tl = 0; tl < CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryData.mJewelry[ti]; tl++)
            {
                // Past 50 jewels nothing is spawned, but the 0.05 s wait still runs for each
                // remaining counted jewel.
                if (tIndex < 50)
                {
                    CPFJewelry mpPFJewelry = CJewelryPactory.CreateJewelry(ti, 1, new Vector3(Random.Range(-0.3f, 0.3f), 5, 0), transform);
                    mpPFJewelry.mpFairyObj = mFairyObjArray[0];
                    mpPFJewelry.mDropType = 1;
                    mpPFJewelry.mIndex = tIndex;

                    mpPFJewelryArray[tIndex] = mpPFJewelry;

                    tIndex++;

                    CGamePlayerMgr.GetInst().mJewelrySaveData.mEvent_JewelryCount++;

                    CEffectMgr.GetInst().Play(33);
                }

                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// The map must be built first, because FairyMoveStart indexes mpMap.mMapDataArray.
    /// </summary>
    public void Create()
    {
        mpMap.Create();

        for (int ti = 0; ti < mFairyObjArray.Length; ti++)
        {
            mFairyObjArray[ti].Create(ti);
        }

        // Calling Create again restarts the movement loop instead of starting a second one.
        if (co_FairyMoveStart == null) co_FairyMoveStart = StartCoroutine(FairyMoveStart());
        else
        {
            StopCoroutine(co_FairyMoveStart);
            co_FairyMoveStart = null;
            co_FairyMoveStart = StartCoroutine(FairyMoveStart());
        }

        StartCoroutine(JewelLoad());
        StartCoroutine(EventJewelLoad());
    }

    /// <summary>
    /// Halts only the movement loop; running jewel coroutines continue.
    /// </summary>
    public void Stop()
    {
        if (co_FairyMoveStart != null)
        {
            StopCoroutine(co_FairyMoveStart);
            co_FairyMoveStart = null;
        }
    }

    /// <summary>
    /// Each tick, about every 0.03 s, each fairy whose save entry is open and active either starts
    /// a trip or advances one step. Fairies that are not open or not active are skipped and keep
    /// their state.
    /// </summary>
    IEnumerator FairyMoveStart()
    {
        int tIndex = 0;
        while (true)
        {
            for (int ti = 0; ti < mFairyObjArray.Length; ti++)
            {
                if (CGamePlayerMgr.GetInst().mFairySaveData[ti].mIsOpen && CGamePlayerMgr.GetInst().mFairySaveData[ti].mIsActive)
                {
                    if (mFairyObjArray[ti].mIsMove == false)
                    {
                        // If the random point is already claimed, nothing happens, and the fairy
                        // tries again on the next tick.
                        tIndex = Random.Range(0, mpMap.mMapDataArray.Length);
                        if (mpMap.mMapDataArray[tIndex].mIsFairy == false)
                        {
                            mFairyObjArray[ti].mIsMove = true;
                            mFairyObjArray[ti].mMapIndex = tIndex;
                            mpMap.mMapDataArray[tIndex].mIsFairy = true;
                            mpMap.mMapDataArray[tIndex].mFairyIndex = ti;
                            // The trip lasts for the horizontal distance divided by the 1.5 step.
                            // For example, from x 0 to x 30 gives mRanSec 20, and because the test
                            // below uses <=, the fairy moves for 21 ticks (mCurrentTime 0 to 20).
                            mFairyObjArray[ti].mRanSec = Mathf.Abs(mFairyObjArray[ti].transform.localPosition.x - mpMap.mMapDataArray[tIndex].transform.localPosition.x) / 1.5f;
                            mFairyObjArray[ti].mCurrentTime = 0;
                            if (mFairyObjArray[ti].transform.localPosition.x > mpMap.mMapDataArray[tIndex].transform.localPosition.x)
                            {
                                // Facing is changed only when needed: to the left unless mType is
                                // already 1, and to the right unless it is already 0.
                                if (mFairyObjArray[ti].mType != 1) mFairyObjArray[ti].ChangeLeft();
                            }
                            else
                            {

                                if (mFairyObjArray[ti].mType != 0) mFairyObjArray[ti].ChangeRight();
                            }
                        }
                    }
                    else
                    {
                        if (mFairyObjArray[ti].mCurrentTime <= mFairyObjArray[ti].mRanSec)
                        {
                            // Steps 1.5 along x and 1 along y toward the target. An axis that
                            // already matches the target keeps its previous mMoveX or mMoveY.
                            if (mFairyObjArray[ti].transform.localPosition.x != mpMap.mMapDataArray[mFairyObjArray[ti].mMapIndex].transform.localPosition.x)
                            {
                                if (mFairyObjArray[ti].transform.localPosition.x > mpMap.mMapDataArray[mFairyObjArray[ti].mMapIndex].transform.localPosition.x)
                                {
                                    mFairyObjArray[ti].mMoveX = mFairyObjArray[ti].transform.localPosition.x - 1.5f;
                                }
                                else
                                {
                                    mFairyObjArray[ti].mMoveX = mFairyObjArray[ti].transform.localPosition.x + 1.5f;
                                }
                            }

                            if (mFairyObjArray[ti].transform.localPosition.y != mpMap.mMapDataArray[mFairyObjArray[ti].mMapIndex].transform.localPosition.y)
                            {
                                if (mFairyObjArray[ti].transform.localPosition.y > mpMap.mMapDataArray[mFairyObjArray[ti].mMapIndex].transform.localPosition.y)
                                {
                                    mFairyObjArray[ti].mMoveY = mFairyObjArray[ti].transform.localPosition.y - 1;
                                }
                                else
                                {
                                    mFairyObjArray[ti].mMoveY = mFairyObjArray[ti].transform.localPosition.y + 1;
                                }
                            }

                            // Z is forced to 90 on every step.
                            mFairyObjArray[ti].transform.localPosition = new Vector3(mFairyObjArray[ti].mMoveX, mFairyObjArray[ti].mMoveY, 90);

                            mFairyObjArray[ti].mCurrentTime++;
                            // At 0.1 per tick, 500 is reached after 5000 moving ticks, at least
                            // 150 s at the 0.03 s wait.
                            mFairyObjArray[ti].mJewelryTime += 0.1f;
                            if (mFairyObjArray[ti].mJewelryTime >= 500)
                            {
                                // Hand_move fires only when the yoga panel is hidden and the fairy
                                // is within -280 to 280 on x. Otherwise mJewelryTime is not reset,
                                // so Hand_move fires on the first moving tick that meets these
                                // conditions.
                                if (!mpMainPanel.mpMainMold.mpPlayYogaPanel.gameObject.activeInHierarchy)
                                {
                                    if (mFairyObjArray[ti].transform.localPosition.x >= -280)
                                    {
                                        if (mFairyObjArray[ti].transform.localPosition.x <= 280)
                                        {
                                            mFairyObjArray[ti].Hand_move();
                                            mFairyObjArray[ti].mJewelryTime = 0f;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Once the trip's ticks are used up, the point is released and the
                            // fairy is marked not moving, so the next tick picks a new target.
                            mpMap.mMapDataArray[mFairyObjArray[ti].mMapIndex].mIsFairy = false;
                            mpMap.mMapDataArray[mFairyObjArray[ti].mMapIndex].mFairyIndex = 0;
                            mFairyObjArray[ti].mMapIndex = 0;
                            mFairyObjArray[ti].mCurrentTime = 0;
                            mFairyObjArray[ti].mRanSec = 0;
                            mFairyObjArray[ti].mIsMove = false;
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.03f);
        }
    }
}
