/*
 * Debug overlay holding a single text field, text_bttom, looked up from its prefab; its sortOrder
 * of 999 is the highest value set among these dialogs.
 */
using LTGame.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MainGame
{
    public class UI_Debug : BaseUGUI
    {
		public Text text_bttom;
public UI_Debug ()
        {
        	_uiData.uiName = "UI_Debug";
        	_uiData.pkgName = "Assets/data/ui/ui_debug.prefab";
        	_uiData.sortOrder = 999;
            
        }
	
	    protected override void _OnLoaded()
	    {
			_uiSeeker = new UISeeker (_uiData.rootObj.transform);
			text_bttom = _uiSeeker.SeekUI<Text> ("*text_bttom");

	    }

    }
}
