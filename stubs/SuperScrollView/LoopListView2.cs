// Stand-in for SuperScrollView's LoopListView2 (written from its callers, not the library's code). No viewport: every row is built.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperScrollView
{
    /// <summary>
    /// Rows are built through the callback for every index 0..count-1 on Init, SetListItemCount and RefreshAllShownItem.
    /// Row templates are the children of the content node ("Viewport/Content" under the list) named like the prefab name,
    /// holding a LoopListViewItem2; they are kept inactive and cloned by NewListViewItem. Rows are active children of the
    /// content node, in index order, named prefab name + "_" + index (itemList0_0, itemList0_1...).
    /// </summary>
    public class LoopListView2 : MonoBehaviour
    {
        private readonly List<LoopListViewItem2> _rows = new List<LoopListViewItem2>();
        private readonly List<LoopListViewItem2> _shown = new List<LoopListViewItem2>();
        private readonly Dictionary<string, Transform> _templates = new Dictionary<string, Transform>();
        private Func<LoopListView2, int, LoopListViewItem2> _onGetItemByIndex;
        private int _count;
        private bool _inited;

        public bool isListViewInited { get { return _inited; } }
        public int ItemTotalCount { get { return _count; } }
        /// <summary>The rows built by the last refresh, in index order (not the library's API).</summary>
        public IList<LoopListViewItem2> ShownItems { get { return _shown.AsReadOnly(); } }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            _onGetItemByIndex = onGetItemByIndex;
            _inited = true;
            _count = itemTotalCount;
            _Rebuild();
        }

        public void SetListItemCount(int itemCount)
        {
            _count = itemCount;
            _Rebuild();
        }

        public void RefreshAllShownItem()
        {
            _Rebuild();
        }

        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            foreach (LoopListViewItem2 row in _rows)
            {
                if (!row._inUse && row._prefabName == itemPrefabName && row != null)
                {
                    row._inUse = true;
                    return row;
                }
            }
            Transform content = transform.Find("Viewport/Content");
            Transform template;
            if (!_templates.TryGetValue(itemPrefabName, out template))
            {
                template = content.Find(itemPrefabName);
                if (template == null)
                {
                    Debug.LogError("LoopListView2 " + name + ": no row template " + itemPrefabName);
                    return null;
                }
                template.gameObject.SetActive(false);
                _templates[itemPrefabName] = template;
            }
            GameObject obj = Cloner.Instantiate(template.gameObject, content, true);
            LoopListViewItem2 item = obj.GetComponent<LoopListViewItem2>();
            item._prefabName = itemPrefabName;
            item._inUse = true;
            _rows.Add(item);
            return item;
        }

        private void _Rebuild()
        {
            if (!_inited)
            {
                return;
            }
            _rows.RemoveAll(r => r == null);
            foreach (LoopListViewItem2 row in _rows)
            {
                row._inUse = false;
            }
            _shown.Clear();
            for (int i = 0; i < _count; i++)
            {
                LoopListViewItem2 item = null;
                int index = i;
                Engine._Invoke(() => item = _onGetItemByIndex(this, index));
                if (item == null)
                {
                    continue;
                }
                item.ItemIndex = i;
                item._inUse = true;
                if (item._prefabName != null)
                {
                    item.gameObject.name = item._prefabName + "_" + i;
                }
                item.gameObject.SetActive(true);
                item.transform.SetAsLastSibling();
                _shown.Add(item);
            }
            foreach (LoopListViewItem2 row in _rows)
            {
                if (!row._inUse)
                {
                    row.gameObject.SetActive(false);
                }
            }
        }
    }
}
