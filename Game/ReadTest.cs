

/// <summary>
/// XML 方法以及使用
/// </summary>
public class ReadTest : MonoBehaviourBase
{
    private int _data = 9999;
    private int _type = 1;

    void Start()
    {
        LoadXml();
    }

    private void LoadXml()
    {
        // All parsing is left to XmlManager, and its result is not kept.
        XmlManager.LoadXML();
    }
}
