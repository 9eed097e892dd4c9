using UnityEngine;
using Xunit;

public class YogaTests
{
    [Fact]
    public void Scratch()
    {
        Play.NewGame();
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2", "press CYogaPanel.OnClickbtn_StartYoga 0", "press CYogaStart.OnClickbtn_ToKen");
        System.Console.WriteLine("A " + Play.Mgr.mTotalHealList[0].mCount + " " + Play.Mgr.mTotalHealList[1].mCount);
        for (int i = 0; i < 100; i++) Play.Do("touch touch_yoga");
        System.Console.WriteLine("B " + Play.Mgr.mTotalHealList[0].mCount + " " + Play.Mgr.mTotalHealList[1].mCount);
        Play.Do("wait 8");
        System.Console.WriteLine("C " + Play.Mgr.mTotalHealList[0].mCount + " " + Play.Mgr.mTotalHealList[1].mCount + " box " + Host.Find<CYogaClearPanel>().mIsBox);
        Play.Do("press CPlayYogaPanel.OnClickbtn_ClearOK");
        System.Console.WriteLine("D " + Play.Mgr.mTotalHealList[0].mCount + " " + Play.Mgr.mTotalHealList[1].mCount);
        System.Console.WriteLine(Host.Run("show TotalHeal"));
    }
}
