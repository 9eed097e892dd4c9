using UnityEngine;
using Xunit;

public class YogaTests
{
    [Fact]
    public void Scratch()
    {
        Play.NewGame();
        Play.Mgr.mTotalHealList[1].mCount = 100; Play.Mgr.mCurrentIndex = 1;
        Play.Do("press CMainBottomBtn.OnClickbtn_Buttom 2");
        Play.Do("press CYogaPanel.OnClickbtn_StartYoga 0");
        for (int i = 0; i < 45; i++) Play.Do("touch touch_yoga");
        System.Console.WriteLine(Host.Run("show CPlayYogaPanel"));
        Assert.Equal(45, Play.Mgr.mYogaSaveData[0].mCurrentTap);
        Assert.Equal(90, Play.Mgr.mTotalHealList[1].mCount);
    }
}
