/// <summary>
/// Buff的类型
/// </summary>
public enum BuffKind                    //这里只能嵌套Bullet别的都不放置
{
	/// <summary>
	/// addHP is 0, so an uninitialised buff field reads as addHP.
	/// </summary>
	addHP,								//加固
	burn,								//灼烧
	timeStop,							//时间静止
	WuDi,                               //无敌
}
