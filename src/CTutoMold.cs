/*
 * Steps through the tutorial pages in mTutoArray, one visible at a time, with mpPrevBtn hidden on
 * the first page. Finishing the last page stores DataSave as true in PlayerPrefs unless in test
 * mode, closes the tutorial and sets the main scene's mIsLoad.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]

public class CTutoMold : CMold
{
    int mIndex;

    public CMainScene mpMainScene;
    public GameObject[] mTutoArray;
    public GameObject mpPrevBtn;
    //기능 : MainScene설정
    public void SetMainScene(CMainScene tpMainScene)
    {
        mpMainScene = tpMainScene;
    }
    public override void Create()
    {
        mIndex = 0;
        mTutoArray[0].gameObject.SetActive(true);
        mpPrevBtn.SetActive(false);
    }
    public void OnClickbtn_Next()
    {

        // Next on the last page finishes instead of moving, so mIndex never passes
        // mTutoArray.Length - 1.
        if (mIndex < mTutoArray.Length - 1)
        {
            mpPrevBtn.SetActive(true);
            mTutoArray[mIndex].gameObject.SetActive(false);
            mIndex = mIndex + 1;
            mTutoArray[mIndex].gameObject.SetActive(true);
        }
        else
        {
            if (!CGamePlayerMgr.GetInst().mIsTestMode)
            {
                PlayerPrefs.SetString("DataSave", "true");
            }
            mTutoArray[mIndex].gameObject.SetActive(false);
            Close();
            mpMainScene.mIsLoad = true;
        }
    }

    public void OnClickbtn_Prev()
    {
        if (mIndex > 0)
        {
            mTutoArray[mIndex].gameObject.SetActive(false);
            mIndex = mIndex - 1;
            mTutoArray[mIndex].gameObject.SetActive(true);
        }
        if (mIndex <= 0)
        {
            mpPrevBtn.SetActive(false);
        }
    }
}
