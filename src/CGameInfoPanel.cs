/*
 * Shows the player's per-second heal and cash from the shared player manager on every frame.
 * Per-second heal is divided by 1000 up to twice, and each division moves the unit label in
 * mTotalHealList one entry up from mSecHeal.mIndex. Cash is printed with thousands separators.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGameInfoPanel : MonoBehaviour
{
    public CMainBottomPanel mpMainBottomPanel;
    public Text mpTapHeal;
    public Text mpSecondsHeal;
    public Text mpCash;

    void Update()
    {
        if (CGamePlayerMgr.GetInst().mTotalHealList != null && CGamePlayerMgr.GetInst().mTotalHealList.Length > 0)
        {
            // Counts of 1000 or more are divided by 1000 before display. For example, 2,500,000
            // becomes 2500 and then 2.50, shown with the mType of the entry two above
            // mSecHeal.mIndex.
            if (CGamePlayerMgr.GetInst().mSecHeal.mCount >= 1000)
            {
                float tSecCount = (float)(CGamePlayerMgr.GetInst().mSecHeal.mCount * 0.001);

                // Auto_sCale is called once index + 2 reaches the last index of mTotalHealList.
                if (CGamePlayerMgr.GetInst().mTotalHealList.Length - 1 <= CGamePlayerMgr.GetInst().mSecHeal.mIndex + 2)
                {
                    mpMainBottomPanel.mpMainBottomUIMold.mpMainScene.mpCalculation.Auto_sCale();
                }

                if (tSecCount >= 1000)
                {
                    tSecCount = (float)(tSecCount * 0.001);
                    mpSecondsHeal.text = (tSecCount).ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mSecHeal.mIndex + 2].mType;
                }
                else
                {
                    mpSecondsHeal.text = (tSecCount).ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mSecHeal.mIndex + 1].mType;
                }
            }
            else
            {
                mpSecondsHeal.text = CGamePlayerMgr.GetInst().mSecHeal.mCount.ToString() + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mSecHeal.mIndex].mType;
            }
        }
        mpCash.text = CGamePlayerMgr.GetInst().mCash.ToString("#,##0");
    }
}
