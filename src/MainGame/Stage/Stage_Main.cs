using LTGame;
using LTGame.Net;
using LTGame.Res;
using LTGame.UI;
using LTGame.Utils;
using UnityEngine;


namespace MainGame.Stage
{
    /// <summary>
    /// 游戏主阶段.
    /// </summary>
    class Stage_Main : BaseStage
    {
        private ViewGame _game;
        public Stage_Main(MainLogic owner) : base(EStageType.MAIN, owner)
        {
            _game = new ViewGame();
            
        }

        protected override void FollowEvent()
        {

        }

        public override void OnEnter(BaseState exitState, object param)
        {
            
            string platform = "0";
#if UNITY_ANDROID
            platform = "1";
#endif
            RGSDK rgsdk = new RGSDK("pulljump",10,platform);
            rgsdk.Init();

            base.OnEnter(exitState, param);
            Debug.Log("游戏启动完成");

            GameServiceHelper.instance.Init();
            ADManager.instance.LoadBanner();
            ADManager.instance.LoadOtherAds();
            
            //实例化签到管理器
            GlobalUnit.signManager = new SignManager();
            ShopManager.instance.InitAll();
            ShopManager.instance.LoadSaveData();
            _game.CreateAll();

            Umeng.Analytics.Start();
            Umeng.Analytics.SetLogEnabled(true);
        }
        public override void OnRuning(object param)
        {
            base.OnRuning(param);
            _game.ViewUpdate();
        }
    }
}
