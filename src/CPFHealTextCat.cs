using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The heal a tapped cat gives, floating up over the cat and gone after mLifeTime seconds.
/// </summary>
public class CPFHealTextCat : MonoBehaviour
{
    public Text mpText;

    public float mLifeTime = 1.0f;
    // Local units per second the text rises.
    public float mSpeed = 50.0f;

    private float mTime;

    /// <summary>
    /// Same text as CPFHealText: heal times buff, scaled by 1000 per unit step, e.g. 2,500,000
    /// becomes "2.50" two units above mHeal.mIndex.
    /// </summary>
    void Start()
    {
        float temp = 0;
        temp = CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mHeal.mBuff;

        if (temp >= 1000)
        {
            int cIndex = 0;
            while (temp >= 1000)
            {
                temp = (float)(temp * 0.001);
                cIndex++;
            }

            mpText.text = temp.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex + cIndex].mType;
        }
        else
        {
            mpText.text = temp + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mType;
        }
    }

    void Update()
    {
        mTime += Time.deltaTime;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + mSpeed * Time.deltaTime, transform.localPosition.z);
        if (mTime >= mLifeTime)
        {
            Destroy(gameObject);
        }
    }
}
