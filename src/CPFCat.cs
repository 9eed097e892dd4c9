using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wandering cat that CatPanel puts on the main screen and moves every 3 s. Tapping it is worth
/// one tap of heal, shown by a CPFHealTextCat over the cat.
/// </summary>
public class CPFCat : MonoBehaviour
{
    public CMainScene mpMainScene;

    public Image mpBody;
    public Image mpEye1;
    public Image mpEye2;
    public Image mpTail;

    /// <summary>
    /// tPos is a local position in CatPanel, the panel the cat is made under.
    /// </summary>
    public void SetPos(Vector3 tPos)
    {
        transform.localPosition = tPos;
    }

    /// <summary>
    /// Dresses the cat as one of CatPanel's cat kinds.
    /// </summary>
    public void SetImg(Sprite tBody, Sprite tEye1, Sprite tEye2, Sprite tTail)
    {
        mpBody.sprite = tBody;
        mpEye1.sprite = tEye1;
        mpEye2.sprite = tEye2;
        mpTail.sprite = tTail;
    }

    /// <summary>
    /// Adds the heal per tap times the buff at the heal's tier, carrying 1000s up like a tap does,
    /// without counting as a tap for quests or skills.
    /// </summary>
    public void OnClickbtn_Cat()
    {
        CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount += (long)(CGamePlayerMgr.GetInst().mHeal.mCount * CGamePlayerMgr.GetInst().mHeal.mBuff);
        if (CGamePlayerMgr.GetInst().mTotalHealList[CGamePlayerMgr.GetInst().mHeal.mIndex].mCount >= 1000)
        {
            mpMainScene.mpCalculation.Calculation_High(CGamePlayerMgr.GetInst().mHeal.mIndex);
        }

        CPFHealTextCat tHealText = Instantiate(CPFMgr.GetInst().mpPFHealTextCat, transform.parent);
        tHealText.transform.localPosition = transform.localPosition;
        tHealText.transform.localScale = new Vector3(1, 1, 1);
    }
}
