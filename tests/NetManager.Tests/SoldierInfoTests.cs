using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoldierInfoTests : ProbeTest
{
    [Fact]
    public void Explore()
    {
        TestGame.Login();
        SceneShardData.GetInstance().SetInt("SoldierId", 1);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.SoldierCompound);
        TestGame.RunUntil(() => TestGame.Find("SoldierCompoundPanel") != null);
        Engine.RunFrame();
        System.IO.StringWriter sw = new System.IO.StringWriter(); System.Console.SetOut(sw);
        Host.Screen.Show("SoldierCompoundPanel");
        System.IO.File.WriteAllText("/tmp/j2/out.txt", sw.ToString());
    }
}
