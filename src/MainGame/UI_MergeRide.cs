/*
 * Shows a ride's 3D model inside a dialog. When shown, it loads cacheData.modelPath
 * asynchronously, instantiates the model under img_icon with cacheData's position, rotation and
 * scale, and plays its idle animation. Hiding destroys the instance. cacheData must be set before
 * showing.
 */
using System;
using LTGame;
using LTGame.Res;
using LTGame.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MainGame
{
    public class UI_MergeRide : BaseUGUI
    {
        public const string OPEN_ID = "OPEN_UI_MergeRide";
        public const string CLOSE_ID = "CLOSE_UI_MergeRide";

		public Image bg;
		public Image img_icon;
		public Button btn_ok;
        public Action onClick_btn_ok;
	    
	    public UI_MergeRide ()
        {
        	_uiData.uiName = "UI_MergeRide";
        	_uiData.pkgName = "Assets/data/ui/ui_mergeRide.prefab";
        }

		protected override void _OnLoaded()
	    {
			_uiSeeker = new UISeeker (_uiData.rootObj.transform);
			bg = _uiSeeker.SeekUI<Image> ("*bg");
			img_icon = _uiSeeker.SeekUI<Image> ("*img_icon");
			btn_ok = _uiSeeker.SeekUI<Button> ("*btn_ok");
			btn_ok.onClick.AddListener (delegate {
				if (onClick_btn_ok != null) {
					onClick_btn_ok ();
				}
			});
	    }
	    
        //缓存对象
	    public RideData cacheData;
        /// <summary>
        /// The model instance owned by this dialog; it is replaced on each successful load and
        /// destroyed on hide.
        /// </summary>
        private GameObject _cacheObj;

		protected override void _OnShowed()
		{
			base._OnShowed();

			LTABLoader.instance.LoadDataAsync(cacheData.modelPath, (result, obj) =>
			{
				// A dialog hidden before the load ends takes no model.
				if (!isShowing)
				{
					return;
				}
				if (result)
				{
					// Any previous instance is destroyed first, so repeated shows keep a single
					// model.
					if (_cacheObj != null)
					{
						UnityEngine.Object.Destroy(_cacheObj);
					}
					_cacheObj = UnityEngine.Object.Instantiate(obj) as GameObject;
					
					//去除effect
					var list = _cacheObj.GetComponentsInChildren<LTMarkObj>();
					// Children whose mark string is "effect" are disabled, so only the model
					// itself is displayed.
					foreach (var markObj in list)
					{
						if (markObj.markStr == "effect")
						{
							markObj.gameObject.SetActive(false);
						}
					}
					
					_cacheObj.transform.SetParent(img_icon.transform);
					_cacheObj.transform.localPosition = cacheData.position;
					_cacheObj.transform.localRotation = Quaternion.Euler(cacheData.rotation);
					_cacheObj.transform.localScale = cacheData.scale;
					// The prefab needs an Animation component on its root; without one,
					// GetComponent returns null and this call throws.
					_cacheObj.GetComponent<Animation>().Play("idle");
					
					GameObjectEx.SetLayerEx(_cacheObj, 5);
				}
				else
				{
					Debug.LogError("加载失败");
				}
			});
		}

		protected override void _OnHidden()
		{
			base._OnHidden();
			UnityEngine.Object.Destroy(_cacheObj);
		}
    }
}
