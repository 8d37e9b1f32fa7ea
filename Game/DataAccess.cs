/*
 * Stores key/value settings as child elements of a single root element in an XML file under
 * Application.persistentDataPath, each value paired with a checksum attribute made by
 * Encoders.Md5Sum. The class is not a MonoBehaviour, so Unity never calls its Awake; every public
 * read or write calls it when doc is still null, and Awake loads or creates the file through
 * XmlInit. A write updates or appends one element and then saves the whole document. A read
 * returns the stored value only while its checksum still matches, and returns the caller's default
 * only when no element of that name exists.
 */
using System.IO;
using System.Xml;
using UnityEngine;
public class DataAccess
{
    public DataAccess()
    {

    }
    /// <summary>
    /// Suffix added to a key to name its checksum attribute; for example, key "gold" gets the
    /// checksum attribute "goldcelltank".
    /// </summary>
    private const string Key = "celltank";
    private XmlDocument doc;
    private FileInfo _info;
    private StreamWriter _writer;
    /// <summary>
    /// State shared between DataWrite calls: the scan of root's children sets it to show whether a
    /// matching element was found and updated, so a new element is appended only when none matched.
    /// </summary>
    private bool _exist = false;

    private string _fileName = "/save.xml";
    private string path = string.Empty;
    /// <summary>
    /// Must run before any read or write, which is why the public methods call it lazily. Setting
    /// XmlResolver to null stops the loader from fetching external resources such as DTDs.
    /// </summary>
    void Awake()
    {
        _exist = false;
        _info = new FileInfo(Application.persistentDataPath + _fileName);
        path = Application.persistentDataPath + _fileName;
        doc = new XmlDocument();
        doc.XmlResolver = null;
        XmlInit();
    }
    /// <summary>
    /// 初始化，创建xml.
    /// </summary>
    public void XmlInit()
    {

        // A missing file becomes a new document holding only the declaration and an empty root
        // element, which is saved at once so that later loads succeed.
        if (!_info.Exists)
        {
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(dec);

            XmlElement element = doc.CreateElement("root");
            doc.AppendChild(element);
            doc.Save(path);
        }
        else
        {
            try
            {
                doc.Load(path);
            }
            catch (XmlException e)
            {

                // A file that fails to parse is deleted and rebuilt as an empty root, so all
                // stored values are lost and later reads fall back to their defaults.
                Debug.Log("xml is null" + e.ToString());
                _info.Delete();
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.AppendChild(dec);

                XmlElement element = doc.CreateElement("root");
                doc.AppendChild(element);
                doc.Save(path);
            }


        }

    }
    /// <summary>
    /// Finds the root child whose element name equals index, overwrites its value and checksum
    /// attributes, and stops; if no child matches, it appends a new element. For example,
    /// DataWrite("gold", "100") with no gold element gives &lt;gold gold="100"
    /// goldcelltank="…"/&gt;. Because index is used as both element and attribute name, it must be
    /// a valid XML name, or CreateElement or SetAttribute throws. A null val throws at ToString.
    /// </summary>
    public void DataWrite(string index, string val)
    {
        if (doc == null)
            Awake();
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes;
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;
            if (ele.Name == index)
            {
                _exist = true;
                ele.SetAttribute(index, val.ToString());
                ele.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
                doc.Save(path);
                break;
            }
            else
            {
                // Reset on every child that does not match; only the break after a match leaves it
                // true.
                _exist = false;
            }
        }
        if (!_exist)
        {
            XmlElement ele1 = doc.CreateElement(index);
            ele1.SetAttribute(index, val);
            ele1.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
            node.AppendChild(ele1);
            // Each write saves the whole document, so a run of writes rewrites the full file once
            // per call.
            doc.Save(path);
        }

    }
    /// <summary>
    /// Same flow as the string overload; the value is stored as val.ToString() in the current
    /// culture, and the checksum is taken over that text.
    /// </summary>
    public void DataWrite(string index, float val)
    {
        if (doc == null)
            Awake();
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes;
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;
            if (ele.Name == index)
            {
                _exist = true;
                ele.SetAttribute(index, val.ToString());
                ele.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
                doc.Save(path);
                break;
            }
            else
            {
                _exist = false;
            }
        }
        if (!_exist)
        {
            XmlElement ele1 = doc.CreateElement(index);
            ele1.SetAttribute(index, val.ToString());
            ele1.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
            node.AppendChild(ele1);
            doc.Save(path);
        }

    }
    /// <summary>
    /// Same flow for ints; for example, 250 is stored as the text "250" with a checksum of "250".
    /// </summary>
    public void DataWrite(string index, int val)
    {
        if (doc == null)
            Awake();
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes;
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;
            if (ele.Name == index)
            {
                _exist = true;
                ele.SetAttribute(index, val.ToString());
                ele.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
                doc.Save(path);
                break;
            }
            else
            {
                _exist = false;
            }
        }

        if (!_exist)
        {
            XmlElement ele1 = doc.CreateElement(index);
            ele1.SetAttribute(index, val.ToString());
            ele1.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
            node.AppendChild(ele1);
            doc.Save(path);
        }

    }

    /// <summary>
    /// Stores the text "True" or "False", and bool.Parse in DataReadBool accepts either.
    /// </summary>
    public void DataWrite(string index, bool val)
    {
        if (doc == null)
            Awake();
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes;
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;
            if (ele.Name == index)
            {
                _exist = true;
                ele.SetAttribute(index, val.ToString());
                ele.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
                doc.Save(path);
                break;
            }
            else
            {
                _exist = false;
            }
        }
        if (!_exist)
        {
            XmlElement ele1 = doc.CreateElement(index);
            ele1.SetAttribute(index, val.ToString());
            ele1.SetAttribute(index + Key, Encoders.Md5Sum(val.ToString()));
            node.AppendChild(ele1);
            doc.Save(path);
        }

    }
    /// <summary>
    /// Scans every child without breaking, so if several elements share the name, the last one
    /// wins. An element whose value no longer matches its checksum yields string.Empty, not de; de
    /// is returned only when no element named index exists.
    /// </summary>
    public string DataReadString(string index, string de = "")
    {
        if (doc == null)
            Awake();
        string val = string.Empty;
        bool exist = false;
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes;
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;
            if (ele.Name == index)
            {
                exist = true;
                if (Encoders.Md5Sum(ele.GetAttribute(index)) == ele.GetAttribute(index + Key))
                {
                    val = ele.GetAttribute(index);
                }
                else
                {
                    val = string.Empty;
                }
            }

        }
        if (!exist)
        {
            val = de;
        }
        return val;
    }
    /// <summary>
    /// A checksum mismatch returns 0 rather than de. A value that matches its checksum but is not
    /// an integer makes int.Parse throw FormatException, and that exception reaches the caller.
    /// </summary>
    public int DataReadInt(string index, int de = 0)
    {
        if (doc == null)
            Awake();
        int val = 0;
        bool exist = false;
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes;
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;

            if (ele.Name == index)
            {
                exist = true;
                if (Encoders.Md5Sum(ele.GetAttribute(index)) == ele.GetAttribute(index + Key))
                {
                    val = int.Parse(ele.GetAttribute(index));
                }
                else
                {
                    val = 0;
                }
            }

        }
        if (!exist)
        {
            val = de;
        }
        return val;
    }
    /// <summary>
    /// A checksum mismatch returns 0; de applies only when the key is absent. Parsing uses the
    /// current culture, the same culture DataWrite used to format the value.
    /// </summary>
    public float DataReadFloat(string index, float de)
    {
        if (doc == null)
            Awake();
        float val = 0;
        bool exist = false;
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes; //获取root节点下的所有子节点！
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;
            if (ele.Name == index)
            {
                exist = true;
                if (Encoders.Md5Sum(ele.GetAttribute(index)) == ele.GetAttribute(index + Key))
                {
                    val = float.Parse(ele.GetAttribute(index));
                }
                else
                {
                    val = 0;
                }
            }

        }
        if (!exist)
        {
            val = de;
        }
        return val;
    }
    /// <summary>
    /// A checksum mismatch returns false; de is returned only when no element named index exists.
    /// </summary>
    public bool DataReadBool(string index, bool de)
    {
        if (doc == null)
            Awake();
        bool val = false;
        bool exist = false;
        XmlNode node = doc.SelectSingleNode("root");
        XmlNodeList nodelist = node.ChildNodes;
        foreach (XmlNode xx in nodelist)
        {
            XmlElement ele = (XmlElement)xx;
            if (ele.Name == index)
            {
                exist = true;
                if (Encoders.Md5Sum(ele.GetAttribute(index)) == ele.GetAttribute(index + Key))
                {
                    val = bool.Parse(ele.GetAttribute(index));
                }
                else
                {
                    val = false;
                }
            }

        }
        if (!exist)
        {
            val = de;
        }
        return val;
    }

}
