/*
 * Equipment data: Equip is one serializable item record, and Warehouse keeps one list per
 * equipment kind, with GetList returning the list for a given kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipTag
{
}

[Serializable]
public class Equip
{
    /// <summary>
    /// These defaults mark an unset item: ID "0", with type and kind both Null.
    /// </summary>
    public string ID = "0";

    public EnumData.ColorValue colorValue;

    public EnumData.EquipType type = EnumData.EquipType.Null;

    public EnumData.EquipKind kind = EnumData.EquipKind.Null;

    public int add;

    public int exp;

    public int level;

    public int price;

    public int starLv;

    public bool isEquip;

    public string emailId = string.Empty;
}

public class Warehouse
{
    public List<Equip> mCannonList = new List<Equip>();

    public List<Equip> mArmouredList = new List<Equip>();

    public List<Equip> mTrackList = new List<Equip>();

    public List<Equip> mBarrelList = new List<Equip>();

    public List<Equip> mCaiLiaoList = new List<Equip>();

    /// <summary>
    /// Kinds without a list here, Null included, give null rather than an empty list, so callers
    /// must check the result.
    /// </summary>
    public List<Equip> GetList(EnumData.EquipKind _kind)
    {
        switch (_kind)
        {
            case EnumData.EquipKind.Cannon:
                return this.mCannonList;
            case EnumData.EquipKind.HuJia:
                return this.mArmouredList;
            case EnumData.EquipKind.LvDai:
                return this.mTrackList;
            case EnumData.EquipKind.PaoTong:
                return this.mBarrelList;
            case EnumData.EquipKind.CaiLiao:
                return this.mCaiLiaoList;
            default:
                return null;
        }
    }
}
