/*
 * Holds the main scene reference and the popups under it, and closes them all together.
 */
using UnityEngine;

public class CPopUpMold : CMold
{
    public CMainScene mpMainScene;
    public CMold[] mpPopupArray;

    public CYogaStart mpYogaStart;
    public CWebToonPanel mpWebToonPanel;

    public CQuestPanel mpQuestPanel;
    

    /// <summary>
    /// Close2 closes each popup and hides this object without the sound effect and base Close that
    /// Close runs.
    /// </summary>
    public void Close2()
    {
        for (int a = 0; a < mpPopupArray.Length; a++)
        {
            mpPopupArray[a].Close();
        }
        gameObject.SetActive(false);
    }

    public override void Close()
    {
        CEffectMgr.GetInst().Play(14);
        for (int a = 0; a < mpPopupArray.Length; a++)
        {
            mpPopupArray[a].Close();
        }
        base.Close();
    }

    public void SetMainScene(CMainScene tpMainScene)
    {
        mpMainScene = tpMainScene;
    }
}
