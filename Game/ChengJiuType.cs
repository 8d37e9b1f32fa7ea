/// <summary>
/// TiaoZhanGuanQia is 0, the default big type.
/// </summary>
public enum ChengJiuBigType {		//成就类型 大的成就
	TiaoZhanGuanQia,			//挑战关卡
	YongWangZhiQian,			//勇往直前
	TiShengZhuangJia,			//提升装甲
	TiShengZhuangBei,           //提升战甲
	JiaShiYuan,                 //加时院

}
     

public enum ChengJiuType{				//成就类型 具体的成就
	mission,					//战役
	elite,						//精英
	hell,						//地狱
	infinite,					//无限
	pvpWin,						//PVPwin
	getTank,					//获取装甲
	upTank,						//提升装甲
	upStar,
	getEquip,					//获取装备
	upEquip,					//提升装备
	getDriver,					//获取车手
	upDriver,					//提升车手
	upDriverStar,				//提升车手星级
	fightValue,					//战斗力定制
    /// <summary>
    /// Null is 14, not 0, so default(ChengJiuType) is mission.
    /// </summary>
    Null
}
