/// <summary>
/// One reward icon of UIAlertView: sprite name, count, and the item id ("-1" for none), which
/// gives the icon its item info.
/// </summary>
public class AlertItem
{
	public string Imagename;
	public int Count;
	public string ID;

	public AlertItem(string imagename, int count, string id)
	{
		Imagename = imagename;
		Count = count;
		ID = id;
	}
}
