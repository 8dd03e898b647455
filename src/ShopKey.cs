/*
 * PlayerPrefs key names for shop values, plus the key TimeCount uses for offline rewards.
 */
using UnityEngine;

public class ShopKey  {


    public const string CurMultiKey = "CurMultiKey";
    public const string CurSpeedKey = "CurSpeedKey";
    public const string CurMaxLevelKey = "CurMaxLevelKey";
    public const string CurCurSelectKey = "CurCurSelectKey";

    public const string offlineRewardKey = "offlineRewardKey";
}
