/// <summary>
/// Holds one parser per XML config resource; call LoadXML before reading either parser's data.
/// </summary>
public class XmlManager
{
	public static XmlParse<EquipSkillDat> equipSkillDat = new XmlParse<EquipSkillDat>("XmlConfig/EquipSkillConf");
	public static XmlParse<SuitSkillDat> suitSkillDat = new XmlParse<SuitSkillDat>("XmlConfig/SuitSkillConf");

    public static void LoadXML()
    {
        equipSkillDat.Load();
		suitSkillDat.Load();
    }
}
