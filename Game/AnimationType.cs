//动画播放的类型
public enum AnimationType
{
	/// <summary>
	/// Await is 0, the default for an unset animation type.
	/// </summary>
	Await,		//初始站立状态
	Move,		//移动动画状态
	Fire,		//发射动画状态
	MoveFire,	//移动发射状态
}
