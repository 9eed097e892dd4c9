/*
 * Builds and animates the character for one yoga pose. SetYoga replaces any earlier instance with
 * a front (type 0) or side (type 1) prefab chosen by the first garden step. It dresses the
 * instance through SetHair and SetCos, then calls ChangeYoga. ChangeYoga picks the animation from
 * the saved tap count's position within each 200-tap cycle and sets clear markers on the play
 * panel. ClearEvent is a coroutine that rebuilds the character and plays the idle and both pose
 * triggers on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CYogaCharacter : MonoBehaviour
{
    public CPlayYogaPanel mpPlayYogaPanel;
    
    public CYogaObj[] mpYogaObjArray;
    public CYogaObj[] mpYogaObjSideArray;
    public CYogaObj mpYogaObj;
    
    /// <summary>
    /// Pose index into the saved and loaded yoga data.
    /// </summary>
    int mIndex;
    /// <summary>
    /// 0 selects the front prefabs and sprites, 1 the side (_s) ones.
    /// </summary>
    int mType;
    /// <summary>
    /// Garden step from mGarden.mStep[0]. It is the prefab index, chooses the hair set (0 to 4)
    /// and, at 4, enables costume mesh swaps.
    /// </summary>
    int mStep;
    /// <summary>
    /// Last animation state set by ChangeYoga: 1 idle, 2 the _0 pose, 3 the _1 pose, and 0 right
    /// after SetYoga. It stops a trigger from being set again while the state is unchanged.
    /// </summary>
    int mCurrentIndex;
    
    /// <summary>
    /// Highest count of completed 200-tap blocks seen. SetYoga does not reset it, so BarAni fires
    /// only for blocks past the last one seen.
    /// </summary>
    public int mTapIndex;
    
    string mTriggerName;
    
    /// <summary>
    /// Hair sprites for mStep 0 to 4, indexed by the saved hair index; the _s arrays serve the side
    /// view.
    /// </summary>
    public Sprite[] mHair1;
    public Sprite[] mHair1_s;
    public Sprite[] mHair2;
    public Sprite[] mHair2_s;
    public Sprite[] mHair3;
    public Sprite[] mHair3_s;
    public Sprite[] mHair4;
    public Sprite[] mHair4_s;
    public Sprite[] mHair5;
    public Sprite[] mHair5_s;
    
    /// <summary>
    /// Costume meshes for step 4: the legend sets are used while costume index 11 is worn, the
    /// normal sets otherwise; _s sets serve the side view.
    /// </summary>
    public Anima2D.SpriteMesh[] mNomal;
    public Anima2D.SpriteMesh[] mlegend;
    public Anima2D.SpriteMesh[] mNomal_s;
    public Anima2D.SpriteMesh[] mlegend_s;
    public void SetYoga(int tIndex, int tType)
    {
        // Clearing these flags lets each clear marker sound play once for this pose.
        mIsSound = false;
        mIsSound2 = false;
        if(mpYogaObj != null)
        {
            Destroy(mpYogaObj.gameObject);
        }
        mCurrentIndex = 0;
        int tStep = CGamePlayerMgr.GetInst().mGarden.mStep[0];
        mStep = tStep;
        mIndex = tIndex;
        mType = tType;
        switch(mType)
        {
            case 0:
                mpYogaObj = Instantiate(mpYogaObjArray[tStep]);
                mpYogaObj.transform.SetParent(this.transform);
                // Front instances sit at (1.04, 0.96) and side ones at (-4.86, -1.02), both at 0.8
                // scale; ClearEvent uses the same placement.
                mpYogaObj.transform.localScale = new Vector3(.8f,.8f,0);
                mpYogaObj.transform.localPosition = new Vector3(1.04f,0.96f,0);
            break;
            case 1:
                mpYogaObj = Instantiate(mpYogaObjSideArray[tStep]);
                mpYogaObj.transform.SetParent(this.transform);
                mpYogaObj.transform.localScale = new Vector3(.8f,.8f,0);
                mpYogaObj.transform.localPosition = new Vector3(-4.86f,-1.02f,0);
            break;
        }
        // Poses past index 20 animate at 1.8 speed, others at 1.4.
        if(mIndex > 20)
        {
            mpYogaObj.mpAnimator.speed = 1.8f;
        }
        else{
            mpYogaObj.mpAnimator.speed = 1.4f;
        }
        SetHair();
        SetCos();
        mpYogaObj.gameObject.SetActive(true);
        // The new instance starts in the state that matches the saved tap count.
        ChangeYoga();
    }
    public void SetCos()
    {
        // Meshes are swapped only at step 4; mCos needs at least as many entries as the chosen
        // mesh array.
        if(mStep == 4)
        {
            switch(mType)
            {
                case 0:
                    if(CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex == 11)
                    {
                        for(int i=0;i<mlegend.Length;i++)
                        {
                            mpYogaObj.mCos[i].spriteMesh = mlegend[i];
                        }
                    }
                    else{
                        for(int i=0;i<mNomal.Length;i++)
                        {
                            mpYogaObj.mCos[i].spriteMesh = mNomal[i];
                        }
                    }
                break;
                case 1:
                    if(CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentCosIndex == 11)
                    {
                        for(int i=0;i<mlegend_s.Length;i++)
                        {
                            mpYogaObj.mCos[i].spriteMesh = mlegend_s[i];
                        }
                    }
                    else{
                        for(int i=0;i<mNomal_s.Length;i++)
                        {
                            mpYogaObj.mCos[i].spriteMesh = mNomal_s[i];
                        }
                    }
                break;
            }
        }
    }
    public void SetHair()
    {
        // Steps outside 0 to 4 leave the sprite unchanged, but the hair position below is still
        // applied.
        switch(mStep)
        {
            case 0:
                switch(mType)
                {
                    case 0:
                        mpYogaObj.mpHair.sprite = mHair1[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                    case 1:
                        mpYogaObj.mpHair.sprite = mHair1_s[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                }
                
            break;
            case 1:
                switch(mType)
                {
                    case 0:
                        mpYogaObj.mpHair.sprite= mHair2[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                    case 1:
                        mpYogaObj.mpHair.sprite = mHair2_s[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                }
            break;
            case 2:
                switch(mType)
                {
                    case 0:
                        mpYogaObj.mpHair.sprite = mHair3[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                    case 1:
                        mpYogaObj.mpHair.sprite = mHair3_s[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                }
            break;
            case 3:
                switch(mType)
                {
                    case 0:
                        mpYogaObj.mpHair.sprite = mHair4[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                    case 1:
                        mpYogaObj.mpHair.sprite = mHair4_s[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                }
                 
            break;
            case 4:
                switch(mType)
                {
                    case 0:
                        mpYogaObj.mpHair.sprite = mHair5[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                    case 1:
                        mpYogaObj.mpHair.sprite = mHair5_s[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex];
                    break;
                }
            break;
        }
        // The prefab's own mHairVec2 gives the hair offset for the same hair index used for the
        // sprite.
        mpYogaObj.mpHair.transform.localPosition = mpYogaObj.mHairVec2[CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCurrentHairIndex]; 
    }
    bool mIsSound; 
    bool mIsSound2;
    public void ChangeYoga()
    {
        
        // The tap count is cast to float so the ratio keeps its fraction; barIndex is its tenths,
        // so 450 of 1000 taps gives 4.
        float tRate = (float)CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap / CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Tab;
        int barIndex = (int)(tRate*10);
        // Position within the current 200-tap cycle: 415 taps gives remainder 15 in block 2.
        int tRe = CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap%200;
        
        if((CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap/200) > mTapIndex)
        {
            mTapIndex = (CGamePlayerMgr.GetInst().mYogaSaveData[mIndex].mCurrentTap/200);
            mpPlayYogaPanel.BarAni();
        }
        // Remainder 0 to 9 shows idle, 10 to 89 the _0 pose and 90 to 199 the _1 pose; each
        // trigger is set only on entering its state.
        if(tRe < 10)
        {
            if(mCurrentIndex != 1)
            {
                mCurrentIndex = 1;
                // An Idle value of 0 uses the shared Idle trigger; any other value uses the pose's
                // trigger name plus _Idle.
                if(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Idle == 0)
                {
                    mpYogaObj.mpAnimator.SetTrigger("Idle");
                }
                else{
                    mpYogaObj.mpAnimator.SetTrigger(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].trigger+"_Idle");
                }
            }
        }
        else if(tRe < 90)
        {	
            if(mCurrentIndex != 2)
            {
                mCurrentIndex =2 ;
                mpYogaObj.mpAnimator.SetTrigger(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].trigger+"_0");
            }
            
        }
        else
        {
        
            if(mCurrentIndex != 3)
            {
                mCurrentIndex = 3;
                mpYogaObj.mpAnimator.SetTrigger(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].trigger+"_1");
            }
        }
        // barIndex 4 or 5 shows the first clear marker with sound 23, and 7 or more shows the
        // second with sound 24. A value of 6 or below 4 leaves the markers as they are.
        if(barIndex > 3 && barIndex < 6)
        {
            if(mIsSound == false)
            {
                mIsSound = true;
                CEffectMgr.GetInst().Play(23);
            }
            mpPlayYogaPanel.mpClear[0].SetActive(true);
            mpPlayYogaPanel.mpClear[1].SetActive(false);
            mpPlayYogaPanel.mpClear[2].SetActive(false);
        }
        else if(barIndex > 6)
        {
            if(mIsSound2 == false)
            {
                mIsSound2 = true;
                CEffectMgr.GetInst().Play(24);
            }
            mpPlayYogaPanel.mpClear[0].SetActive(false);
            mpPlayYogaPanel.mpClear[1].SetActive(true);
            mpPlayYogaPanel.mpClear[2].SetActive(false);
        }
    }
    public IEnumerator ClearEvent()
    {
        // Rebuilds from the stored mStep and mType instead of rereading the garden step.
        Destroy(mpYogaObj.gameObject);
        switch(mType)
        {
            case 0:
                mpYogaObj = Instantiate(mpYogaObjArray[mStep]);
                mpYogaObj.transform.SetParent(this.transform);
                mpYogaObj.transform.localScale = new Vector3(.8f,.8f,0);
                mpYogaObj.transform.localPosition = new Vector3(1.04f,0.96f,0);
            break;
            case 1:
                mpYogaObj = Instantiate(mpYogaObjSideArray[mStep]);
                mpYogaObj.transform.SetParent(this.transform);
                mpYogaObj.transform.localScale = new Vector3(.8f,.8f,0);
                mpYogaObj.transform.localPosition = new Vector3(-4.86f,-1.02f,0);
            break;
        }
        SetHair();
        SetCos();
        mpYogaObj.gameObject.SetActive(true);
        mpYogaObj.mpAnimator.speed = 1.2f;
        // The body runs once: idle trigger, _0 after 0.5 s, _1 after another 2 s, then a 5 s wait
        // before the coroutine ends. mCurrentIndex is not updated here.
        for(int i=0;i<1;i++)
        {
            if(i == 0)
            {
                if(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].Idle == 0)
                {
                    mpYogaObj.mpAnimator.SetTrigger("Idle");
                }
                else{
                    mpYogaObj.mpAnimator.SetTrigger(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].trigger+"_Idle");
                }
            }
            yield return new WaitForSeconds(.5f);
            mpYogaObj.mpAnimator.SetTrigger(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].trigger+"_0");
            yield return new WaitForSeconds(2.0f);
            mpYogaObj.mpAnimator.SetTrigger(CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mIndex].trigger+"_1");
        }
        yield return new WaitForSeconds(5.0f);
    }
}
