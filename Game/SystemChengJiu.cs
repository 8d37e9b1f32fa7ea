/*
 * Holds the achievement configuration and the player's achievement progress, both parsed from
 * server JSON, and works out which achievement of each kind is current and whether any is ready to
 * claim. ConfigChengJiu loads the configuration and SetProgress replaces the progress; both must
 * have run before any query. GetChengJiuShowList pairs the progress with the configuration one
 * achievement type at a time and writes the progress count into the shared configuration entry.
 * The HasBound overloads check those entries against their targets. The remaining public methods
 * are plain lookups from a type to a server id string, a UI destination, an icon name or a feature
 * type.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using static EnumData;

public class SystemChengJiu : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so Instance returns null until this component has woken.
    /// </summary>
    private static SystemChengJiu instance;
    public static SystemChengJiu Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Filled by ConfigChengJiu. GetCurChengJiuInfo overwrites the times field of its entries, so
    /// these objects also carry the progress shown to the player.
    /// </summary>
    public ChengJiuConfigInfoType mChengJiuConfig = new ChengJiuConfigInfoType();
    /// <summary>
    /// Filled by SetProgress. Each entry has a type, a config index, a times count and a timestamp,
    /// and there can be several entries per type.
    /// </summary>
    public List<ChengJiuProgress> mChengJiuProgress = new List<ChengJiuProgress>();

    void Awake()
    {
        // No duplicate check: whichever instance wakes last becomes Instance.
        instance = this;
    }

    /// <summary>
    /// Expects p_jd["data"]["accomplishConfData"] to be an array. Each element becomes one
    /// ChengJiuConfigInfo that is handed to mChengJiuConfig.InitList, so calling this twice passes
    /// every entry to InitList twice.
    /// </summary>
    public void ConfigChengJiu(JsonData p_jd)
    {

        JsonData _achievementData = p_jd["data"]["accomplishConfData"];
        for (int i = 0; i < _achievementData.Count; i++)
        {
            ChengJiuConfigInfo curInfo = new ChengJiuConfigInfo();
            curInfo.Init(_achievementData[i]);
            mChengJiuConfig.InitList(curInfo);
        }
    }

    public void SetProgress(JsonData p_jd)
    {
        // Clears first, so each call replaces the whole progress list with
        // p_jd["data"]["accomplishment"] rather than merging into it.
        mChengJiuProgress.Clear();
        JsonData _achievement = p_jd["data"]["accomplishment"];
        for (int i = 0; i < _achievement.Count; i++)
        {
            ChengJiuProgress curInfo = new ChengJiuProgress();
            curInfo.Init(_achievement[i]);
            mChengJiuProgress.Add(curInfo);
        }
    }

    /// <summary>
    /// True as soon as one entry's times has reached its targetCount. For example, times 5 with
    /// targetCount 5 counts as reached. An empty list gives false.
    /// </summary>
    private bool hasBound(List<ChengJiuConfigInfo> p_list)
    {
        for (int i = 0; i < p_list.Count; i++)
        {
            if (p_list[i].times >= p_list[i].targetCount)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasBound(ChengJiuBigType p_type)
    {
        // The show list is built fresh on each call, so the times values checked here come from
        // the current mChengJiuProgress.
        List<ChengJiuConfigInfo> t_list = GetChengJiuShowList(p_type);
        if (hasBound(t_list))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the five big categories in this order and stops at the first one with a reached
    /// entry, so later categories are not rebuilt once one matches.
    /// </summary>
    public bool HasBound()
    {
        List<ChengJiuConfigInfo> t_list = GetChengJiuShowList(ChengJiuBigType.JiaShiYuan);
        if (hasBound(t_list))
        {
            return true;
        }

        t_list = GetChengJiuShowList(ChengJiuBigType.TiaoZhanGuanQia);
        if (hasBound(t_list))
        {
            return true;
        }

        t_list = GetChengJiuShowList(ChengJiuBigType.TiShengZhuangBei);
        if (hasBound(t_list))
        {
            return true;
        }

        t_list = GetChengJiuShowList(ChengJiuBigType.TiShengZhuangJia);
        if (hasBound(t_list))
        {
            return true;
        }

        t_list = GetChengJiuShowList(ChengJiuBigType.YongWangZhiQian);
        if (hasBound(t_list))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks the configuration list for one achievement type. ChengJiuType.Null or any value
    /// without a case gives null.
    /// </summary>
    private List<ChengJiuConfigInfo> GetChengJiuList(ChengJiuType p_type)
    {
        switch (p_type)
        {
            case ChengJiuType.mission:
                return mChengJiuConfig.ChengJiu_mission;
            case ChengJiuType.elite:
                return mChengJiuConfig.ChengJiu_elite;
            case ChengJiuType.hell:
                return mChengJiuConfig.ChengJiu_hell;
            case ChengJiuType.getTank:
                return mChengJiuConfig.ChengJiu_getTank;
            case ChengJiuType.upTank:
                return mChengJiuConfig.ChengJiu_upTank;
            case ChengJiuType.upStar:
                return mChengJiuConfig.ChengJiu_upStar;
            case ChengJiuType.getEquip:
                return mChengJiuConfig.ChengJiu_getEquip;
            case ChengJiuType.upEquip:
                return mChengJiuConfig.ChengJiu_upEquip;
            case ChengJiuType.pvpWin:
                return mChengJiuConfig.ChengJiu_pvpWin;
            case ChengJiuType.getDriver:
                return mChengJiuConfig.ChengJiu_getDriver;
            case ChengJiuType.upDriver:
                return mChengJiuConfig.ChengJiu_upDriver;
            case ChengJiuType.upDriverStar:
                return mChengJiuConfig.ChengJiu_upDriverStar;
            case ChengJiuType.infinite:
                return mChengJiuConfig.ChengJiu_infinite;
            case ChengJiuType.fightValue:
                return mChengJiuConfig.ChengJiu_fightValue;
        }
        return null;
    }

    /// <summary>
    /// Linear search for the entry whose index equals p_index. It returns null when no entry
    /// matches.
    /// </summary>
    private ChengJiuConfigInfo GetChengJiuInfo(ChengJiuType p_type, int p_index)
    {
        List<ChengJiuConfigInfo> t_list = GetChengJiuList(p_type);
        for (int i = 0; i < t_list.Count; i++)
        {
            if (t_list[i].index == p_index)
            {
                return t_list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first progress entry of p_type whose timestamp is negative. t_null tells apart
    /// two null results: true means entries of this type exist but none is negative, and false with
    /// null means there are no entries of this type at all.
    /// </summary>
    private ChengJiuProgress GetChengJiuProgress(ChengJiuType p_type, out bool t_null)
    {
        t_null = false;
        List<ChengJiuProgress> t_cjList = new List<ChengJiuProgress>();
        for (int i = 0; i < mChengJiuProgress.Count; i++)
        {
            if (mChengJiuProgress[i].type == p_type)
            {
                t_cjList.Add(mChengJiuProgress[i]);
            }
        }

        // Worked example: timestamps [100, -1] return the second entry. [100, 200] reach the last
        // index with no negative value, so t_null becomes true and null is returned. An empty
        // filtered list skips the loop, so null comes back with t_null false.
        for (int i = 0; i < t_cjList.Count; i++)
        {
            if (t_cjList[i].timestamp < 0)
            {
                return t_cjList[i];
            }
            else
            {
                if (i == t_cjList.Count -1)
                {
                    t_null = true;
                    return null;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the configuration entry that is current for p_type, with times copied from progress.
    /// It returns null for pvpWin and for a type whose progress entries all have a non-negative
    /// timestamp.
    /// </summary>
    private ChengJiuConfigInfo GetCurChengJiuInfo(ChengJiuType p_type)
    {
        // pvpWin always yields null, so GetChengJiuShowList never adds a pvpWin entry.
        if (p_type == ChengJiuType.pvpWin)
        {
            return null;
        }
        bool isnull = false;
        ChengJiuConfigInfo t_info = null;
        ChengJiuProgress t_pro = GetChengJiuProgress(p_type,out isnull);
        if (t_pro == null)
        {
            // With no progress entry (or all of them non-negative), the first achievement of the
            // type, index 1, is used with a count of 0.
            t_info = GetChengJiuInfo(p_type, 1);
            t_info.times = 0;
        }
        else
        {
            // The progress entry's index selects the configuration entry, and its times is written
            // onto that shared object, which is what hasBound later compares with targetCount.
            t_info = GetChengJiuInfo(p_type, t_pro.index);
            t_info.times = t_pro.times;
        }

        // Checked after the lookup, so even when null is returned, entry index 1 of this type has
        // already had its times reset to 0.
        if (isnull)
        {
            return null;
        }
        return t_info;
    }

    /// <summary>
    /// Collects the current entry of each achievement type under a big category, in a fixed order.
    /// Types whose current entry is null are left out, so the list can be shorter than the number
    /// of types, or empty.
    /// </summary>
    public List<ChengJiuConfigInfo> GetChengJiuShowList(ChengJiuBigType p_type)
    {
        List<ChengJiuConfigInfo> t_list = new List<ChengJiuConfigInfo>();
        switch (p_type)
        {
            case ChengJiuBigType.TiaoZhanGuanQia:
                // GetCurChengJiuInfo runs twice per type, once for the null check and once for the
                // add. Both calls resolve to the same configuration object and write the same
                // times.
                if (GetCurChengJiuInfo(ChengJiuType.mission) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.mission));
                if (GetCurChengJiuInfo(ChengJiuType.elite) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.elite));
                if (GetCurChengJiuInfo(ChengJiuType.hell) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.hell));
                if (GetCurChengJiuInfo(ChengJiuType.infinite) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.infinite));
                break;
            case ChengJiuBigType.YongWangZhiQian:
                if (GetCurChengJiuInfo(ChengJiuType.pvpWin) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.pvpWin));
                if (GetCurChengJiuInfo(ChengJiuType.fightValue) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.fightValue));
                break;
            case ChengJiuBigType.TiShengZhuangBei:
                if (GetCurChengJiuInfo(ChengJiuType.getEquip) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.getEquip));
                if (GetCurChengJiuInfo(ChengJiuType.upEquip) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.upEquip));
                break;
            case ChengJiuBigType.TiShengZhuangJia:
                if (GetCurChengJiuInfo(ChengJiuType.getTank) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.getTank));
                if (GetCurChengJiuInfo(ChengJiuType.upTank) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.upTank));
                if (GetCurChengJiuInfo(ChengJiuType.upStar) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.upStar));
                break;
            case ChengJiuBigType.JiaShiYuan:
                if (GetCurChengJiuInfo(ChengJiuType.getDriver) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.getDriver));
                if (GetCurChengJiuInfo(ChengJiuType.upDriver) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.upDriver));
                if (GetCurChengJiuInfo(ChengJiuType.upDriverStar) != null)
                    t_list.Add(GetCurChengJiuInfo(ChengJiuType.upDriverStar));
                break;
        }

        for (int i = 0; i < t_list.Count; i++)
        {
            if (t_list[i] == null)
            {
                t_list.Remove(t_list[i]);
            }
        }
        return t_list;
    }

    

    /// <summary>
    /// Converts a server type id string to ChengJiuType. The match is exact and case-sensitive, and
    /// unknown strings give ChengJiuType.Null.
    /// </summary>
    public ChengJiuType GetType(string p_typeId)
    {
        ChengJiuType _type = ChengJiuType.Null;
        switch (p_typeId)
        {
            case "mission":
                _type = ChengJiuType.mission;
                break;
            case "elite":
                _type = ChengJiuType.elite;
                break;
            case "hell":
                _type = ChengJiuType.hell;
                break;
            case "infinite":
                _type = ChengJiuType.infinite;
                break;
            case "pvpWin":
                _type = ChengJiuType.pvpWin;
                break;
            case "getTank":
                _type = ChengJiuType.getTank;
                break;
            case "upTank":
                _type = ChengJiuType.upTank;
                break;
            case "upStar":
                _type = ChengJiuType.upStar;
                break;
            case "getEquip":
                _type = ChengJiuType.getEquip;
                break;
            case "upEquip":
                _type = ChengJiuType.upEquip;
                break;
            case "getDriver":
                _type = ChengJiuType.getDriver;
                break;
            case "upDriver":
                _type = ChengJiuType.upDriver;
                break;
            case "upDriverStar":
                _type = ChengJiuType.upDriverStar;
                break;
            case "fightValue":
                _type = ChengJiuType.fightValue;
                break;
        }
        return _type;
    }

    /// <summary>
    /// Chooses the UI destination for an achievement type. Tank, equipment-acquire and fightValue
    /// types share TankBase, which is also the fallback for unmapped values.
    /// </summary>
    public UIGotoType GetGotoUI(ChengJiuType p_type)
    {
        switch (p_type)
        {
            case ChengJiuType.mission:
                return UIGotoType.PuTongLevel;

            case ChengJiuType.elite:
                return UIGotoType.EliteLevel;

            case ChengJiuType.hell:
                return UIGotoType.DiYuLevel;

            case ChengJiuType.getTank:
                return UIGotoType.TankBase;
            case ChengJiuType.upTank:
                return UIGotoType.TankBase;
            case ChengJiuType.upStar:
                return UIGotoType.TankBase;

            case ChengJiuType.getEquip:
                return UIGotoType.TankBase;
            case ChengJiuType.upEquip:
                return UIGotoType.QiangHua;

            case ChengJiuType.pvpWin:
                return UIGotoType.PkMode;

            case ChengJiuType.getDriver:
                return UIGotoType.Driver;
            case ChengJiuType.upDriver:
                return UIGotoType.Driver;
            case ChengJiuType.upDriverStar:
                return UIGotoType.Driver;

            case ChengJiuType.infinite:
                return UIGotoType.EndlessMode;

            case ChengJiuType.fightValue:
                return UIGotoType.TankBase;
        }
        return UIGotoType.TankBase;
    }

    /// <summary>
    /// 获得成就图标名称
    /// </summary>
    /// <param name="p_type"></param>
    /// <returns></returns>
    public string GetIcoName(ChengJiuType p_type)
    {
        // Unmapped types, including ChengJiuType.Null, return string.Empty.
        switch (p_type)
        {
            case ChengJiuType.mission:
                return "Mission_icon_10";
            case ChengJiuType.elite:
                return "Mission_icon_11";
            case ChengJiuType.hell:
                return "Mission_icon_12";
            case ChengJiuType.getTank:
                return "Mission_icon_30";
            case ChengJiuType.upTank:
                return "Mission_icon_31";
            case ChengJiuType.upStar:
                return "Mission_icon_33";
            case ChengJiuType.getEquip:
                return "Mission_icon_40";
            case ChengJiuType.upEquip:
                return "Mission_icon_41";
            case ChengJiuType.pvpWin:
                return "Mission_icon_20";
            case ChengJiuType.getDriver:
                return "Mission_icon_50";
            case ChengJiuType.upDriver:
                return "Mission_icon_51";
            case ChengJiuType.upDriverStar:
                return "Mission_icon_52";
            case ChengJiuType.infinite:
                return "Mission_icon_14";
            case ChengJiuType.fightValue:
                return "Mission_icon_21";
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps an achievement type to a GongNengType. mission, getTank, upTank, upStar, getEquip,
    /// fightValue and any unmapped value all give GongNengType.Null.
    /// </summary>
    public GongNengType GetFunctionType(ChengJiuType p_type)
    {
        switch (p_type)
        {
            case ChengJiuType.mission:
                return GongNengType.Null;

            case ChengJiuType.elite:
                return GongNengType.EilteLevel;

            case ChengJiuType.hell:
                return GongNengType.HellLevel;

            case ChengJiuType.getTank:
                return GongNengType.Null;
            case ChengJiuType.upTank:
                return GongNengType.Null;
            case ChengJiuType.upStar:
                return GongNengType.Null;

            case ChengJiuType.getEquip:
                return GongNengType.Null;
            case ChengJiuType.upEquip:
                return GongNengType.EquipSystem;

            case ChengJiuType.pvpWin:
                return GongNengType.PKMode;

            case ChengJiuType.getDriver:
                return GongNengType.Driver;
            case ChengJiuType.upDriver:
                return GongNengType.Driver;
            case ChengJiuType.upDriverStar:
                return GongNengType.Driver;

            case ChengJiuType.infinite:
                return GongNengType.EndlessLevel;

            case ChengJiuType.fightValue:
                return GongNengType.Null;
        }
        return GongNengType.Null;
    }
}
