using Xunit;
using MainGame;
using LTGame;
public class ChestDebugTmp {
    [Fact]
    public void Dbg() {
        TestGame.Launch();
        ChestManager.instance.AddChest(EChestType.NORMAL);
        var item = ChestManager.instance.GetShopItem(0);
        LTEventCenter.SendNotifyObj("OPEN_UI_ChestDetail", item);
        GameHost.Wait(0.1f);
        System.Console.WriteLine(GameHost.Show());
        System.Console.WriteLine(GameHost.Click("UI_ChestDetail/img_bg/*btn_start"));
        System.Console.WriteLine(item.chestData.state);
        GameHost.Wait(0.1f);
        System.Console.WriteLine(GameHost.Show());
    }
}
