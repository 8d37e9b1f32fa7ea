using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// GameDataManager's save file: an object as XML text, and the file that holds it (UTF-8).
/// </summary>
public class XmlSaver
{
	public string SerializeObject(object o, Type t)
	{
		XmlSerializer xs = new XmlSerializer(t);
		using (StringWriter sw = new StringWriter())
		{
			xs.Serialize(sw, o);
			return sw.ToString();
		}
	}

	public object DeserializeObject(string xml, Type t)
	{
		XmlSerializer xs = new XmlSerializer(t);
		using (StringReader sr = new StringReader(xml))
		{
			return xs.Deserialize(sr);
		}
	}

	public void CreateXML(string fileName, string content)
	{
		File.WriteAllText(fileName, content);
	}

	public string LoadXML(string fileName)
	{
		return File.ReadAllText(fileName);
	}

	public bool hasFile(string fileName)
	{
		return File.Exists(fileName);
	}
}
