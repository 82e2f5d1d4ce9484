using System.Linq;
using MainGame;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzRunScratch
{
    ITestOutputHelper _o; public ZzRunScratch(ITestOutputHelper o){_o=o;}
    [Fact] public void Trace(){
        TestGame.Launch();
        _o.WriteLine("t " + Time.time + " ex " + Engine.exceptionCount + " shown " + string.Join(",", LTGame.UI.UIManager.instance.shownUIs.Select(u => u.uiName)) + " cam " + (GlobalUnit.followCamera != null));
        GameHost.Down(); GameHost.Wait(1/60f);
        _o.WriteLine("t " + Time.time + " st " + GameManager.instance.eState + " player " + GlobalUnit.followCamera.m_target.transform.position);
    }
}
