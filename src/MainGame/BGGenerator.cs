/*
 * Spawns scenery for each world column from pooled objects, all under one "bg" container. Three
 * countdowns decide when ground with plants, the far background and the shaqiu piece appear, each
 * placed at a fixed offset from the column index. Reset hands every child back through
 * ClearUseQueue, and Init then restarts the countdowns, so the next shaqiu uses "shaqiu_01" again.
 */
using UnityEngine;
using LTGame;

namespace MainGame
{
	class BGGenerator
	{
		private Transform _parent;
		private GameObject _bgObj;
		private int _bgSkipIndex;
		private int _bgFarSkipIndex;
		private int _bgShaqiuIndex;
		private bool _isShaqiuFirst;
		
		public BGGenerator(Transform parent)
		{
			_parent = parent;

			_bgObj = new GameObject("bg");
			_bgObj.transform.parent = _parent;
		}

		public void Init()
		{
			_bgSkipIndex = 0;
			_bgFarSkipIndex = 0;
			_bgShaqiuIndex = 0;
			_isShaqiuFirst = true;
		}

		public void Reset()
		{
			// Always reads child 0, so the loop ends only as ClearUseQueue takes children out of
			// this container.
			while (_bgObj.transform.childCount > 0)
			{
				AlnoLorObjPool.instance.ClearUseQueue(_bgObj.transform.GetChild(0).name);
			}

			Init();
		}

		public void GenBg(int index)
		{
			// Countdowns of 39, 119 and 79 mean ground every 40 columns, 20 ahead of the column
			// (column 0 gives x=20, column 40 gives x=60), far background every 120 at +40, and
			// shaqiu every 80 at the column itself.
			if (_bgSkipIndex == 0)
			{
				_bgSkipIndex = 39;
				GenGround(index + 20);
			}
			else
			{
				_bgSkipIndex--;
			}

			if (_bgFarSkipIndex == 0)
			{
				_bgFarSkipIndex = 119;

				GenBGFar(index + 40);
			}
			else
			{
				_bgFarSkipIndex--;
			}

			if (_bgShaqiuIndex == 0)
			{
				_bgShaqiuIndex = 79;

				GenShaqiu(index);
			}
			else
			{
				_bgShaqiuIndex--;
			}
		}

		public void GenShaqiu(int index)
		{
			string name = _isShaqiuFirst ? "shaqiu_01" : "shaqiu";
			_isShaqiuFirst = false;

			GameObject bgObj = AlnoLorObjPool.instance.GetObj(name);
			bgObj.transform.SetParent(_bgObj.transform);
			bgObj.transform.position = new Vector3(index, 0, 0);
			bgObj.SetActive(true);
		}

		public void GenBGFar(int index)
		{
			string name = "yuanjing01";

			GameObject bgObj = AlnoLorObjPool.instance.GetObj(name);
			bgObj.transform.SetParent(_bgObj.transform);
			bgObj.transform.position = new Vector3(index, -2, 13);
			bgObj.SetActive(true);
		}

		public void GenGround(int index)
		{
			// The format always yields "ground_01".
			string name = string.Format("ground_0{0}", 1);

			GameObject bgObj = AlnoLorObjPool.instance.GetObj(name);
			bgObj.transform.SetParent(_bgObj.transform);
			bgObj.transform.position = new Vector3(index, 0, 0);
			bgObj.SetActive(true);

			GameObject plantsObj = AlnoLorObjPool.instance.GetObj("plants");
			plantsObj.transform.SetParent(_bgObj.transform);
			plantsObj.transform.position = new Vector3(index, 0, 0);
			plantsObj.SetActive(true);
		}
	}
}
