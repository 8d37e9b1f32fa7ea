/*
 * Loads an XML resource into a dictionary of T rows keyed by tableId.
 */
using System.Xml;
using System.Collections.Generic;

public class XmlParse<T> where T : XmlTable, new()
{
	private string _path = string.Empty;
	private string _name = string.Empty;
	
	public Dictionary<string, T> data { get; private set; }
	
	public XmlParse(string p_path)
	{
        _path = p_path;
	    string[] a = _path.Split('/');
        // The row element name is the path's last segment lowercased, e.g.
        // XmlConfig/EquipSkillConf gives equipskillconf.
        _name = a[a.Length - 1].ToLower();
	}
	
	public void Load()
	{
		var p_content = UnityEngine.Resources.Load(_path).ToString();
		Parse(p_content);
	}
	
	private void Parse(string p_content)
	{
        data = new Dictionary<string, T>();
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(p_content);
		XmlNode xn = xmlDoc.DocumentElement;
		XmlNodeList xnl = xn.ChildNodes;
		
		foreach (XmlNode xn1 in xnl)
		{
			// Only direct children of the root whose names match case-insensitively become rows; a
			// repeated tableId keeps the first row.
			if (xn1.Name.ToLower() == _name)
			{
				T t = new T();
                t.Parse(xn1);
				if (data.ContainsKey(t.tableId))
				{
					continue;
				}
				data.Add(t.tableId, t);
			}
		}
	}
}
