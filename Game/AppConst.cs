/// <summary>
/// Constants the purchase check sends; the platform id is a placeholder like the project's other
/// service ids.
/// </summary>
public static class AppConst
{
	public const string TalkingDataPlatformID = "YOUR_TALKINGDATA_PLATFORM_ID";
}
