/*
 * Keeps the zone list read from a JSON object and the zone currently selected. Init rebuilds the
 * list, selects the zone whose index matches recordSelectZoneIndex and then opens the
 * server-select UI. Every assignment through selectZong calls IDDataMananger.SetGameServerIP. The
 * paging helpers split the list into pages of eight.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ZoneInfo
{
    public int index;
    public string names = "";
    public string ips = "";
    public string ports = "";
    public string stattus = "";
    public long regionTimestamp = 0;

    public ZoneInfo()
    {

    }

    /// <summary>
    /// All six keys must be present, and index and timestamp must be numeric JSON values, or the
    /// casts throw.
    /// </summary>
    public void Set(JsonData p_jd)
    {
        names = p_jd["name"].ToString();
        ips = p_jd["ip"].ToString();
        ports =p_jd["port"].ToString();
        stattus = p_jd["status"].ToString();
        index = (int)p_jd["index"];
        regionTimestamp = (long)p_jd["timestamp"];
    }
}

public class SystemServer : MonoBehaviour
{
    static SystemServer instance;
    public static SystemServer Instance
    {
        get
        {
            return SystemServer.instance;
        }
    }
    public List<ZoneInfo> mZongInfos = new List<ZoneInfo>();

    /// <summary>
    /// Backing field. Assigning it directly skips the IP update that selectZong performs.
    /// </summary>
    public ZoneInfo __selectZong;
    public ZoneInfo selectZong
    {
        get { return __selectZong; }
        set
        {
            __selectZong = value;
            IDDataMananger.SetGameServerIP();
        }
    }

    void Awake()
    {
        if (SystemServer.instance != this && SystemServer.instance != null)
        {
            GameObject.Destroy(this);
            return;
        }
        SystemServer.instance = this;
    }

    public void Init(JsonData p_jd)
    {
        mZongInfos.Clear();
        for (int i = 0; i < p_jd["data"].Count; i++)
        {
            ZoneInfo zongInfo = new ZoneInfo();
            zongInfo.Set(p_jd["data"][i]);
            mZongInfos.Add(zongInfo);
        }
        print("recordSelectZoneIndex<<" + recordSelectZoneIndex);
        print("mZongInfos<<" + mZongInfos.Count);
        SetSelectZong(recordSelectZoneIndex);
        UIMananger.Instance.InstantiateUI(GameUI.ServerSelect);
    }

    /// <summary>
    /// Must be set before Init, because Init selects by it.
    /// </summary>
    public int recordSelectZoneIndex;
    /// <summary>
    /// Takes the first zone whose index field matches. With no match, an earlier selection stays;
    /// if there was none, the last zone is used, and an empty list makes that fallback throw.
    /// </summary>
    public void SetSelectZong(int p_index)
    {
        for (int i = 0; i < mZongInfos.Count; i++)
        {
            if (mZongInfos[i].index == p_index)
            {
                selectZong = mZongInfos[i];
                break;
            }
        }
        if (selectZong == null)
        {
            selectZong = mZongInfos[mZongInfos.Count - 1];
        }
    }

    /// <summary>
    /// Maps a status string to a coloured label. Unknown statuses give "".
    /// </summary>
    public string GetZoneTag(string p_index)
    {
        string result = "";
        switch (p_index)
        {
            case "-1":
                result = "[818181]  停服";
                break;
            case "0":
                result = "[818181]  维护";
                break;
            case "1":
                result = Global.Instance.GetColorValue("lv") + "  流畅";
                break;
            case "2":
                result = Global.Instance.GetColorValue("hu") + "  良好";
                break;
            case "3":
                result = "[ff0000]  火爆";
                break;
        }
        return result;
    }
    /// <summary>
    /// Number of pages of eight, rounded up: 17 zones give 3.
    /// </summary>
    public int ZoneArraycount()
    {
        int result = 0;
        result = mZongInfos.Count / 8;
        if (mZongInfos.Count % 8 != 0)
        {
            result++;
        }
        return result;
    }
    public string GetZoneArrayName(int p_index)
    {
        string result = "";
        result = (p_index * 8 + 1) + "区—" + (p_index + 1) * 8 + "区";
        return result;
    }
    /// <summary>
    /// A page holds 8 zones, or the remainder for any page at or past Count / 8. With 17 zones,
    /// page 2 holds 1.
    /// </summary>
    public int ZoneCount(int p_arrayIndex)
    {
        int result = 8;
        if (p_arrayIndex >= mZongInfos.Count / 8)
        {
            result = mZongInfos.Count % 8;
        }
        return result;
    }
    /// <summary>
    /// Page and slot to list position: page 2, slot 3 gives 19. GetZoneArrayOfIndex and
    /// GetZoneOfIndex reverse this.
    /// </summary>
    public int ZoneTotalIndex(int p_arrayIndex, int p_zoneIndex)
    {
        int result = 0;
        result = p_arrayIndex * 8 + p_zoneIndex;
        return result;
    }
    public int GetZoneArrayOfIndex(int p_index)
    {
        return p_index / 8;
    }
    public int GetZoneOfIndex(int p_index)
    {
        return p_index % 8;
    }
}
