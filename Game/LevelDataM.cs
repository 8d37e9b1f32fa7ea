/*
 * Tracks which kind of level is active and a remembered level index per kind, and looks up
 * LevelInfo and MapInfo records from the per-kind lists. curKind drives everything: curLevelIndex
 * reads and writes a different backing field per kind, and GetLevelInfo() combines curKind with
 * that index. GetMapInfo() then follows the found level's mapIndex into mapInfos. Lookups log and
 * return null when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

//关卡数据管理
public class LevelDataM
{
    public LevelKind curKind = LevelKind.Null;

    int _recordLv_normal;
    int _recordLv_elite;
    int _recordLv_hell;
    /// <summary>
    /// Fallback returned by curLevelIndex for kinds without their own field. Nothing in this class
    /// writes it, so it stays 0.
    /// </summary>
    int _recordLv = 0;

    /// <summary>
    /// Infinite mode starts at 1, while the other remembered indexes start at 0.
    /// </summary>
    int _recordLv_infinite = 1;
    public int curLevelIndex
    {
        get
        {

            // Example: with curKind set to goldLevel, no case matches, so the getter returns
            // _recordLv.
            int curLeveIndex = _recordLv;
            switch (curKind)
            {
                case LevelKind.puTongLevel:
                    curLeveIndex = _recordLv_normal;
                    break;
                case LevelKind.jingYingLevel:
                    curLeveIndex = _recordLv_elite;
                    break;
                case LevelKind.diYuLevel:
                    curLeveIndex = _recordLv_hell;
                    break;
                case LevelKind.infiniteLevel:
                    curLeveIndex = _recordLv_infinite;
                    break;
                default:
                    break;
            }
            return curLeveIndex;
        }
        set
        {
            // Assignments made while curKind is any other kind, such as goldLevel or Null, are
            // discarded.
            switch (curKind)
            {
                case LevelKind.puTongLevel:
                    _recordLv_normal = value;
                    break;
                case LevelKind.jingYingLevel:
                    _recordLv_elite = value;
                    break;
                case LevelKind.diYuLevel:
                    _recordLv_hell = value;
                    break;
                case LevelKind.infiniteLevel:
                    _recordLv_infinite = value;
                    break;
                default:
                    break;
            }
        }
    }

    public List<LevelInfo> levelData_puTong = new List<LevelInfo>();
    public List<LevelInfo> levelData_jingYing = new List<LevelInfo>();
    public List<LevelInfo> levelData_diYu = new List<LevelInfo>();

    public List<LevelInfo> levelData_material_puTong = new List<LevelInfo>();
    public List<LevelInfo> levelData_gold = new List<LevelInfo>();

    public List<MapInfo> mapInfos = new List<MapInfo>();

    public LevelInfo GetLevelInfo()
    {
        return GetLevelInfo(curKind, curLevelIndex);
    }

    /// <summary>
    /// 获取总的星级数。
    /// </summary>
    public int GetTotalStarCount()
    {
        // Sums only the normal, elite and hell lists; gold and material levels add nothing.
        return (GetTotalStarCount(LevelKind.puTongLevel) + GetTotalStarCount(LevelKind.jingYingLevel) + GetTotalStarCount(LevelKind.diYuLevel));
    }
    public int GetTotalStarCount(LevelKind p_kind)
    {
        List<LevelInfo> t_levelInfos = GetLevelData(p_kind);
        int count = 0;
        for (int i = 0; i < t_levelInfos.Count; i++)
        {
            // Each level adds its passStarLv, so three levels with 3, 2 and 0 stars give 5.
            count += t_levelInfos[i].passStarLv;
        }
        return count;
    }

    public LevelInfo GetLevelInfo(LevelKind p_kind, int p_level)
    {
        // p_kind must be a kind that GetLevelData maps, because the returned list is used without
        // a null check.
        List<LevelInfo> t_levelInfos = GetLevelData(p_kind);
        for (int i = 0; i < t_levelInfos.Count; i++)
        {
            // The search is linear by levelId and returns the first match.
            if (t_levelInfos[i].levelId == p_level)
            {
                return t_levelInfos[i];
            }
        }
        Debug.Log("不存在（" + p_level + ")关卡信息");
        return null;
    }




    /// <summary>
    /// 获取全部的关卡信息表
    /// </summary>
    List<LevelInfo> GetLevelData(LevelKind p_kind)
    {
        List<LevelInfo> t_levelInfos = null;
        switch (p_kind)
        {
            case LevelKind.puTongLevel:
                t_levelInfos = levelData_puTong;
                break;
            case LevelKind.jingYingLevel:
                t_levelInfos = levelData_jingYing;
                break;
            case LevelKind.diYuLevel:
                t_levelInfos = levelData_diYu;
                break;
            case LevelKind.goldLevel:
                t_levelInfos = levelData_gold;
                break;
            // All three material kinds share levelData_material_puTong, so lookups for any of them
            // search the same list.
            case LevelKind.material_puTong:
                t_levelInfos = levelData_material_puTong;
                break;
            case LevelKind.material_jinaDan:
                t_levelInfos = levelData_material_puTong;
                break;
            case LevelKind.material_kunNan:
                t_levelInfos = levelData_material_puTong;
                break;
            // infiniteLevel and Null reach this branch, and the method returns null for them.
            default:
                Debug.Log("不存在（" + p_kind + ")关卡信息");
                break;
        }
        return t_levelInfos;
    }

    public MapInfo GetMapInfo()
    {
        // The current level must exist, because its mapIndex is read without a null check.
        return GetMapInfo(GetLevelInfo().mapIndex);
    }

   public MapInfo GetMapInfo(LevelKind p_kind, int p_level)
   {
       return GetMapInfo(GetLevelInfo(p_kind, p_level).mapIndex);
   }
  public MapInfo GetMapInfo(string p_mapIndex)
   {
       MapInfo t_mapInfo = null;
       for (int i = 0; i < mapInfos.Count; i++)
       {
           // mapIndex values are compared as plain strings against LevelInfo.mapIndex.
           if (mapInfos[i].mapIndex == p_mapIndex)
           {
               t_mapInfo = mapInfos[i];
               break;
           }
       }
       if(t_mapInfo == null)Debuger.Log("不存在(" + p_mapIndex + ")地图信息");
       return t_mapInfo;
    }

  public bool IsLevelMode
  {
        get
        {
            // Only the three star-rated kinds count as level mode. NpcInfo and NpcM use this check
            // to decide whether the current LevelInfo applies.
            if (curKind == LevelKind.puTongLevel || curKind == LevelKind.jingYingLevel || curKind == LevelKind.diYuLevel) return true;
            return false;
        }
  }
  public bool IsMaterialLevel
  {
        get
        {
            if (curKind == LevelKind.material_jinaDan || curKind == LevelKind.material_puTong || curKind == LevelKind.material_kunNan) return true;
            return false;
        }
  }

}
