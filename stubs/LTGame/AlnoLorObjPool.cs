// Stand-in for the LTGame framework's AlnoLorObjPool and AlnoLorObjPollData (not the studio's code): pools of prefab clones.
using System.Collections.Generic;
using UnityEngine;

namespace LTGame
{
    public class AlnoLorObjPollData
    {
        public string key;
        public GameObject prefab;
        // Clones made when the pool is added, and the most clones the pool ever holds.
        public int initCount;
        public int maxCount;

        public AlnoLorObjPollData(string key, GameObject prefab, int initCount, int maxCount)
        {
            this.key = key;
            this.prefab = prefab;
            this.initCount = initCount;
            this.maxCount = maxCount;
        }

        public AlnoLorObjPollData(GameObject prefab, int initCount, int maxCount)
            : this(prefab.name, prefab, initCount, maxCount)
        {
        }
    }

    public class AlnoLorObjPool
    {
        class Pool
        {
            public AlnoLorObjPollData data;
            public Queue<GameObject> free = new Queue<GameObject>();
            // In hand-out order, oldest first.
            public List<GameObject> used = new List<GameObject>();
        }

        static AlnoLorObjPool _instance;

        public static AlnoLorObjPool instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlnoLorObjPool();
                }
                return _instance;
            }
        }

        Dictionary<string, Pool> _pools = new Dictionary<string, Pool>();
        GameObject _root;

        AlnoLorObjPool()
        {
            _root = new GameObject("Pool");
        }

        public void AddObjPool(AlnoLorObjPollData data)
        {
            Pool pool = new Pool { data = data };
            _pools[data.key] = pool;
            for (int i = 0; i < data.initCount; i++)
            {
                pool.free.Enqueue(_CreateObj(data));
            }
        }

        /// <summary>
        /// An inactive clone named exactly key; when none is free and the pool is full, the oldest one in use is
        /// taken back and handed out again.
        /// </summary>
        public GameObject GetObj(string key)
        {
            Pool pool;
            if (!_pools.TryGetValue(key, out pool))
            {
                Debug.LogError("AlnoLorObjPool: no pool " + key);
                return null;
            }
            GameObject obj;
            if (pool.free.Count > 0)
            {
                obj = pool.free.Dequeue();
            }
            else if (pool.used.Count < pool.data.maxCount)
            {
                obj = _CreateObj(pool.data);
            }
            else
            {
                obj = pool.used[0];
                pool.used.RemoveAt(0);
                _Recycle(obj);
            }
            pool.used.Add(obj);
            return obj;
        }

        /// <summary>
        /// Returns every clone of key in use to the pool: inactive, under the pool root.
        /// </summary>
        public void ClearUseQueue(string key)
        {
            Pool pool = _pools[key];
            foreach (GameObject obj in pool.used)
            {
                _Recycle(obj);
                pool.free.Enqueue(obj);
            }
            pool.used.Clear();
        }

        GameObject _CreateObj(AlnoLorObjPollData data)
        {
            GameObject obj = Object.Instantiate(data.prefab);
            obj.name = data.key;
            _Recycle(obj);
            return obj;
        }

        void _Recycle(GameObject obj)
        {
            obj.SetActive(false);
            obj.transform.SetParent(_root.transform);
        }
    }
}
