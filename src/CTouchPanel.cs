using UnityEngine;

/// <summary>
/// The two breathing tap zones over the character: the collider tagged touch_0 is live while
/// breathing in and the one tagged touch_1 while breathing out, as CCharacter switches them.
/// Closing the panel, in rest mode or while a yoga pose plays, takes both away.
/// </summary>
public class CTouchPanel : CMold
{
    public CMainPanel mpMainPanel;

    // Share of the zones' height, from the bottom, that the open bottom bar covers.
    public float mBarRate = 0.3f;

    private BoxCollider2D[] mpTouchArray;
    private Vector2[] mBaseSize;
    private Vector3[] mBasePos;

    public void SetMainPanel(CMainPanel tpMainPanel)
    {
        mpMainPanel = tpMainPanel;
    }

    /// <summary>
    /// The first call finds the zones among the children by tag, index 0 for touch_0 and 1 for
    /// touch_1, and keeps the size and place they were built with; every call then fits them to
    /// the bottom bar. CMainBottomUIMold.EndAni calls it again once the bar has slid.
    /// </summary>
    public override void Create()
    {
        if (mpTouchArray == null)
        {
            mpTouchArray = new BoxCollider2D[2];
            mBaseSize = new Vector2[2];
            mBasePos = new Vector3[2];

            BoxCollider2D[] tColliderArray = GetComponentsInChildren<BoxCollider2D>(true);
            for (int i = 0; i < tColliderArray.Length; i++)
            {
                for (int j = 0; j < mpTouchArray.Length; j++)
                {
                    if (tColliderArray[i].gameObject.tag == "touch_" + j)
                    {
                        mpTouchArray[j] = tColliderArray[i];
                        mBaseSize[j] = tColliderArray[i].size;
                        mBasePos[j] = tColliderArray[i].transform.localPosition;
                    }
                }
            }
        }

        Resize();
    }

    /// <summary>
    /// With the bar open (mState 0) each zone gives up the bottom mBarRate of its height, keeping
    /// its top edge, so the part behind the bar is not a tap on the character; with the bar folded
    /// the zones get their full height back.
    /// </summary>
    public void Resize()
    {
        float tRate = 0;
        if (mpMainPanel.mpMainMold.mpMainScene.mpMainBottomUIMold.mState == 0)
        {
            tRate = mBarRate;
        }

        for (int i = 0; i < mpTouchArray.Length; i++)
        {
            if (mpTouchArray[i] != null)
            {
                mpTouchArray[i].size = new Vector2(mBaseSize[i].x, mBaseSize[i].y * (1 - tRate));
                mpTouchArray[i].transform.localPosition = new Vector3(mBasePos[i].x, mBasePos[i].y + mBaseSize[i].y * tRate / 2, mBasePos[i].z);
            }
        }
    }

    /// <summary>
    /// Makes zone tIndex (0 breathing in, 1 breathing out) take taps.
    /// </summary>
    public void TouchPanelEnabledTrue(int tIndex)
    {
        mpTouchArray[tIndex].enabled = true;
    }

    public void TouchPanelEnabledFalse(int tIndex)
    {
        mpTouchArray[tIndex].enabled = false;
    }
}
