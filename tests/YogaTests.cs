using UnityEngine;
using Xunit;

public class YogaTests
{
    [Fact]
    public void Scratch()
    {
        Play.NewGame();
        Play.Mgr.mYogaDataAns.Yoga[0].Per = 100;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_StartYoga 0", "press CYogaStart.OnClickbtn_ToKen");
        for (int i = 0; i < 100; i++) Play.Do("touch touch_yoga");
        Play.Do("wait 8");
        System.Console.WriteLine("C box " + Host.Find<CYogaClearPanel>().mIsBox);
        Play.Do("press CPlayYogaPanel.OnClickbtn_ClearOK");
        System.Console.WriteLine("D " + Host.Find<CPlayYogaPanel>().gameObject.activeSelf + " " + Host.Find<CBoxPanel>().gameObject.activeInHierarchy);
        System.Console.WriteLine(Host.Run("show CPlayYogaPanel"));
    }
}
