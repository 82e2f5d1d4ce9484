using System.Collections.Generic;
using UnityEngine;

namespace MainGame
{
    /// <summary>
    /// One row of the shop list: the item slots it holds, left to right.
    /// </summary>
    class UISubList : MonoBehaviour
    {
        public List<GameObject> list;
    }
}
