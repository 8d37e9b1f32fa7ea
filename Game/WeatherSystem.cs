/*
 * Stores the current weather effect as an enum read from the server config, taken either from a
 * config object or from a raw HTTP reply.
 */
using UnityEngine;
using LitJson;

public class WeatherSystem : MonoBehaviour
{
    public WeatherSystem.EM_Weather weather = WeatherSystem.EM_Weather.NULL;

    private static WeatherSystem instance;

    public static WeatherSystem Instance
    {
        get
        {
            return WeatherSystem.instance;
        }
    }

    void Awake()
    {
        if ((instance != null) && (instance != this))
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    public void ReadWeather()
    {
    }

    public void InitData(JsonData p_jd)
    {
        // The int code is cast straight to EM_Weather, so 2 gives Rain. C# accepts values outside
        // 0 to 3 here without error.
        weather = (WeatherSystem.EM_Weather)(int)p_jd["data"]["confData"]["weatherSwitch"]["code"];
    }

    void F_HTTP_Weather(string p_text)
    {
        Debuger.Log("F_HTTP_Weather>>" + p_text);
        var _tempData = JsonMapper.ToObject(p_text);
        if (_tempData["ret"].ToString() == "1000")
        {
            // Reads the same code directly under confData, and applies it only when ret is "1000".
            weather = (WeatherSystem.EM_Weather)(int)_tempData["data"]["confData"]["code"];
        }
    }

    public enum EM_Weather
    {
        NULL,
        LuoYe,
        Rain,
        Snow,
    }
}
