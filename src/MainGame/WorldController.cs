/*
 * Drives endless world generation. Awake sets the static instance and builds a "normalObj"
 * container shared by the level, item and background generators. CreateFirstFloor lays an opening
 * stretch, and then LateUpdate adds one column whenever the player comes within 20 units of the
 * generated edge. Reset clears all three generators and rebuilds the first floor. The reward scene
 * hides that container and shows a randomly chosen prefab, which SwitchToNormal destroys.
 */
using UnityEngine;


namespace MainGame
{
	public class WorldController : MonoBehaviour
	{
		private static WorldController _instance;

		private LevelGenerator _levelGenerator;
		private ItemGenerator _itemGenerator;
		private BGGenerator _bGGenerator;
		
		[SerializeField]
		private SampleStickData[] _levelData;

		[HideInInspector]
		public Transform player;

		private GameObject _normalObj;

		const int CONST_LENGTH = 20;
		private int currentIndex = 0;
		private bool _isInited = false;

		public static WorldController instance
		{
			get
			{
				return _instance;
			}
		}

		void Awake()
		{
			_instance = this;

			_normalObj = new GameObject("normalObj");
			_normalObj.transform.parent = transform;

			_levelGenerator = new LevelGenerator(_normalObj.transform, _levelData);
			_itemGenerator = new ItemGenerator(_normalObj.transform);
			_bGGenerator = new BGGenerator(_normalObj.transform);

			Application.targetFrameRate = 60;
			_isInited = false;
		}

		public void Init()
		{
			_levelGenerator.Init();
			_itemGenerator.Init();
			_bGGenerator.Init();
		}

		public void HideNormalScene()
		{
			_normalObj.SetActive(false);
		}

		[SerializeField]
		private GameObject[] _rewardObjs;
		private GameObject _cacheRewardObj;

		public void ShowRewardScene()
		{
			// Random.Range excludes its maximum, so any prefab in _rewardObjs can be chosen; the
			// instance is kept so SwitchToNormal can destroy it.
			_cacheRewardObj = UnityEngine.Object.Instantiate(_rewardObjs[Random.Range(0, _rewardObjs.Length)]);
			_cacheRewardObj.transform.position = new Vector3(5, 2, 0);
		}

		public void SwitchToNormal()
		{
			if (_cacheRewardObj != null)
			{
				Destroy(_cacheRewardObj);
			}

			Reset();

			_normalObj.SetActive(true);
		}

		public void CreateFirstFloor()
		{
			currentIndex = 0;
			// GenBg places ground at index+20 every 40 and the far layer at index+40 every 120, so
			// -20 and -80 fill the same spacing behind the start.
			_bGGenerator.GenGround(-20);
			_bGGenerator.GenBGFar(-80);
			_GenNextFloor(25);
			_isInited = true;
		}

		void LateUpdate()
		{
			if (player == null || !_isInited)
			{
				return;
			}

			// Example: after the first floor currentIndex is 25, so once player x passes 5, column
			// 25 is built and currentIndex becomes 26; at most one column per frame.
			if (player.position.x > currentIndex - CONST_LENGTH)
			{
				_GenNextFloor(1);
			}
		}

		public void Reset()
		{
			_levelGenerator.Reset();
			_bGGenerator.Reset();
			_itemGenerator.Reset();

			CreateFirstFloor();
		}

		private void _GenNextFloor(int genLength)
		{
			for (int i = 0; i < genLength; i++)
			{
				// Each column goes to the stick, item and background generators in that order,
				// then currentIndex moves past the batch.
				int index = i + currentIndex;
				_levelGenerator.GenSticks(index);
				_itemGenerator.GenItem(index);
				_bGGenerator.GenBg(index);
			}

			currentIndex += genLength;
		}

		public void GenLieHeng(Vector3 position)
		{
			_itemGenerator.GenLieHeng(position);
		}

		public void GenRaceFish()
		{
			// Needs player to be set; the fish appears 10 units ahead.
			_itemGenerator.GenRaceFish(player.position + new Vector3(10, 0, 0));
		}

		public void GenBigFish()
		{
			var pos = player.position;
			pos.x += 60;
			pos.y = 8;
			pos.z = 25;
			_itemGenerator.GenBigFish(pos);
			// Sends the checkpoint UI notification with 1 after the big fish spawns; GenChenchuan
			// sends 2.
			LTGame.LTEventCenter.SendNotify("OPEN_UI_Checkpoint", 1);
		}

		public void GenChenchuan()
		{
			var pos = player.position;
			pos.x += 30;
			pos.y = 0;
			pos.z = 0;
			_itemGenerator.GenChenchuan(pos);
			LTGame.LTEventCenter.SendNotify("OPEN_UI_Checkpoint", 2);
		}
	}
}
