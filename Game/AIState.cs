/// <summary>
/// XunLuo is 0, so an unset state reads as XunLuo.
/// </summary>
public enum AIState     //当前AI状态
{
	XunLuo,		//巡逻
	GongJi,		//攻击
	DiRenTaoTuo,//逃脱
	QiTa,		//其他

	Pause,		//游戏暂停的时候处于暂停状态
}
