/*
 * Builds the game scene in two stages: CreateAll registers events and queues every prefab path
 * into one multi-loader, and once everything is loaded a coroutine creates the audio manager,
 * registers object pools, instantiates the world, light, camera and player, initialises the world
 * and the player's skin and ride, and finally notifies the idle UI. The coroutine yields between
 * most steps so the setup is spread over several frames. ViewUpdate forwards per-frame updates to
 * the player model only after that coroutine has created and initialised it, so it can be called
 * every frame from the start.
 */
using System.Collections;

using AudioData;
using LTGame;
using LTGame.Res;
using UnityEngine;
using MainGame;

namespace MainGame
{
    class ViewGame
    {
        #region 加载路径

        //场景相关
        private const string WORLD_PATH = "Assets/data/prefab/world.prefab";

        // 灯光相关
        private const string LIGHT_PATH = "Assets/data/prefab/light.prefab";

        // 镜头相关
        private const string CAMERA_PATH = "Assets/data/prefab/fcamera.prefab";

        // 主角
        private const string PLAYER_PATH = "Assets/data/prefab/player.prefab";

        // 金币
        private const string COIN_PATH = "Assets/data/prefab/items/coin.prefab";

        // 体力
        private const string ENERGY_PATH = "Assets/data/prefab/items/energy.prefab";

        // 赛跑鱼
        private const string RACE_FISH = "Assets/data/prefab/items/raceFish0{0}.prefab";

        // 下层楼刺
        private const string DOWN_STICK_PATH = "Assets/data/prefab/[floors]/downStick_0{0}.prefab";
        // 下层楼刺个数
        private const int DOWN_COUNT = 5;

        // 上层楼刺
        private const string UP_STICK_PATH = "Assets/data/prefab/[floors]/upStick_0{0}.prefab";
        // 上层楼刺个数
        private const int UP_COUNT = 5;

        // 水草
        private const string BG_PLANTS_PATH = "Assets/data/prefab/[bg]/water_plants.prefab";

        // 楼地面
        private const string BG_GROUND_PATH = "Assets/data/prefab/[bg]/ground_01.prefab";

        // 猎狩
        private const string LIEHEN_PATH = "Assets/data/prefab/items/liehen.prefab";

        // 普通的鱼
        private const string YU_PATH = "Assets/data/prefab/items/yu_0{0}.prefab";

        // 大鱼
        private const string BIG_FISH_PATH = "Assets/data/prefab/items/bigFish.prefab";

        // 鲇子鱼
        private const string CHENCHUAN_PATH = "Assets/data/prefab/items/chenchuan.prefab";

        // 远景
        private const string BG_FAR = "Assets/data/prefab/[bg]/yuanjing01.prefab";

        // 沙丘
        private const string SHAQIU01_PATH = "Assets/data/prefab/[bg]/shaqiu_01.prefab";
        // 沙丘
        private const string SHAQIU_PATH = "Assets/data/prefab/[bg]/shaqiu.prefab";

        // 吃金币
        private const string EAT_COIN = "Assets/data/prefab/items/cjb.prefab";
        // 吃鱼
        private const string EAT_FISH = "Assets/data/prefab/items/dise.prefab";
        // 线圈
        private const string PORTAL_PATH = "Assets/data/prefab/items/portal.prefab";

        // 宝箱
        private const string CHEST_PATH = "Assets/data/prefab/items/baoxiang_ani.prefab";

        #endregion

        /// <summary>
        /// Stays null until the last steps of _LoadAllEnumerator, which ViewUpdate relies on to
        /// skip updates while loading.
        /// </summary>
        private ModelPlayer _player;

        private LTEventContainer _eventContainer;

        public ViewGame()
        {
            _eventContainer = new LTEventContainer();
        }

