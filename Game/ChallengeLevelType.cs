/// <summary>
/// Challenge level types; Null is 0 and the default, and CuiHuiJiDi is 7.
/// </summary>
public enum ChallengeLevelType{
	Null,
	NormalLevel,		
	GoldLevel,			
	PropLevel,			
	BossLevel,			
	ShouJieJingShi,		
	ZhanLingDianChang,	
    CuiHuiJiDi
}
