//子弹的类型
public enum BulletEffectType
{
	/// <summary>
	/// bullet_normal is 0 and the default; reordering renumbers the rest.
	/// </summary>
	bullet_normal,						//普通子弹
	bullet_huanYing,					//幻影子弹
	bullet_huanYing1,					//幻影子弹1
	bullet_feiJi,						//飞机子弹
	bullet_feiJi1,						//飞机子弹1
}
