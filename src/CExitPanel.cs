/*
 * Sets the title and body text from the current language's popup text row when Create runs, and
 * quits the application when the exit button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CExitPanel : CMold
{
    public Text mpTitle;
    public Text mpContent;

    public override void Create()
    {
        mpTitle.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[32];
        mpContent.text = CGamePlayerMgr.GetInst().mPopup_Language.language[CGamePlayerMgr.GetInst().mLanguageType].Data[33];
    }

    public void OnClickbtn_Exit()
    {
        Application.Quit();
    }
}