        public void CreateAll()
        {
            _eventContainer.RegistAll();

            // Every path queued here is fetched again by the same string in _LoadAllEnumerator, so
            // the paths and loop ranges must stay in step between the two methods.
            LTMultiLoader l = new LTMultiLoader();
            // 添加基本对象
            l.AddLoadData(WORLD_PATH);
            l.AddLoadData(LIGHT_PATH);
            l.AddLoadData(CAMERA_PATH);
            l.AddLoadData(PLAYER_PATH);
            l.AddLoadData(COIN_PATH);

            //背景相关
            l.AddLoadData(BG_PLANTS_PATH);
            l.AddLoadData(BG_GROUND_PATH);

            //猎狩
            l.AddLoadData(LIEHEN_PATH);

            // 体力
            l.AddLoadData(ENERGY_PATH);

            // 赛跑鱼
            for (int i = 0; i < 3; i++)
            {
                // i + 1 fills the {0} after the literal 0, giving raceFish01 to raceFish03.
                l.AddLoadData(string.Format(RACE_FISH, i + 1));
            }

            // 鲇鱼
            l.AddLoadData(CHENCHUAN_PATH);

            // 大鱼
            l.AddLoadData(BIG_FISH_PATH);

            // 远景相关
            l.AddLoadData(BG_FAR);
            // 沙丘
            l.AddLoadData(SHAQIU_PATH);
            l.AddLoadData(SHAQIU01_PATH);

            // 吃金币
            l.AddLoadData(EAT_COIN);
            // 吃鱼
            l.AddLoadData(EAT_FISH);
            l.AddLoadData(PORTAL_PATH);

            // 鱼
            for (int i = 1; i <= 2; i++)
            {
                // Here i already starts at 1, giving yu_01 and yu_02.
                l.AddLoadData(string.Format(YU_PATH, i));
            }

            // 下层楼刺
            for (int i = 0; i < DOWN_COUNT; i++)
            {
                // DOWN_COUNT 5 yields downStick_01 to downStick_05; the up sticks below follow the
                // same scheme with UP_COUNT.
                l.AddLoadData(string.Format(DOWN_STICK_PATH, i + 1));
            }

            // 上层楼刺
            for (int i = 0; i < UP_COUNT; i++)
            {
                l.AddLoadData(string.Format(UP_STICK_PATH, i + 1));
            }

            // _OnAllLoaded receives this same loader, from which the coroutine reads every object
            // by path.
            l.StartLoad(_OnAllLoaded);
        }

        private void _OnAllLoaded(LTMultiLoader l)
        {
            // ViewGame is not a MonoBehaviour, so the setup coroutine runs on the MonoHelper
            // singleton instead.
            MonoSingleton<MonoHelper>.instance.StartCoroutine(_LoadAllEnumerator(l));
        }

        private IEnumerator _LoadAllEnumerator(LTMultiLoader l)
        {
            // Each bare yield return null defers the rest to the next frame.
            yield return null;
            GlobalUnit.audioManager = new AudioManager();
            // InitConfig and InitObj must both run before PreloadAudios, which takes the integer
            // ids listed below.
            GlobalUnit.audioManager.InitConfig(ConfigManager.instance.GetConfig<AutoGen.AudioStencilConfig>());
            GlobalUnit.audioManager.InitObj();
            yield return null;
            GlobalUnit.audioManager.PreloadAudios(new int[]
            {
                // 背景
                7200000, 7200001,
                // 皮肤
                7200004,
                // 游戏开始
                7200011,
                // 赛跑鱼
                7200010,
                // 拿金币
                7200009,
                // 拿体力
                7200019,
                // 宝箱触发
                7200018,
                // 大鱼死亡
                7200015,
                // 赛跑鱼死亡
                7200017,
                // 鲇子鱼
                7200020,
                // 成就
                7200012,
                // 受击
                7200021,
                // 水花
                7200014,
                // tnt
                7200013,
                // 额外赛跑
                7200016,
                // 死亡
                7200039,
            });
            yield return null;

            #region 各种对象池工作
            // The world is instantiated first so its controller exists, but it is initialised only
            // near the end, after the player and all pools are ready.
            WorldController worldController = l.GetInstance(WORLD_PATH).GetComponent<WorldController>();

            for (int i = 0; i < DOWN_COUNT; i++)
            {
                string cacheName = string.Format(DOWN_STICK_PATH, i + 1);
                GameObject cacheDownStick = l.GetObj(cacheName) as GameObject;
                // Stick materials are merged through the shared material cache before each stick
                // is registered as a pool, so all stick variants end up on shared material
                // objects.
                LTMatShareHelper.instance.CacheAndReplaceMat(cacheDownStick);
                AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(cacheDownStick.name, cacheDownStick, 3, 5));
                yield return null;
            }

