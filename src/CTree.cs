using UnityEngine;

/// <summary>
/// A garden tree on the main panel. mpCTree_ holds one object per growth stage; mCurrentIndex is
/// the stage shown, whose gold hearts CMainPanel grows. mpAnimator plays the "TreeN_s" stage
/// change that CGardenPanel triggers.
/// </summary>
public class CTree : MonoBehaviour
{
    public int mCurrentIndex;
    public Animator mpAnimator;
    public CTree_[] mpCTree_;
}
