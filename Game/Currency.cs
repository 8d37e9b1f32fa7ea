/// <summary>
/// 货币类型
/// </summary>
public enum Currency {
	/// <summary>
	/// RMB is 0, so an unset currency reads as RMB.
	/// </summary>
	RMB,			//RMB
	Gold,			//金币
	diamond,		//钻石
    Integral,       //积分
}
