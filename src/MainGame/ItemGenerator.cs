/*
 * Places gameplay items for each world column from pooled objects under one "item" container.
 * GenItem runs the coin/energy, fish and portal spawners in that order, each with its own counter,
 * while the position-taking Gen* methods spawn a single item on request. Each item is parented
 * before it is activated, and coins and portals are positioned before their Init, because the
 * coin's Init raycasts from where it stands. Reset hands every child back to the pool and then
 * restores the counters.
 */
using UnityEngine;
using LTGame;

namespace MainGame
{
	class ItemGenerator
	{
		private Transform _parent;
		private GameObject _itemObj;

		int coinGenStep = 0;
		const int COIN_GEN_STEP = 10;

		/// <summary>
		/// Trace: starting at 20, the first fish comes on the 21st column; after that the reset to
		/// 30 gives one every 31 columns.
		/// </summary>
		private int _fishSkipIndex = 20;

		int _portalGenStep = 0;
		const int PORTAL_GEN_STEP = 15;

		public ItemGenerator(Transform parent)
		{
			_parent = parent;

			_itemObj = new GameObject("item");
			_itemObj.transform.parent = _parent;
		}

		public void Init()
		{
			coinGenStep = 0;
			_fishSkipIndex = 20;
			_portalGenStep = 0;
		}

		public void Reset()
		{
			while (_itemObj.transform.childCount > 0)
			{
				AlnoLorObjPool.instance.ClearUseQueue(_itemObj.transform.GetChild(0).name);
			}

			Init();
		}

		public void GenChenchuan(Vector3 position)
		{
			GameObject itemObj = AlnoLorObjPool.instance.GetObj("chenchuan");
			itemObj.transform.SetParent(_itemObj.transform);
			itemObj.transform.position = position;
			itemObj.SetActive(true);
		}

		public void GenBigFish(Vector3 position)
		{
			GameObject itemObj = AlnoLorObjPool.instance.GetObj("bigFish");
			itemObj.transform.SetParent(_itemObj.transform);
			itemObj.transform.position = position;
			itemObj.GetComponent<GameBigFish>().Init();
			itemObj.SetActive(true);
		}

		public void GenRaceFish(Vector3 position)
		{
			// The integer Random.Range excludes its maximum, so this picks raceFish01, raceFish02
			// or raceFish03.
			GameObject itemObj = AlnoLorObjPool.instance.GetObj(string.Format("raceFish0{0}", Random.Range(1,4)));
			itemObj.transform.SetParent(_itemObj.transform);
			itemObj.transform.position = position;
			itemObj.GetComponent<GameRaceFish>().Init();
			itemObj.SetActive(true);
		}

		public void GenLieHeng(Vector3 position)
		{
			GameObject itemObj = AlnoLorObjPool.instance.GetObj("liehen");
			itemObj.transform.SetParent(_itemObj.transform);
			// Switching off and then back on after positioning makes OnEnable run at the new
			// position, even if the pool handed back an object that was still active.
			itemObj.SetActive(false);
			itemObj.transform.position = position;
			itemObj.SetActive(true);
		}

		public void GenItem(int index)
		{
			_GenCoinAndEnergy(index);
			_GenFish(index);
			_GenPortal(index);
		}

		/// <summary>
		/// A ring every PORTAL_GEN_STEP columns, still or moving.
		/// </summary>
		private void _GenPortal(int index)
		{
			// The 15th call after Init reaches the step, and every 15th after that;
			// Random.Range(0, 3) picks one of the first three EMoveType values.
			_portalGenStep++;
			if (_portalGenStep < PORTAL_GEN_STEP)
			{
				return;
			}
			_portalGenStep = 0;
			GameObject itemObj = AlnoLorObjPool.instance.GetObj("portal");
			itemObj.transform.SetParent(_itemObj.transform);
			itemObj.transform.position = new Vector3(index, 6, 0);
			itemObj.GetComponent<GamePortal>().Init((GamePortal.EMoveType)Random.Range(0, 3));
			itemObj.SetActive(true);
		}

		private void _GenCoinAndEnergy(int index)
		{
			coinGenStep += 1;

			// The counter passes 10 on the 11th call, so a roll every 11 columns: 40% coin,
			// otherwise a second roll gives energy 80% of the time (48% overall), leaving 12% with
			// nothing.
			if (coinGenStep > COIN_GEN_STEP)
			{
				if (Random.Range(0, 10000) < 4000)
				{
					GameObject itemObj = AlnoLorObjPool.instance.GetObj("coin");
					itemObj.transform.SetParent(_itemObj.transform);
					itemObj.transform.position = new Vector3(index, 6, 0);
					itemObj.GetComponent<GameCoin>().Init();
					itemObj.SetActive(true);
				}
				else if(Random.Range(0, 10000) < 8000)
				{
					GameObject itemObj = AlnoLorObjPool.instance.GetObj("energy");
					itemObj.transform.SetParent(_itemObj.transform);
					itemObj.transform.position = new Vector3(index, 6, 0);
					itemObj.GetComponent<GameCoin>().Init();
					itemObj.SetActive(true);
				}

				coinGenStep = 0;
			}
		}

		private void _GenFish(int index)
		{
			if (_fishSkipIndex == 0)
			{
				_fishSkipIndex = 30;

				// Picks yu_01 or yu_02; this fish is placed after its Init, at a random height of
				// 0.5–1.5 and z=-2.
				GameObject itemObj = AlnoLorObjPool.instance.GetObj("yu_0" + Random.Range(1, 3));
				itemObj.transform.SetParent(_itemObj.transform);
				itemObj.GetComponent<FishObj>().Init();
				itemObj.transform.position = new Vector3(index, Random.Range(0.5f, 1.5f), -2);
				itemObj.SetActive(true);
			}
			else
			{
				_fishSkipIndex--;
			}
		}
	}
}
