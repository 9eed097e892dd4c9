/*
 * On start, shows the heal count times its buff as text, scaled into units of the total heal list;
 * it can also destroy its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPFHealText : MonoBehaviour
{
    public Text mpText;
    void Start()
    {
        float temp = 0;
        temp = CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mHeal.mBuff ;

        // Each division by 1000 moves one unit up from mHeal.mIndex: 2500 shows as 2.50 with the
        // next unit's type.
        if(temp >= 1000)
        {
            int cIndex = 0;
            while(temp >= 1000)
            {
                temp = (float)(temp * 0.001);
                cIndex++;
            }
            
            mpText.text = temp.ToString("##0.00") + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex + cIndex].mType; 
        }
        else{
            mpText.text = temp + " " + CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex ].mType; 
        }
    }
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
