/// <summary>
/// XML row for suit skills; its integer id, as text, is the key.
/// </summary>
public class SuitSkillDat : XmlTable
{
	public int id;
	public float doubleCom;
	public float tribleCom;
	public float ultraCom;

	
	public override string tableId
	{
		get { return this.id.ToString(); }
	}
}