            for (int i = 0; i < UP_COUNT; i++)
            {
                GameObject cacheUpStick = l.GetObj(string.Format(UP_STICK_PATH, i + 1)) as GameObject;
                LTMatShareHelper.instance.CacheAndReplaceMat(cacheUpStick);
                AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(cacheUpStick.name, cacheUpStick, 10, 20));
                yield return null;
            }

            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(BG_GROUND_PATH) as GameObject, 2, 4));
            yield return null;
            // 吃金币
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(EAT_COIN) as GameObject, 1, 1));
            // 吃鱼
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(EAT_FISH) as GameObject, 1, 1));
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(PORTAL_PATH) as GameObject, 2, 4));
            yield return null;
            // This pool is given the string plants as its first argument instead of the object's
            // name.
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData("plants", l.GetObj(BG_PLANTS_PATH) as GameObject, 2, 2));
            yield return null;
            #endregion

            #region 灯光相关
            // 灯光
            l.GetInstance(LIGHT_PATH);
            #endregion

            //生成镜头
            GlobalUnit.followCamera = l.GetInstance(CAMERA_PATH).GetComponent<FollowCamera>();

            //生成主角
            var obj = l.GetInstance(PLAYER_PATH);
            PlayerController playerController = obj.GetComponent<PlayerController>();
            // The player is placed at height 7.5 above the origin and becomes the camera target
            // before any pool that needs its transform is set up.
            playerController.transform.position = new Vector3(0, 7.5f, 0);
            GlobalUnit.followCamera.m_target = playerController;
            yield return null;

            //generate far view
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(BG_FAR) as GameObject, 2, 2));
            yield return null;
            //generate far view
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(SHAQIU_PATH) as GameObject, 2, 2));
            yield return null;
            //generate far view
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(SHAQIU01_PATH) as GameObject, 2, 2));
            yield return null;

            //生成金币
            GameCoin gameCoin = (l.GetObj(COIN_PATH) as GameObject).GetComponent<GameCoin>();
            // Coins, energy, ordinary fish and race fish get the player transform assigned before
            // they are handed to their pools, which is why the player must be created above first.
            gameCoin.targetPlayer = playerController.transform;
            //存入对象池
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(gameCoin.gameObject, 10, 10));
            yield return null;

            //生成体力
            GameCoin gameEnergy = (l.GetObj(ENERGY_PATH) as GameObject).GetComponent<GameCoin>();
            gameEnergy.targetPlayer = playerController.transform;
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(gameEnergy.gameObject, 10, 10));
            yield return null;

            //生成猎狩
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(LIEHEN_PATH) as GameObject, 2, 4));
            yield return null;

            //普通鱼
            for (int i = 1; i <= 2; i++)
            {
                // No yield inside this loop, so both fish pools are registered in the same frame;
                // the race fish loop below works the same way.
                FishObj yu = (l.GetObj(string.Format(YU_PATH, i)) as GameObject).GetComponent<FishObj>();
                yu._playerObj = playerController.transform;
                AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(yu.gameObject, 2, 10));
            }

            //大鱼
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(BIG_FISH_PATH) as GameObject, 2, 2));
            yield return null;

            //赛跑鱼
            for (int i = 0; i < 3; i++)
            {
                GameRaceFish f = (l.GetObj(string.Format(RACE_FISH, 1 + i)) as GameObject).GetComponent<GameRaceFish>();
                f.playerTrans = playerController.transform;
                AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(f.gameObject, 1, 1));
            }
            yield return null;

            //鲇子鱼
            AlnoLorObjPool.instance.AddObjPool(new AlnoLorObjPollData(l.GetObj(CHENCHUAN_PATH) as GameObject, 1, 1));
            yield return null;

            // The world controller needs the player transform before Init, and CreateFirstFloor
            // only runs after Init.
            worldController.player = playerController.transform;
            worldController.Init();
            //生成第一段
            worldController.CreateFirstFloor();

            yield return null;

            #region 皮肤和鞋子
            // 换成当前人物皮肤
            playerController.isMainPlayer = true;
            // The skin comes from the shop's current choice and the ride from the ride manager,
            // and the ride is loaded only after the frame that loaded the skin has ended.
            playerController.LoadPlayer(ShopManager.instance.currentPlayer);
            yield return new WaitForEndOfFrame();
            playerController.LoadRide(RideManager.instance.currentRide);
            yield return new WaitForFixedUpdate();
            #endregion

            // The model is created and initialised a fixed-update step apart; until isInited is
            // true, ViewUpdate does nothing.
            _player = new ModelPlayer(playerController);
            yield return new WaitForFixedUpdate();

            _player.Init();
            yield return null;
            // Sent last, once the player model is initialised.
            LTEventCenter.SendNotify("OPEN_IDLE_UI");
        }

        public void ViewUpdate()
        {
            // Covers both the loading period, when _player is null, and the time before its Init
            // completes.
            if (_player == null || !_player.isInited) return;
            _player.Update();
        }
    }
}
