using System;
using UnityEngine;
using Math = System.Math;


/// <summary>
/// Splits a span in seconds into days, hours, minutes and seconds.
/// </summary>
public struct MTJTimer
{
    public long day;
    public long hour;
    public long minute;
    public long second;

    public static MTJTimer cmpDownTime(long startTime, long endTime)
    {
        // num is in seconds. Example: 90061 gives 1 day, 1 hour, 1 minute, 1 second.
        long num = Math.Abs(endTime - startTime);
        MTJTimer timer = new MTJTimer();
        // num is the span's size, so each field is non-negative when endTime is before startTime.
        timer.day = Math.Abs(num / 60 / 60 / 24);
        timer.hour = Math.Abs(num / 60 / 60 - 24 * timer.day);
        timer.minute = Math.Abs(num / 60 - 60 * timer.hour - (60 * 24) * timer.day);
        timer.second = Math.Abs(num - 60 * timer.minute - 3600 * timer.hour - 86400 * timer.day);

        return timer;
    }
}
