using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
public class CUnityAds : MonoBehaviour
{
    public CMainBottomUIMold mpMainBottomUIMold;

    private int mSkillIndex;
    private int mType;

    string android_game_id = "YOUR_ANDROID_GAME_ID";

    string ios_game_id = "YOUR_IOS_GAME_ID";

    string rewarded_video_id = "rewardedVideo";
    readonly bool mTestMode = false; // set this to false when you want to run a real ads campaign


    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
#if UNITY_ANDROID
        Monetization.Initialize(android_game_id, mTestMode);
#elif UNITY_IOS
        Monetization.Initialize(ios_game_id, mTestMode);
#endif
    }

    public void ShowRewardedAd(int tType, int tIndex)
    {
        mSkillIndex = tIndex;
        mType = tType;

        if (Monetization.IsReady(rewarded_video_id))
        {
            ShowAdCallbacks options = new ShowAdCallbacks();
            options.finishCallback = HandleShowResult;
            ShowAdPlacementContent ad = Monetization.GetPlacementContent("rewardedVideo") as ShowAdPlacementContent;
            ad.Show(options);
        }
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (mType == 0)
                {
                    mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.SetAD(mSkillIndex);
                }
                else if (mType == 1)
                {

                    CGamePlayerMgr.GetInst().mCash += 10;
                    if (CGamePlayerMgr.GetInst().mCash >= 0)
                    {
                        PlayerPrefs.SetInt("Cash", CGamePlayerMgr.GetInst().mCash);
                    }



                    mpMainBottomUIMold.mpMainBottomPanel.mpShopPanel.AD_init();
                }
                else if (mType == 2)
                {
                    mpMainBottomUIMold.mpMainBottomPanel.mpYogaPanel.mpNoTouchPanel.SetActive(true);
                    mpMainBottomUIMold.mpMainBottomBtn.mpExitBtn.enabled = false;
                    mpMainBottomUIMold.mpMainScene.mpMainMold.PlayYoga(mSkillIndex);
                    mpMainBottomUIMold.mpMainScene.mpPopUpMold.Close();
                }
                mpMainBottomUIMold.mpMainScene.mpMainMold.mpQuestSystem.Q_AD();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

    }
}
