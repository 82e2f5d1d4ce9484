/*
 * Lays ceiling and floor sticks from SampleStickData segments, with separate cursors for the up
 * and down lists so each side can finish its segment at a different time. GenSticks keeps emitting
 * sticks on a side until the last placed x reaches the column index. When a side runs out of
 * items, it shifts its x offset by the last item's x and goes on with a randomly chosen segment.
 * _levelData and each segment's lists must be non-empty. Reset hands the sticks back to the pool,
 * and Init rewinds both sides to segment 0 at x=0.
 */
using UnityEngine;
using LTGame;

namespace MainGame
{
	internal class LevelGenerator
	{
		private Transform _parent;
		private GameObject _upObj;
		private GameObject _downObj;
		private int _dropSkipIndex = 5;
		private int _downSkipIndex = 0;
		private int _lastDownIndex = 0;
		private int _lastUpIndex = 0;

		private const float CURVE_SCALE = 100f;

		private SampleStickData[] _levelData;

		int _lastUseUpIndex;
		float _lastUpX;
		float _startUpX;

		int _lastUseDownIndex;
		float _lastDownX;
		float _startDownX;

		int _useLevelUpIndex;
		int _useLevelDownIndex;

		public LevelGenerator(Transform parent, SampleStickData[] levelData)
		{
			_parent = parent;
			_levelData = levelData;

			_upObj = new GameObject("up");
			_upObj.transform.parent = _parent;

			_downObj = new GameObject("down");
			_downObj.transform.parent = _parent;
		}

		public void Init()
		{
			_lastUseUpIndex = 0;
			_lastUseDownIndex = 0;
			_lastUpX = 0;
			_lastDownX = 0;
			_useLevelUpIndex = 0;
			_useLevelDownIndex = 0;
			_startUpX = 0;
			_startDownX = 0;
			_lastUpIndex = 0;
			_lastDownIndex = 0;
		}

		public void Reset()
		{
			while (_upObj.transform.childCount > 0)
			{
				AlnoLorObjPool.instance.ClearUseQueue(_upObj.transform.GetChild(0).name);
			}

			while (_downObj.transform.childCount > 0)
			{
				AlnoLorObjPool.instance.ClearUseQueue(_downObj.transform.GetChild(0).name);
			}

			Init();
		}

		public void GenSticks(int index)
		{
			// One random pick per call: if both sides finish a segment in the same call, they move
			// to the same next segment.
			int nextLevelIndex = UnityEngine.Random.Range(0, _levelData.Length);
			var currentLevelUp = _levelData[_useLevelUpIndex];
			var currentLevelDown = _levelData[_useLevelDownIndex];

			while (_lastUpX < index)
			{
				SampleStickItemData dataItem = currentLevelUp.upList[_lastUpIndex];

				GameObject tempStick = AlnoLorObjPool.instance.GetObj(string.Format("upStick_0{0}", dataItem.stickIndex));
				tempStick.transform.SetParent(_upObj.transform);
				// Item positions are relative to their segment, and the side's offset moves them
				// along x.
				tempStick.transform.position = dataItem.position + new Vector3(_startUpX, 0, 0);
				tempStick.SetActive(true);

				_lastUpIndex++;

				if (_lastUpIndex >= currentLevelUp.upList.Length)
				{
					// Example: a segment ending with an item at x=30 under offset 0 gives a new
					// offset of 30, so an item at x=2 in the next segment lands at 32.
					_startUpX = dataItem.position.x + _startUpX;
					_useLevelUpIndex = nextLevelIndex;
					currentLevelUp = _levelData[_useLevelUpIndex];
					_lastUpIndex = 0;
				}

				// The loop stops only once a stick lands at or past index, so a side can run a
				// little ahead of the column.
				_lastUpX = tempStick.transform.position.x;
			}


			while (_lastDownX < index)
			{
				SampleStickItemData dataItem = currentLevelDown.downList[_lastDownIndex];

				GameObject tempStick = AlnoLorObjPool.instance.GetObj(string.Format("downStick_0{0}", dataItem.stickIndex));
				tempStick.transform.SetParent(_downObj.transform);
				tempStick.transform.position = dataItem.position + new Vector3(_startDownX, 0, 0);
				tempStick.SetActive(true);

				_lastDownIndex++;
				if (_lastDownIndex >= currentLevelDown.downList.Length)
				{
					_startDownX = dataItem.position.x + _startDownX;
					_useLevelDownIndex = nextLevelIndex;
					currentLevelDown = _levelData[_useLevelDownIndex];
					_lastDownIndex = 0;
				}
				_lastDownX = tempStick.transform.position.x;
			}
		}
	}
}
