/*
 * Shop panel that fills its rows from the shop table in the current language. It passes purchases
 * to the IAP component and rewarded-ad requests to the ads component, and it runs the ad button's
 * cooldown. AD_init, called by the ads component after a finished cash ad, sets a cooldown of 300
 * and hides the button's price and label. Each AD_Cool call shows the remaining count and lowers
 * it by one; once the count reaches zero, AD_Cool restores the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CShopPanel : CMold
{
    public CMainBottomPanel mpMainBottomPanel;

    public CPublicBarData mpAdData;
    public CPublicBarData[] mpShopData;
    

    public CUnityIAP mpUnityIAP;
    public CUnityAds mpUnityAds;





    public override void Create()
    {
        SetShopDataList();
    }

    /// <summary>
    /// During a cooldown, each call shows the remaining count formatted by TimeChange and then
    /// lowers it by one. The visibility checks change state only when needed.
    /// </summary>
    public void AD_Cool()
    {
        if (CGamePlayerMgr.GetInst().mAD_Cool > 0)
        {

            if (mpAdData.mpBtn.interactable)
            {
                mpAdData.mpBtn.interactable = false;
            }
            if (mpAdData.mpAccount.gameObject.activeInHierarchy)
            {
                mpAdData.mpAccount.gameObject.SetActive(false);
            }
            if (mpAdData.mpAdd.gameObject.activeInHierarchy)
            {
                mpAdData.mpAdd.gameObject.SetActive(false);
            }
            if (!mpAdData.mpCoolTimeText.gameObject.activeInHierarchy)
            {
                mpAdData.mpCoolTimeText.gameObject.SetActive(true);

            }

            mpAdData.mpCoolTimeText.text = mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.TimeChange(CGamePlayerMgr.GetInst().mAD_Cool);
            CGamePlayerMgr.GetInst().mAD_Cool--;


        }
        else if (CGamePlayerMgr.GetInst().mAD_Cool <= 0)
        {
            // At zero or below, the button is re-enabled and the timer text is swapped back for
            // the price and label.
            if (!mpAdData.mpBtn.interactable)
            {
                mpAdData.mpBtn.interactable = true;
            }
            if (mpAdData.mpCoolTimeText.gameObject.activeInHierarchy)
            {
                mpAdData.mpCoolTimeText.gameObject.SetActive(false);
            }
            if (!mpAdData.mpAccount.gameObject.activeInHierarchy)
            {
                mpAdData.mpAccount.gameObject.SetActive(true);
            }
            if (!mpAdData.mpAdd.gameObject.activeInHierarchy)
            {
                mpAdData.mpAdd.gameObject.SetActive(true);
            }


        }
        else
        {
            //error
        }

    }
    public void AD_init()
    {
        // The timer text is not shown here; it appears on the next AD_Cool call.
        CGamePlayerMgr.GetInst().mAD_Cool = 300;
        if (mpAdData.mpBtn.interactable)
        {
            mpAdData.mpBtn.interactable = false;
        }
        if (mpAdData.mpAccount.gameObject.activeInHierarchy)
        {
            mpAdData.mpAccount.gameObject.SetActive(false);
        }
        if (mpAdData.mpAdd.gameObject.activeInHierarchy)
        {
            mpAdData.mpAdd.gameObject.SetActive(false);
        }


    }

    public void OnClickbtn_AD()
    {
        // Type 1 tells the ads component to grant cash and restart this cooldown when the ad
        // finishes.
        mpUnityAds.ShowRewardedAd(1, 0);
    }
    public void OnClickbtn_Buy(int tIndex)
    {


        mpUnityIAP.BuyCash(tIndex);

    }

    public void SetShopDataList()
    {
        // Row i reads shop entry i, so the table needs at least as many entries as there are rows,
        // and each array needs an element for every language index.
        for (int i = 0; i < mpShopData.Length; i++)
        {
            mpShopData[i].mpTitle.text = CGamePlayerMgr.GetInst().mShopDataAns.shop[i].title[CGamePlayerMgr.GetInst().mLanguageType];
            mpShopData[i].mpDec.text = CGamePlayerMgr.GetInst().mShopDataAns.shop[i].dec[CGamePlayerMgr.GetInst().mLanguageType];
            // Language 0 shows the price with thousands separators and a suffix. Other languages
            // show the plain float text.
            if (CGamePlayerMgr.GetInst().mLanguageType == 0)
            {
                mpShopData[i].mpAccount.text = CGamePlayerMgr.GetInst().mShopDataAns.shop[i].Account[CGamePlayerMgr.GetInst().mLanguageType].ToString("#,##0") + "원";
            }
            else
            {
                mpShopData[i].mpAccount.text = CGamePlayerMgr.GetInst().mShopDataAns.shop[i].Account[CGamePlayerMgr.GetInst().mLanguageType].ToString();
            }
            // Every row's add label shares entry 11 of the bottom UI text for the current
            // language.
            mpShopData[i].mpAdd.text = CGamePlayerMgr.GetInst().mMainBottomUI_language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[11];
        }


    }








}
