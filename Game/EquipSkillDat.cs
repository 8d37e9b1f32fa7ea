/// <summary>
/// XML row for equip skills, keyed by its string id attribute.
/// </summary>
public class EquipSkillDat : XmlTable
{
	public string id;
	public int suitid;
	public int type;
	public float pr;
	public float time;
	public float addval;

	public override string tableId
	{
		get { return this.id; }
	}
}
