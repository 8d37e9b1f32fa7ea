/// <summary>
/// What GameDataManager saves: the device key the file belongs to, and the day of the month the
/// free lighting for watching an ad was last taken (UILight).
/// </summary>
public class GameData
{
	public string key;
	public int day_get_light_ads;
}
