using System;
using MainGame;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzScratch
{
    ITestOutputHelper _o; public ZzScratch(ITestOutputHelper o){_o=o;}
    void T(int frames){ for(int i=0;i<frames;i++){ GameHost.Wait(1/60f); var p=GlobalUnit.followCamera.m_target; if(i%3==0) _o.WriteLine($"{Time.time:0.00} pos {p.transform.position.x:0.00},{p.transform.position.y:0.00} v {p.velocity.x:0.0},{p.velocity.y:0.0} link {p.isLinked} {p.linkData.linkPos.x:0.0},{p.linkData.linkPos.y:0.0} L {p.linkData.linkLength:0.0} col {p.isConlision} st {GameManager.instance.eState} sc {GameManager.instance.score:0.0} tok {GameManager.instance.tokenCount} en {GameManager.instance.energyCount} ex {Engine.exceptionCount}"); } }
    [Fact] public void Trace(){
        TestGame.Launch(); _o.WriteLine("idle " + TestGame.IsShown("UI_Idle") + " cam " + (GlobalUnit.followCamera==null) + " ex " + Engine.exceptionCount + " t " + Time.time);
        T(60); GameHost.Down(); T(30); GameHost.Up(); T(18); GameHost.Down(); T(60);
    }
}
