/*
 * Runs a reward popup in which the player opens one of several boxes. A box click locks all boxes,
 * rolls the reward in Box_Event, plays that box's Open animation, and starts a coroutine that
 * unlocks exit 2.3 seconds later. The roll reserves distinct numbers for each special item and
 * then draws one number: a hit gives that special item, and a miss gives a normal reward (heal
 * money via SetText, cash or garden experience). Exit hides the panel and calls YogaExit on the
 * yoga panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CBoxPanel : CMold//사용한 상품수령 팝업창
{
    //박스 클릭시 열기
    public CPlayYogaPanel mpPlayYogaPanel;
    public Animator[] mpBox;
    public Button[] mpBoxBtn;
    public Image[] mpitem;
    public Text[] mpCount;
    public Button mpExitBtn;
    public List<CRanItem> mRanItemList;
    public Text mpTitle;
    /// <summary>
    /// Item index of the special reward from the last roll; 0 means no special item was hit.
    /// </summary>
    private int mSpIndex;
    /// <summary>
    /// Box_Event writes the reward sprite and count into the Image and Text at this index.
    /// </summary>
    public int mBoxIndex;
    public Sprite[] mitem;//0 물 , 1 거름, 2 영양제 3 특정스텝만오픈 

    public override void Create()
    {
        // Exit stays locked until Exit_Event runs, so the panel can't close before a box is
        // opened.
        mpExitBtn.enabled = false;
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[34];
        for (int i = 0; i < mpBoxBtn.Length; i++)
        {
            mpBoxBtn[i].enabled = true;
        }
    }

    public void OnClickbtn_Box(int tIndex)
    {
        CEffectMgr.GetInst().Play(CEffectMgrEnum.eSfxList.MGSE_3D_Box_Open);
        // Must be set before Box_Event, which reads it to pick the box that shows the reward.
        mBoxIndex = tIndex;
        // Only one box can be opened per showing; Create re-enables them.
        for (int i = 0; i < mpBoxBtn.Length; i++)
        {
            mpBoxBtn[i].enabled = false;
        }
        Box_Event();
        mpBox[tIndex].SetTrigger("Open");
        StartCoroutine(Exit_Event());
    }

    IEnumerator Exit_Event()
    {
        // The title change and exit unlock come 2.3 seconds after the box opens.
        yield return new WaitForSeconds(2.3f);
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[35];
        mpExitBtn.enabled = true;

        yield return null;
    }

    public void OnClickbtn_Exit()
    {
        mpExitBtn.enabled = false;
        gameObject.SetActive(false);
        mpPlayYogaPanel.YogaExit();
    }

    public void Box_Event()
    {
        if (mRanItemList != null)
        {
            mRanItemList.Clear();
            mRanItemList = null;
        }

        mRanItemList = new List<CRanItem>();

        
        // Each special item (sp not 0) reserves per distinct numbers out of 0..totalPer-1, so its
        // chance is per/totalPer; e.g. per 5 with totalPer 100 gives 5%.
        for (int i = 0; i < CGamePlayerMgr.GetInst().mItemDataAns.item.Length; i++)
        {
            //0인건 키우기 재료라서 0은 예외처리함
            if (CGamePlayerMgr.GetInst().mItemDataAns.item[i].sp != 0)
            {
                for (int j = 0; j < CGamePlayerMgr.GetInst().mItemDataAns.item[i].per; j++)
                {
                    int ran = UnityEngine.Random.Range(0, CGamePlayerMgr.GetInst().mItemDataAns.totalPer);
                    //확률 처음 값이라서 처리
                    if (mRanItemList.Count == 0)
                    {
                        CRanItem tItem = new CRanItem();
                        tItem.mIndex = CGamePlayerMgr.GetInst().mItemDataAns.item[i].index;
                        tItem.mNum = ran;
                        mRanItemList.Add(tItem);
                    }
                    else
                    {                     
                            // On a clash the number is redrawn and k is set to -1, so the scan
                            // restarts from the first entry and all reserved numbers stay
                            // distinct.
                            for (int k = 0; k < mRanItemList.Count; k++)
                            {
                                if (mRanItemList[k].mNum == ran)
                                {
                                    Debug.Log("중복 : " + ran);
                                    ran = UnityEngine.Random.Range(0, CGamePlayerMgr.GetInst().mItemDataAns.totalPer);
                                    k = -1;
                                    continue;
                                }
                            }

                            CRanItem tItem = new CRanItem();
                            tItem.mIndex = CGamePlayerMgr.GetInst().mItemDataAns.item[i].index;
                            tItem.mNum = ran;
                            mRanItemList.Add(tItem);                       
                    }
                }
            }
        }
        // A draw that no special item reserved leaves mSpIndex at 0 and falls through to the
        // normal rewards.
        int select = UnityEngine.Random.Range(0, CGamePlayerMgr.GetInst().mItemDataAns.totalPer);

        Debug.Log("선택된 번호 : " + select);

        //랜덤돌린 number를 list에서 찾음
        mSpIndex = 0;
        for (int i = 0; i < mRanItemList.Count; i++)
        {
            if (select == mRanItemList[i].mNum)
            {
               
                mSpIndex = mRanItemList[i].mIndex;
                break;
            }
        }

        //number가 sp인지 체크

        
        
        if (mSpIndex != 0)//0이 아니면 sp
        {
            switch (mSpIndex)
            {
                case 3:
                    // Item index 3 also unlocks costume entry 11 in the save data.
                    CGamePlayerMgr.GetInst().mCharacter_CosSaveData.mCosData[11].mIsOpen = true;//우는공주

                    break;
            }
            // Here mitem is indexed by the item index; in the normal branch it is indexed by
            // select_Num.
            mpitem[mBoxIndex].sprite = mitem[mSpIndex];
            mpCount[mBoxIndex].gameObject.SetActive(false);
        }
        else
        {
            //sp 가 아니면 normal을 선택
            mpCount[mBoxIndex].gameObject.SetActive(true);
            // Cases are 0 heal money, 1 cash, and 2 garden experience equal to the current yoga's
            // Value.
            int select_Num = UnityEngine.Random.Range(0, CGamePlayerMgr.GetInst().mItemDataAns.normalPer);

            switch (select_Num)
            {
                case 0:
                    mpCount[mBoxIndex].text = SetText();
                    break;
                case 1:
                    // The int overload excludes the upper bound, so cash is 5 to 10.
                    int getcash = UnityEngine.Random.Range(5, 11);
                    CGamePlayerMgr.GetInst().mCash = CGamePlayerMgr.GetInst().mCash + getcash;
                    mpCount[mBoxIndex].text = " + " + getcash;
                    break;
                case 2:
                    CGamePlayerMgr.GetInst().mGarden.mExp = CGamePlayerMgr.GetInst().mGarden.mExp + CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mpPlayYogaPanel.mIndex].Value;
                    mpCount[mBoxIndex].text = " + " + CGamePlayerMgr.GetInst().mYogaDataAns.Yoga[mpPlayYogaPanel.mIndex].Value;
                    break;
            }

            mpitem[mBoxIndex].sprite = mitem[select_Num];
        }
    }

    public string SetText()
    {
        // The loop below divides by 1000 per step and raises the unit tier; e.g. count 3 at tier 0
        // gives 3000, then value 3 at tier 1, shown as 3.00 plus the tier-1 mType.
        long _Cash1 = CGamePlayerMgr.GetInst().mHeal.mCount * 1000L;//치료비 1000원
        int _Index1 = CGamePlayerMgr.GetInst().mHeal.mIndex;

        float value = _Cash1;
        while (value >= 1000f)
        {
            value /= 1000f;
            _Index1++;
        }

        if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= _Index1)
        {
            mpPlayYogaPanel.mpMainMold.mpMainScene.mpCalculation.Auto_sCale();
        }

        // The unscaled amount is added at the heal's own tier, and 1000 or more there triggers
        // Calculation_High for that tier.
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += _Cash1;

        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
        {
            mpPlayYogaPanel.mpMainMold.mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
        }


        // A tier above 0 gets two decimals and a unit name; otherwise the raw value is returned.
        if (_Index1 > 0)
        {
            return value.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[_Index1].mType;
        }
        else
        {
            return value.ToString();
        }
    }
}

public class CRanItem
{
    public int mIndex;
    /// <summary>
    /// Stays -1 until a drawn number is stored; drawn numbers are never negative.
    /// </summary>
    public int mNum = -1;
}
