// Stand-in for the Umeng analytics SDK's Analytics (not its code): logs.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Start()
        {
            Debug.Log("Umeng: start");
        }

        public static void SetLogEnabled(bool enabled)
        {
            Debug.Log("Umeng: log enabled " + enabled);
        }
    }
}
