/*
 * First stage. On entry it starts the logo playback through the UI root and immediately requests
 * the main stage. BaseStage carries out that switch on the next running tick, without waiting for
 * the logo callback.
 */
using LTGame;
using LTGame.Res;
using LTGame.UI;
using UnityEngine;

namespace MainGame.Stage
{
    /// <summary>
    /// 初始化阶段
    /// </summary>
    class Stage_Init : BaseStage
    {
        public Stage_Init(MainLogic owner) : base(EStageType.INIT, owner)
        {

        }
        

       
        /// <summary>
        /// 下载地址根目录
        /// </summary>
        private string _downloadUrl
        {
            get
            {
                // Resource root for the current platform's folder.
                return $"http://203.0.113.75/res/pulljump/{_platformIdentify}/";
            }
        }
        /// <summary>
        /// 平台标记
        /// </summary>
        private string _platformIdentify
        {
            get
            {
                // The Windows editor maps to the PC folder; any other platform, including other
                // editors, yields "NA".
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return LTResCommon.Path_Android;
                    case RuntimePlatform.IPhonePlayer:
                        return LTResCommon.Path_IOS;
                    case RuntimePlatform.WindowsEditor:
                        return LTResCommon.Path_PC;
                    default:
                        return "NA";
                }
            }
        }
        /// <summary>
        /// 版本文件下载地址
        /// </summary>
        private string _versionUrl
        {
            get
            {
                // Version file URL: the resource root followed by the local version file name.
                return $"{_downloadUrl}" + $"{LTResCommon.localVersionName}";
            }
        }
        private LTLocalVersion _serverCacherVersion;
        protected override void FollowEvent()
        {

        }

        public override void OnEnter(BaseState exitState, object param)
        {
            base.OnEnter(exitState, param);
            _StartRealLoad();
            // Set after base.OnEnter, which resets _nextStage to NONE, so this request is not
            // cleared.
            _nextStage = EStageType.MAIN;
            return;
        }

        private void _StartRealLoad()
        {
            UIRoot.instance.StartPlayLogo(_OnLogoPlayed);
        }
        private void _OnLogoPlayed()
        {
        }
    }
}
