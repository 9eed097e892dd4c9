/*
 * Builds the main play area and keeps the garden's gold hearts growing. Create sets up touch
 * input, the character and the fairies, loads the cats, and restores the garden from save data. It
 * then starts a once-per-second loop that opens one more gold heart on each active tree stage when
 * its cooldown runs out. ChangeMode and YogaChange switch the visible mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CMainPanel : CMold
{
    public CMainMold mpMainMold;
    public CCharacter mpCharacter;
    public CRestCharacter mpRestCharacter;
    public CTouchPanel mpTouchPanel;

    public Animator mpAnimator;

    public CFairyMold mpFairyMold;

    public CEventCatMold mpEventCatMold;

    public CTree[] mpTree;

    public void SetMainMold(CMainMold tpMainMold)
    {
        mpMainMold = tpMainMold;
    }

    /// <summary>
    /// SetMainMold must run before this, because the fairy loop and cat events later reach the mold
    /// through mpMainMold.
    /// </summary>
    public override void Create()
    {
        mpTouchPanel = GetComponentInChildren<CTouchPanel>();
        mpTouchPanel.SetMainPanel(this);
        mpTouchPanel.Create();
        mpCharacter = GetComponentInChildren<CCharacter>();
        mpCharacter.SetMainPanel(this);
        mpCharacter.Create();
        mpFairyMold = GetComponentInChildren<CFairyMold>();
        mpFairyMold.Create();

        mpEventCatMold.CatLoad();

        SetObject();

        StartCoroutine(StartGoldHeartEvent());
        
    }
    
    public void TouchReSize()
    {
        mpTouchPanel.Resize();
        
    }

    /// <summary>
    /// Bottom UI state 0 fires the "Close" trigger; any other state fires "Open".
    /// </summary>
    public void ChangeMode()
    {   
       
        if (mpMainMold.mpMainScene.mpMainBottomUIMold.mState == 0)
        {
            mpAnimator.SetTrigger("Close");
        }
        else
        {
            mpAnimator.SetTrigger("Open");
        }
    }

    /// <summary>
    /// Garden steps 1 to 7 map to mpTree[0] to mpTree[6], and a step value s activates stage s - 1.
    /// For example, mStep[3] = 2 shows mpTree[2].mpCTree_[1]. A step of 0 leaves that tree
    /// untouched.
    /// </summary>
    public void SetObject()
    {
        for (int ti = 0; ti < 8; ti++)
        {
            if (ti == 0)
            {
                continue;
            }
            else
            {
                if (CGamePlayerMgr.GetInst().mGarden.mStep[ti] != 0)
                {
                    mpTree[ti - 1].mpCTree_[CGamePlayerMgr.GetInst().mGarden.mStep[ti] - 1].gameObject.SetActive(true);
                    mpTree[ti - 1].mCurrentIndex = CGamePlayerMgr.GetInst().mGarden.mStep[ti] - 1;
                }
            }
        }

        // Restores each planted tree's saved gold-heart count on its current stage and opens that
        // many hearts.
        for (int ti = 0; ti < CGamePlayerMgr.GetInst().mGarden.mGoldHeartcnt.Length; ti++)
        {
            if (CGamePlayerMgr.GetInst().mGarden.mStep[ti + 1] > 0)
            {
                mpTree[ti].mpCTree_[CGamePlayerMgr.GetInst().mGarden.mStep[ti + 1] - 1].mCount = CGamePlayerMgr.GetInst().mGarden.mGoldHeartcnt[ti];

                SetChangeData(ti, CGamePlayerMgr.GetInst().mGarden.mStep[ti + 1] - 1);
            }
        }
    }

    /// <summary>
    /// Opens the first mCount hearts of the stage; hearts past the count are not touched.
    /// </summary>
    public void SetChangeData(int tTree,int tStep)
    {
        for (int ti = 0; ti < mpTree[tTree].mpCTree_[tStep].mCount; ti++)
        {
            mpTree[tTree].mpCTree_[tStep].mGoldHeartArray[ti].mIsOpen = true;
            mpTree[tTree].mpCTree_[tStep].mGoldHeartArray[ti].gameObject.SetActive(true);
        }
               
    }

    /// <summary>
    /// Every second, each tree whose current stage is visible and not full loses one cooldown
    /// point. At 0 or below, the first closed heart opens, the count rises, and the cooldown resets
    /// to 300, so a heart appears about every 300 s.
    /// </summary>
    public IEnumerator StartGoldHeartEvent()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            for (int ti = 0; ti < mpTree.Length; ti++)
            {
                if (mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].gameObject.activeInHierarchy && mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mCount < mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mGoldHeartArray.Length)
                {
                    mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mCool--;
                    if (mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mCool <= 0)
                    {
                        for (int tj = 0; tj < mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mGoldHeartArray.Length; tj++)
                        {
                            if (mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mGoldHeartArray[tj].mIsOpen == false)
                            {
                                mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mGoldHeartArray[tj].mIsOpen = true;
                                mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mGoldHeartArray[tj].gameObject.SetActive(true);
                                if (mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mCount < mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mGoldHeartArray.Length)
                                {
                                    mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mCount++;
                                }
                                break;
                            }
                        }

                        mpTree[ti].mpCTree_[mpTree[ti].mCurrentIndex].mCool = 300;
                    }
                }
            }
          
        }
    }

    /// <summary>
    /// Mode 1 swaps the character for the rest character and disables touch. Any other mode does
    /// the reverse.
    /// </summary>
    public void YogaChange()
    {
        if (CGamePlayerMgr.GetInst().mYogaMode == 1)
        {
            mpCharacter.EventStop();
            mpCharacter.Close();
            mpRestCharacter.gameObject.SetActive(true);
            mpRestCharacter.Create();
            mpTouchPanel.Close();
        }
        else
        {
            mpRestCharacter.gameObject.SetActive(false);
            mpCharacter.Open();
            mpCharacter.Create();
            mpTouchPanel.Open();
        }
    }
}
