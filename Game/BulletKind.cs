/// <summary>
/// Normal is 0 and the default; Missile, last, is 3.
/// </summary>
public enum BulletKind{
	Normal,		//比较简单的子弹
	Shot,		//散弹枪的子弹
	Mjolnir,	//雷电子弹
	Missile,	//导弹
}
