/// <summary>
/// Display types numbered 0 to 5; JinJie is 4 and ChuShou is 5.
/// </summary>
public enum DisplayType {
    Normal,
    Install,
    QiangHua,
    QiangHuaCaiLiao,        //强化 成功就播JinJie
	JinJie,
	ChuShou
}
