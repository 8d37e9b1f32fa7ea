/*
 * Parses one commander level row from an XML node. The rows are held in nested string-keyed
 * dictionaries: DriverM maps to DriverInfo, which maps to DriverLvInfo.
 */
using System.Collections.Generic;
using System.Xml;


//指挥官等级信息
public class DriverLvInfo
{
    public string id;
    public int level;
    public int starLv;
    public int atk;
    public int hp;

    public DriverLvInfo(XmlNode p_xmlNode)
    {
        // The descendant:: axis takes the first element with that name at any depth under the
        // node. A missing element makes the InnerText access throw, and non-numeric text makes
        // int.Parse throw.
        id = p_xmlNode.SelectSingleNode("descendant::id").InnerText;
        level = int.Parse(p_xmlNode.SelectSingleNode("descendant::level").InnerText);
        starLv = int.Parse(p_xmlNode.SelectSingleNode("descendant::starLv").InnerText);
        atk = int.Parse(p_xmlNode.SelectSingleNode("descendant::atk").InnerText);
        hp = int.Parse(p_xmlNode.SelectSingleNode("descendant::hp").InnerText);
    }
}

//指挥官
public class DriverInfo
{
    public Dictionary<string,DriverLvInfo> lvInfo = new Dictionary<string,DriverLvInfo>();
}
//指挥官配置表
public class DriverM
{
    public Dictionary<string,DriverInfo> driverInfo = new Dictionary<string,DriverInfo>();
}
