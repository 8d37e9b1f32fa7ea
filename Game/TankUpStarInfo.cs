/*
 * Builds one tank upgrade-star row from an XML node: the star it applies to, the price, and four
 * material id and count pairs. Each value comes from the first descendant element with the
 * expected name. A missing element makes the InnerText access throw, and non-numeric text makes
 * int.Parse throw. TankM.upStarInfos holds these rows under int keys, which UpStarPriceOfTank
 * reads.
 */
using System.Xml;

//坦克升星配置表
public class TankUpStarInfo {
    public int curStar;//当前星级
    /// <summary>
    /// The default of 1 lasts only until the constructor overwrites it from the price element.
    /// </summary>
    public int price = 1;//进化价格

    public string material01Id = string.Empty;
    public int material01Count = 0;

    public string material02Id = string.Empty;
    public int material02Count = 0;

    public string material03Id = string.Empty;
    public int material03Count = 0;

    public string material04Id = string.Empty;
    public int material04Count = 0;

    public TankUpStarInfo(XmlNode p_xmlNode)
    {
        curStar = int.Parse(p_xmlNode.SelectSingleNode("descendant::curStarLv").InnerText);
        price = int.Parse(p_xmlNode.SelectSingleNode("descendant::price").InnerText);

        material01Id = p_xmlNode.SelectSingleNode("descendant::material01Id").InnerText;
        material02Id = p_xmlNode.SelectSingleNode("descendant::material02Id").InnerText;
        material03Id = p_xmlNode.SelectSingleNode("descendant::material03Id").InnerText;
        material04Id = p_xmlNode.SelectSingleNode("descendant::material04Id").InnerText;

        material01Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::material01Count").InnerText);
        material02Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::material01Count").InnerText);
        material03Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::material01Count").InnerText);
        material04Count = int.Parse(p_xmlNode.SelectSingleNode("descendant::material01Count").InnerText);


        Debuger.Log("curStarLv<<" + curStar);
    }
}
