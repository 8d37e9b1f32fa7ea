/*
 * Models achievements. ChengJiuConfigInfo holds one achievement's definition,
 * ChengJiuConfigInfoType sorts definitions into one list per ChengJiuType, and ChengJiuProgress
 * holds the player's progress on one achievement. Both Init methods read a LitJson object and then
 * resolve the typeId string to a ChengJiuType through SystemChengJiu.Instance, so that component
 * must exist before either runs. For a definition, that type decides which list InitList puts it
 * in, and SystemChengJiu also derives its UI target, icon and feature type from it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ChengJiuConfigInfo
{
    public string id = string.Empty;

    public int index;

    public string typeId = string.Empty;

    public string title = string.Empty;

    public string desc = string.Empty;

    public int times;

    public int targetCount;

    public string boundId = string.Empty;

    public int boundCount;

    public UIGotoType gotoUI;

    public GongNengType funType;

    public ChengJiuType type = ChengJiuType.Null;

    public string IcoName = string.Empty;

    public ChengJiuConfigInfo() { }

    /// <summary>
    /// On every read, logs the reward id and looks up its goods entry in
    /// God.Instance.goodsInfoM.goodsInfoList. It depends on Init having set boundId first.
    /// </summary>
    public string BoundIcoName
    {
        get
        {
            Debuger.Log("boundId<<" + boundId);
            return God.Instance.goodsInfoM.goodsInfoList[boundId].icoName;
        }
    }

    /// <summary>
    /// type is resolved before gotoUI, IcoName and funType because all three are derived from it.
    /// The JSON key "count" fills targetCount. Only the first element of "reward" is read, so any
    /// further rewards are not stored.
    /// </summary>
    public void Init(JsonData p_jd)
    {
        id = p_jd["id"].ToString();
        index = (int)p_jd["index"];
        typeId = p_jd["typeId"].ToString();
        title = p_jd["title"].ToString();
        desc = p_jd["desc"].ToString();
        targetCount = (int)p_jd["count"];
        boundId = p_jd["reward"][0]["id"].ToString();
        boundCount = (int)p_jd["reward"][0]["count"];
        type = SystemChengJiu.Instance.GetType(typeId);
        gotoUI = SystemChengJiu.Instance.GetGotoUI(type);
        IcoName = SystemChengJiu.Instance.GetIcoName(type);

        funType = SystemChengJiu.Instance.GetFunctionType(type);
    }

}

public class ChengJiuConfigInfoType
{
    //type1
    public List<ChengJiuConfigInfo> ChengJiu_mission = new List<ChengJiuConfigInfo>();
    //type2
    public List<ChengJiuConfigInfo> ChengJiu_elite = new List<ChengJiuConfigInfo>();
    //type3
    public List<ChengJiuConfigInfo> ChengJiu_hell = new List<ChengJiuConfigInfo>();
    //type4
    public List<ChengJiuConfigInfo> ChengJiu_infinite = new List<ChengJiuConfigInfo>();
    //type5
    public List<ChengJiuConfigInfo> ChengJiu_pvpWin = new List<ChengJiuConfigInfo>();
    //type6
    public List<ChengJiuConfigInfo> ChengJiu_getTank = new List<ChengJiuConfigInfo>();
    //type7
    public List<ChengJiuConfigInfo> ChengJiu_upTank = new List<ChengJiuConfigInfo>();
    //type8
    public List<ChengJiuConfigInfo> ChengJiu_upStar = new List<ChengJiuConfigInfo>();
    //type9
    public List<ChengJiuConfigInfo> ChengJiu_getEquip = new List<ChengJiuConfigInfo>();
    //type10
    public List<ChengJiuConfigInfo> ChengJiu_upEquip = new List<ChengJiuConfigInfo>();
    //type11
    public List<ChengJiuConfigInfo> ChengJiu_getDriver = new List<ChengJiuConfigInfo>();
    //type12
    public List<ChengJiuConfigInfo> ChengJiu_upDriver = new List<ChengJiuConfigInfo>();
    //type13
    public List<ChengJiuConfigInfo> ChengJiu_upDriverStar = new List<ChengJiuConfigInfo>();
    //type14
    public List<ChengJiuConfigInfo> ChengJiu_fightValue = new List<ChengJiuConfigInfo>();


    public ChengJiuConfigInfoType()
    {
    }
    /// <summary>
    /// Adds without checking for duplicates, so passing the same info twice lists it twice. An info
    /// with ChengJiuType.Null, or any type not in the switch, is not added to any list.
    /// </summary>
    public void InitList(ChengJiuConfigInfo p_info)
    {
        switch (p_info.type)
        {
            case ChengJiuType.mission:
                ChengJiu_mission.Add(p_info);
                break;
            case ChengJiuType.elite:
                ChengJiu_elite.Add(p_info);
                break;
            case ChengJiuType.hell:
                ChengJiu_hell.Add(p_info);
                break;
            case ChengJiuType.infinite:
                ChengJiu_infinite.Add(p_info);
                break;
            case ChengJiuType.pvpWin:
                ChengJiu_pvpWin.Add(p_info);
                break;
            case ChengJiuType.getTank:
                ChengJiu_getTank.Add(p_info);
                break;
            case ChengJiuType.upTank:
                ChengJiu_upTank.Add(p_info);
                break;
            case ChengJiuType.upStar:
                ChengJiu_upStar.Add(p_info);
                break;
            case ChengJiuType.getEquip:
                ChengJiu_getEquip.Add(p_info);
                break;
            case ChengJiuType.upEquip:
                ChengJiu_upEquip.Add(p_info);
                break;
            case ChengJiuType.getDriver:
                ChengJiu_getDriver.Add(p_info);
                break;
            case ChengJiuType.upDriver:
                ChengJiu_upDriver.Add(p_info);
                break;
            case ChengJiuType.upDriverStar:
                ChengJiu_upDriverStar.Add(p_info);
                break;
            case ChengJiuType.fightValue:
                ChengJiu_fightValue.Add(p_info);
                break;
        }
    }
}

/// <summary>
/// Unlike ChengJiuConfigInfo, here the JSON key "count" fills totalTimes and "times" is read as
/// current progress.
/// </summary>
public class ChengJiuProgress
{
    public string id = string.Empty;

    public string typeId = string.Empty;

    public int index;

    public int times;

    public int totalTimes;

    /// <summary>
    /// Stays -1 until Init reads the JSON timestamp.
    /// </summary>
    public long timestamp = -1;

    public ChengJiuType type = ChengJiuType.Null;

    public ChengJiuProgress() { }
    public void Init(JsonData p_jd)
    {
        id = p_jd["id"].ToString();
        typeId = p_jd["typeId"].ToString();
        index = (int)p_jd["index"];
        times = (int)p_jd["times"];
        totalTimes = (int)p_jd["count"];
        // Every key here is read without a presence check, so a reply missing one of them throws
        // before type is resolved.
        timestamp = (long)p_jd["timestamp"];
        type = SystemChengJiu.Instance.GetType(typeId);
    }

}
