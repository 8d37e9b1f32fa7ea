/*
 * Decides whether two time-limited tank events are running by comparing the server timestamp with
 * each event's start and end time. The data comes either from a config object passed in or from a
 * raw HTTP reply, and the results are stored in two public flags.
 */
using UnityEngine;
using LitJson;
using System;

public class TankActiveSystem : MonoBehaviour
{
    /// <summary>
    /// True while the event configured under "tank6" is running.
    /// </summary>
    public bool IsActiveIng_GangTieXia = false;

    /// <summary>
    /// True while the event configured under "tank5" is running.
    /// </summary>
    public bool IsActiveIng_HunDunFeiYi = false;

    private static TankActiveSystem instance;

    public static TankActiveSystem Instance
    {
        get
        {
            return TankActiveSystem.instance;
        }
    }

    void Awake()
    {
        // A second copy destroys only its own component, leaving its GameObject and the first
        // instance in place.
        if ((instance != null) && (instance != this))
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    public void ReadTankActive()
    {
    }

    public void InitData(JsonData p_jd)
    {
        JsonData _tempData = p_jd;
        // Both flags are left unchanged unless ret is "1000".
        if (_tempData["ret"].ToString() == "1000")
        {
            DateTime _serverTime = ServerManager.GetServerDate((long)_tempData["timestamp"]);

            DateTime _startTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tankOpen"]["tank6"]["startTime"]);
            DateTime _endTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tankOpen"]["tank6"]["endTime"]);

            // The comparisons are strict, so at exactly the start or end time the event counts as
            // not running.
            if (_serverTime > _startTime && _serverTime < _endTime)
            {
                IsActiveIng_GangTieXia = true;
            }
            else
            {
                IsActiveIng_GangTieXia = false;
            }

            _startTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tankOpen"]["tank5"]["startTime"]);
            _endTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tankOpen"]["tank5"]["endTime"]);
            if (_serverTime > _startTime && _serverTime < _endTime)
            {
                IsActiveIng_HunDunFeiYi = true;
            }
            else
            {
                IsActiveIng_HunDunFeiYi = false;
            }
        }
    }

    /// <summary>
    /// HTTP配置坦克ID
    /// </summary>
    /// <param name="p_text"></param>
    void F_HTTP_TankActive(string p_text)
    {
        Debuger.Log("F_HTTP_TankActive>>" + p_text);
        // Same check as InitData, except that the tank entries sit directly under confData instead
        // of under confData.tankOpen.
        var _tempData = JsonMapper.ToObject(p_text);
        if (_tempData["ret"].ToString() == "1000")
        {
            DateTime _serverTime = ServerManager.GetServerDate((long)_tempData["timestamp"]);

            DateTime _startTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tank6"]["startTime"]);
            DateTime _endTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tank6"]["endTime"]);

            if (_serverTime > _startTime && _serverTime < _endTime)
            {
                IsActiveIng_GangTieXia = true;
            }
            else
            {
                IsActiveIng_GangTieXia = false;
            }

            _startTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tank5"]["startTime"]);
            _endTime = ServerManager.GetServerDate((long)_tempData["data"]["confData"]["tank5"]["endTime"]);
            if (_serverTime > _startTime && _serverTime < _endTime)
            {
                IsActiveIng_HunDunFeiYi = true;
            }
            else
            {
                IsActiveIng_HunDunFeiYi = false;
            }

            // The "Main" scene loads only after a successful reply, so a failed reply leaves the
            // current scene in place.
            Application.LoadLevelAsync("Main");
        }
    }

}
