/*
 * Holds equipment configuration parsed from XML: per-id level tables with experience thresholds,
 * upgrade-star cost rows matched by quality and star, and upgrade-star id records that carry each
 * id's maxLv. GetTargetLevel and GetMaxLvExp read equipUpStarID and equipInfos for the same id, so
 * both dictionaries must contain it or their indexers throw KeyNotFoundException. GetUpStarInfo
 * searches the cost list from the start.
 */
using System.Collections.Generic;
using System.Xml;
using LitJson;
using UnityEngine;


//装备升星ID
public class EquipUpStarID
{
   public string curID;
   public string nextID;
   public int maxLv = 0;
    public EquipUpStarID(XmlNode p_xmlNode)
    {
        curID = p_xmlNode.SelectSingleNode("descendant::curID").InnerText;
        nextID = p_xmlNode.SelectSingleNode("descendant::nextID").InnerText;
        // maxLv is the upper bound that GetTargetLevel scans to and the key that GetMaxLvExp
        // reads.
        maxLv = int.Parse(p_xmlNode.SelectSingleNode("descendant::maxLv").InnerText);
    }
}
//装备升星数据
public class EquipUpStarInfo
{
   public EnumData.ColorValue quality;//装备品质
    public int hierarchy = 0;//装备星级
    public int price;//进化价格

    public string material01Id;
    public int material01Count = 0;

    public string material02Id;
    public int material02Count = 0;

    public string material03Id;
    public int material03Count = 0;

    public string material04Id;
    public int material04Count = 0;
    public int expendEquipCount;
    public EquipUpStarInfo(XmlNode p_xmlNode)
    {
        // The parsed integer is cast straight to ColorValue, and the cast does not check that the
        // value is a defined member.
        quality = (EnumData.ColorValue)int.Parse(p_xmlNode.SelectSingleNode("descendant::quality").InnerText);
        hierarchy = int.Parse(p_xmlNode.SelectSingleNode("descendant::hierarchy").InnerText);
        price = int.Parse(p_xmlNode.SelectSingleNode("descendant::price").InnerText);
        expendEquipCount = int.Parse(p_xmlNode.SelectSingleNode("descendant::expendEquipCount").InnerText);

        // These element names are spelled materailId and materailCount, and they must match the
        // XML exactly.
        material01Id = p_xmlNode.SelectSingleNode("descendant::materailId01").InnerText;
        material02Id = p_xmlNode.SelectSingleNode("descendant::materailId02").InnerText;
        material03Id = p_xmlNode.SelectSingleNode("descendant::materailId03").InnerText;
        material04Id = p_xmlNode.SelectSingleNode("descendant::materailId04").InnerText;

        material01Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::materailCount01").InnerText);
        material02Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::materailCount02").InnerText);
        material03Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::materailCount03").InnerText);
        material04Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::materailCount04").InnerText);


    }
}

public class EquipLevelInfo
{
    public string id;
    public int level;
    public int exp;
    public int atk;
    public int hp;

    public EquipLevelInfo(XmlNode p_xmlNode)
    {
        id = p_xmlNode.SelectSingleNode("descendant::id").InnerText;
        level = int.Parse(p_xmlNode.SelectSingleNode("descendant::level").InnerText);
        exp = int.Parse(p_xmlNode.SelectSingleNode("descendant::exp").InnerText);
        atk = int.Parse(p_xmlNode.SelectSingleNode("descendant::atk").InnerText);
        hp = int.Parse(p_xmlNode.SelectSingleNode("descendant::hp").InnerText);
    }
}

public class EquipInfo
{
    /// <summary>
    /// Keyed by level number, starting at 1 as GetTargetLevel reads it.
    /// </summary>
    public Dictionary<int, EquipLevelInfo> equipLvInfo = new Dictionary<int, EquipLevelInfo>();
}


public class EquipM
{
    public List<EquipUpStarInfo> equipUpStarInfoList = new List<EquipUpStarInfo>();

    public Dictionary<string, EquipInfo> equipInfos = new Dictionary<string, EquipInfo>();

    public Dictionary<string, EquipUpStarID> equipUpStarID = new Dictionary<string, EquipUpStarID>();

    /// <summary>
    /// Returns the first row whose quality equals the equip's colorValue and whose hierarchy equals
    /// its add value. It returns null when no row matches, so callers must handle null.
    /// </summary>
    public EquipUpStarInfo GetUpStarInfo(Equip p_equip)
    {
        EquipUpStarInfo t_star = null;
        for (int i = 0; i < this.equipUpStarInfoList.Count; ++i)
        {
            if (this.equipUpStarInfoList[i].quality == p_equip.colorValue && this.equipUpStarInfoList[i].hierarchy == p_equip.add)
            {
                t_star = this.equipUpStarInfoList[i];
                break;
            }
        }
        return t_star;
    }
    public bool IsEquipID(string p_id)
    {
        return this.equipInfos.ContainsKey(p_id);
    }

    /// <summary>
    /// Walks levels 1 to maxLv and keeps the highest level whose exp threshold p_exp reaches,
    /// stopping at the first threshold it falls short of. Example: thresholds 0, 100 and 300 for
    /// levels 1 to 3 with p_exp 150 give 1, then 2, then a stop at level 3, so the result is 2. A
    /// p_exp below level 1's threshold returns 0. Levels absent from equipLvInfo are skipped; if
    /// none exist, the starting value maxLv is returned.
    /// </summary>
    public int GetTargetLevel(string p_id,int p_exp)
    {
        int t_lv = this.equipUpStarID[p_id].maxLv;
        Debuger.Log("p_id<<" + p_id);
        int t_maxLv = this.equipUpStarID[p_id].maxLv;
        EquipInfo t_equip = this.equipInfos[p_id];
        for (int i = 1; i < t_maxLv+1; i++)
        {
            if (t_equip.equipLvInfo.ContainsKey(i))
            {
                if (p_exp < t_equip.equipLvInfo[i].exp)
                {
                    t_lv = i - 1;
                    break;
                }
                else
                {
                    t_lv = i;
                }
            }
        }
        return t_lv;
    }
    public int GetMaxLvExp(string p_id)
    {
        
        // Throws KeyNotFoundException if the id, or the row for its maxLv, is missing.
        return this.equipInfos[p_id].equipLvInfo[this.equipUpStarID[p_id].maxLv].exp;
    }
}
