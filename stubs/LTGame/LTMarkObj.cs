// Stand-in for the LTGame framework's LTMarkObj (not the studio's code): a text mark on a GameObject.
using UnityEngine;

namespace LTGame
{
    public class LTMarkObj : MonoBehaviour
    {
        public string markStr;
    }
}
