/*
 * PropGift parses a gift entry whose pond element holds a JSON array. GoodsInfoM keeps goods and
 * gifts in string-keyed dictionaries and offers a membership check for gift ids.
 */
using System.Collections.Generic;
using System.Xml;
using LitJson;

//物品管理列表
public class PropGift
{
    public string id;
    public string desc;
    public List<string> pond = new List<string>();

    public PropGift(XmlNode p_xmlNode)
    {
        id = p_xmlNode.SelectSingleNode("descendant::id").InnerText;
        desc = p_xmlNode.SelectSingleNode("descendant::desc").InnerText;
        // The pond text must be a JSON array. Each element's ToString() is appended in array
        // order, so a two-element array yields two entries.
        JsonData json = JsonMapper.ToObject(p_xmlNode.SelectSingleNode("descendant::pond").InnerText);
        for (int i = 0; i < json.Count; ++i)
        {
            pond.Add(json[i].ToString());
        }
    }
}

public class GoodsInfoM
{
    public Dictionary<string, GoodsInfo> goodsInfoList = new Dictionary<string, GoodsInfo>();
    public Dictionary<string, PropGift> propGiftList = new Dictionary<string, PropGift>();
    public bool IsPropGiftID(string p_id)
    {
        return propGiftList.ContainsKey(p_id);
    }
}
