//死亡类型
public enum DeathEffectType
{
	/// <summary>
	/// As the sole member, with value 0, it is every default.
	/// </summary>
	death_normal,						//正常爆炸
}
