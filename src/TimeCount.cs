/*
 * Static helpers that track elapsed wall-clock seconds per PlayerPrefs key, storing DateTime.Now
 * as a string. OnTimeCount returns the seconds since the stored time and whether they reach the
 * threshold, which defaults to 10. A missing key reads as now, giving 0 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeCount : MonoBehaviour
{
    public static void OnTimeInit(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            // Only a missing key is stamped, so an existing start time is kept.
            PlayerPrefs.SetString(key, DateTime.Now.ToString());
        }
    }

    //时间计算,返回是否达到指定时间及间隔秒数

    public static (bool, long) OnTimeCount(string key, float value = 10)
    {
        //获取时间差
        long startTime, endTime;
        //获取当前时间
        startTime = Convert.ToInt32((DateTime.Now).Subtract(DateTime.Parse("1970-1-1")).TotalSeconds);
        //时间转换
        endTime = Convert.ToInt32(DateTime.Parse(PlayerPrefs.GetString(key, (DateTime.Now).ToString()))
            .Subtract(DateTime.Parse("1970-1-1")).TotalSeconds);
        //当前时间-上次查时间 得到间隔时间
        return (startTime - endTime >= value, startTime - endTime);
    }

    //时间保存
    public static void TimeSave(string key)
    {
        // The key is saved and flushed right away, so a later OnTimeCount counts from this moment.
        PlayerPrefs.SetString(key, (DateTime.Now).ToString());
        PlayerPrefs.Save();
    }
}
