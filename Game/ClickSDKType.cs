/// <summary>
/// Eight SDK types with implicit values 0 to 7; TongYong is last at 7.
/// </summary>
public enum ClickSDKType
{
    OPPO,
    VIVO,
    HUAV,
    MEIZU,
    BAIDU,
    JINLI,
    MIGU,
    TongYong,
}
