/*
 * Tracks the free treasure-search count and works out how long remains until the next free search,
 * using the server time plus local elapsed time.
 */
using UnityEngine;
using LitJson;
using System;

public class SystemXunBao : MonoBehaviour
{

    /// <summary>
    /// 每天免费的寻宝次数
    /// </summary>
    public int freeDuoBaoTimes;

    /// <summary>
    /// 最后一次免费的时间
    /// </summary>
    public long lastFreeTime;

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    public long nowServerTime;

    /// <summary>
    /// 当前游戏时间
    /// </summary>
    public float gameStartTime;

    static SystemXunBao instance;

    public static SystemXunBao Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void SetFreeDuoBaoTimes(JsonData p_jd)
    {
        freeDuoBaoTimes = (int)p_jd["data"]["freeSearch"]["times"];
        lastFreeTime = (long)p_jd["data"]["freeSearch"]["timestamp"];
        nowServerTime = (long)p_jd["timestamp"];
        // A snapshot of local run time, so later reads can move the server timestamp forward
        // without asking the server again.
        gameStartTime = Time.realtimeSinceStartup;
    }

    public string GetFreeTime()
    {

        if (freeDuoBaoTimes > 0)
        {
            return string.Empty;
        }

        // The next free search is due one day and five minutes after the last one. The current
        // time is the server time plus the seconds that have passed since SetFreeDuoBaoTimes.
        DateTime v_cdTime = ServerManager.GetServerDate(lastFreeTime).AddDays(1).AddMinutes(5);
        DateTime v_realTime = ServerManager.GetServerDate(nowServerTime).AddSeconds(Time.realtimeSinceStartup).AddSeconds(-gameStartTime);

        TimeSpan v_ts = v_cdTime - v_realTime;
        if (v_ts.TotalSeconds <= 0)
        {
            // Once the wait has passed, one free search is granted locally without contacting the
            // server.
            freeDuoBaoTimes = 1;
            return string.Empty;
        }
        // Days are folded into hours, so 1 day 2 h 3 min 4 s gives "26时03分04秒后免费".
        return ((v_ts.Hours + v_ts.Days * 24).ToString("00")) + "时" + v_ts.Minutes.ToString("00") + "分" + v_ts.Seconds.ToString("00") + "秒后免费";
    }
}
