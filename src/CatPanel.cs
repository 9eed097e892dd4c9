/*
 * Randomly spawns a cat prefab under this panel and moves it to a random preset position every
 * three seconds, until CatMoveStop stops the coroutine and destroys the cat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CatPanel : CMold
{
    public CMainScene mpMainScene;
    public Sprite[] mCatBody;
    public Sprite[] mCatEye1;
    public Sprite[] mCatEye2;
    public Sprite[] mTail;
    public Transform[] mCatPos;
    private Coroutine co_CatMoveStart;
    private CPFCat mpPFCat;
    public override void Create()
    {
        // Integer Range excludes its maximum, so 0 to 9 is drawn and a cat appears in half of all
        // Create calls.
        if(UnityEngine.Random.Range(0,10) < 5)
        {
            mpPFCat = Instantiate(CPFMgr.GetInst().mpPFCat, this.transform);
            mpPFCat.mpMainScene = mpMainScene;
            mpPFCat.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            mpPFCat.SetPos(mCatPos[UnityEngine.Random.Range(0, 5)].localPosition);
            // One shared index from 0 to 3 picks body, eyes and tail, so the parts match.
            int li = UnityEngine.Random.Range(0, 4);
            mpPFCat.SetImg(mCatBody[li], mCatEye1[li], mCatEye2[li], mTail[li]);
            mpPFCat.mpMainScene = mpMainScene;
            co_CatMoveStart = StartCoroutine(CatMove());
        }
    }
    public void CatMoveStop()
    {
        // Both checks cover the case where Create spawned no cat.
        if (co_CatMoveStart != null)
        {
            StopCoroutine(co_CatMoveStart);
        }
        if(mpPFCat != null)
        {
            Destroy(mpPFCat.gameObject);
        }
    }
    IEnumerator CatMove()
    {
        while (mpPFCat != null)
        {
            yield return new WaitForSeconds(3.0f);
            mpPFCat.SetPos(mCatPos[UnityEngine.Random.Range(0, 5)].localPosition);
        }
    }
}
