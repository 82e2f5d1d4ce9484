// Stand-in for SuperScrollView's LoopListViewItem2 (written from its callers, not the library's code): one row of a LoopListView2.
using UnityEngine;

namespace SuperScrollView
{
    public class LoopListViewItem2 : MonoBehaviour
    {
        internal string _prefabName;
        internal bool _inUse;

        public int ItemIndex { get; set; }
    }
}
