/*
 * Reads one goods entry from an XML node. It copies ten child element texts into fields and parses
 * two of them as integers. A missing element or non-numeric level text throws during construction.
 */
using System.Xml;

//物品信息
public class GoodsInfo
{
    public string goodId;
    public string name;
    public string icoName;
    public int initLv;
    public int starLv;
    public string property;
    public string skillName;
    public string skillIntro;
    public string goodsIntro;
    public string dropPos;

    public GoodsInfo(XmlNode p_xmlNode)
    {
        goodId = p_xmlNode.SelectSingleNode("descendant::id").InnerText;
        name = p_xmlNode.SelectSingleNode("descendant::name").InnerText;
        icoName = p_xmlNode.SelectSingleNode("descendant::icoName").InnerText;
        // initLv is filled from the maxLv element; there is no initLv element read.
        initLv = int.Parse(p_xmlNode.SelectSingleNode("descendant::maxLv").InnerText);
        starLv = int.Parse(p_xmlNode.SelectSingleNode("descendant::starLv").InnerText);
        property = p_xmlNode.SelectSingleNode("descendant::property").InnerText;
        skillName = p_xmlNode.SelectSingleNode("descendant::skillName").InnerText;
        skillIntro = p_xmlNode.SelectSingleNode("descendant::skillIntro").InnerText;
        goodsIntro = p_xmlNode.SelectSingleNode("descendant::goodsIntro").InnerText;
        dropPos = p_xmlNode.SelectSingleNode("descendant::dropPos").InnerText;
    }
}
