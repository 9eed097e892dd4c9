/*
 * Shows or hides a fairy from the saved state of one slot and dresses its cap, wing and stick
 * images from the sprite arrays on mpFairyMold. Facing changes set mType (0 for right, 1 for left)
 * and fire the matching animator triggers.
 */
using UnityEngine;
using UnityEngine.UI;
public class CFairyObj : MonoBehaviour
{
    public CFairyMold mpFairyMold;
    public bool mIsMove;
    public int mMapIndex;

    public float mRanSec;
    public float mMoveX, mMoveY;
    public float mCurrentTime , mJewelryTime;

    public Animator mpAnimator;
    public Animator mpHandAnimator;

    public int mType;

    public Transform mpJewelryPos;

    public Image mpCap;
    public Image mpWing;
    public Image mpStick;

    public void ChangeRight()
    {
        mType = 0;
        mpAnimator.SetTrigger("Right");
    }

    public void ChangeLeft()
    {
        mType = 1;
        mpAnimator.SetTrigger("Left");
    }

    public void Hand_move()
    {
        // Plays about half the time, because the integer Random.Range excludes its upper bound and
        // returns 0 or 1. It never plays once the jewelry count has reached its limit.
        if (CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryCount< CGamePlayerMgr.GetInst().mJewelrySaveData.mJewelryLimit &&Random.Range(0, 2) > 0)
        {
            mpHandAnimator.SetTrigger("Move");
        }
    }

    public void Create(int ti)
    {
        if (CGamePlayerMgr.GetInst().mFairySaveData[ti].mIsOpen&& CGamePlayerMgr.GetInst().mFairySaveData[ti].mIsActive)
        {
            gameObject.SetActive(true);

            // A cap value of 0 means no cap; otherwise cap n uses sprite n-1, so cap 3 shows
            // mpCos_Cap[2].
            if (CGamePlayerMgr.GetInst().mFairySaveData[ti].mCap==0)
            {
                mpCap.gameObject.SetActive(false);
            }
            else
            {
                mpCap.gameObject.SetActive(true);
                Debug.Log(CGamePlayerMgr.GetInst().mFairySaveData[ti].mCap - 1);
                mpCap.sprite = mpFairyMold.mpCos_Cap[CGamePlayerMgr.GetInst().mFairySaveData[ti].mCap -1];
            }

            // Stick and wing values index their arrays directly, with no offset.
            mpStick.sprite = mpFairyMold.mpCos_Stick[CGamePlayerMgr.GetInst().mFairySaveData[ti].mStick];
            mpWing.sprite = mpFairyMold.mpCos_Wing[CGamePlayerMgr.GetInst().mFairySaveData[ti].mWing];
        }
        else
        {
            // The object stays hidden unless the slot is both open and active.
            gameObject.SetActive(false);
        }

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
