// Stand-in for the game's iOS helper (not its plugin): this device is not an iPhone X.
using UnityEngine;

public static class IOSHelper
{
    public static bool CheckIsIPhoneX()
    {
        return false;
    }

    public static void MoveRectTransform(RectTransform rectTransform)
    {
    }
}
