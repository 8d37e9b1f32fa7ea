/*
 * Defines a bare SystemTank singleton and TeachInfo, one tutorial step parsed from a row of string
 * values. The TeachInfo constructor reads each value at the position given by enField, so the
 * row's column order must match that enum. bt and arrowObj resolve their named GameObjects by
 * reflection over the menu-scene and game-scene button holders every time they are read.
 */
using UnityEngine;
using LitJson;

public class SystemTank : MonoBehaviourBase
{
    static SystemTank instance;
    public static SystemTank Instance
    {
        get
        {
            return SystemTank.instance;
        }
    }

    void Awake()
    {
        // There is no duplicate check, so the most recent Awake replaces Instance.
        SystemTank.instance = this;
    }
}

public class TeachInfo
{
    /// <summary>
    /// Column positions in a step row. Reordering members changes which column each field reads.
    /// </summary>
    public enum enField
    {
        TeachStep,
        RoleType,
        PromptRolePosition,
        PromptTeachPosition,
        TeachButton,
        arrowObject,
        sceneid,
        savestep,
        opentype,
        openval,
        sound,
        autojump,
        hideModel,
        text
    }

    public string content;
    public RoleType role;
    public PromptRolePosition rolePos;
    public PromptTeachPosition teachPos;
    public bool hideModel;
    /// <summary>
    /// Not cached: every read repeats the reflection lookup.
    /// </summary>
    public GameObject bt { get { return GetBtOfID(); } }
    public string btName;
    public GameObject arrowObj { get { return GetArrowObjOfID(); } }
    public string arrowObjName;
    public int autoJump;
    /// <summary>
    /// 场景id
    /// </summary>
    public enGameSceneID sceneid;
    /// <summary>
    /// 是否保存这一步
    /// </summary>
    public bool savestep;
    /// <summary>
    /// sound
    /// </summary>
    public string sound;
    /// <summary>
    /// 是否需要时间到这一步才会触发
    /// </summary>
    public enTeachOpenType opentype;
    public int openval;

    /// <summary>
    /// len is 14, the number of enField members, so content comes from index 13 only when the row
    /// has at least 14 values. A 13-value row still parses, with empty content. Rows shorter than
    /// that, or with non-numeric values in the parsed columns, throw.
    /// </summary>
    public TeachInfo(string[] values)
    {
        string context = string.Empty;

        int len = System.Enum.GetNames(typeof(enField)).GetLength(0);
        if (values.Length >= len)
        {
            context = values[len - 1];
        }

        content = context;
        role = (RoleType)int.Parse(values[(int)enField.RoleType]);
        rolePos = (PromptRolePosition)int.Parse(values[(int)enField.PromptRolePosition]);
        teachPos = (PromptTeachPosition)int.Parse(values[(int)enField.PromptTeachPosition]);

        btName = values[(int)enField.TeachButton];
        arrowObjName = values[(int)enField.arrowObject];

        // Only the value 1 counts as true; savestep follows the same rule.
        hideModel = (int.Parse(values[(int)enField.hideModel]) == 1);

        autoJump = int.Parse(values[(int)enField.autojump]);


        sceneid = (enGameSceneID)int.Parse(values[(int)enField.sceneid]);
        savestep = int.Parse(values[(int)enField.savestep]) == 1;

        opentype = (enTeachOpenType)int.Parse(values[(int)enField.opentype]);
        openval = int.Parse(values[(int)enField.openval]);
        sound = values[(int)enField.sound];
    }

    public void Log()
    {
        tools.GameLog("TeachInfo", "p_role : " + (int)role + "  rolePos : " + (int)rolePos + "  teachPos : " + (int)teachPos + "  autoJump : " + autoJump + "  content : " + content + "  sceneid : " + sceneid + "  savestep : " + savestep + "  opentype : " + opentype + "  openval : " + openval);
    }

    /// <summary>
    /// The name "0" means no object, which returns null without any lookup.
    /// </summary>
    GameObject GetBtOfID()
    {
        GameObject bt = null;
        if (btName != "0")
        {
            bt = GetBt(btName);
        }
        return bt;
    }
    GameObject GetArrowObjOfID()
    {
        GameObject bt = null;
        if (arrowObjName != "0")
        {
            bt = GetBt(arrowObjName);
        }
        return bt;
    }

    /// <summary>
    /// Search order: a public field on the menu-scene holder, then a public method with no
    /// arguments there, then the same two on the game-scene holder. The first non-null result wins.
    /// Each holder's Instance must exist once the search reaches it, and a value that is not a
    /// GameObject makes the cast throw.
    /// </summary>
    GameObject GetBt(string name)
    {
        GameObject obj = null;
        System.Reflection.FieldInfo fi = BtIndex_MenuScene.Instance.GetType().GetField(name);
        if (fi != null)
        {
            obj = (GameObject)fi.GetValue(BtIndex_MenuScene.Instance);
        }

        if (obj != null)
        {
            return obj;
        }

        System.Reflection.MethodInfo method = BtIndex_MenuScene.Instance.GetType().GetMethod(name);
        if (method != null)
        {
            obj = (GameObject)method.Invoke(BtIndex_MenuScene.Instance, null);
        }

        if (obj != null)
        {
            return obj;
        }

        fi = BtIndex_GameScene.Instance.GetType().GetField(name);
        if (fi != null)
        {
            obj = (GameObject)fi.GetValue(BtIndex_GameScene.Instance);
        }

        if (obj != null)
        {
            return obj;
        }

        method = BtIndex_GameScene.Instance.GetType().GetMethod(name);
        if (method != null)
        {
            obj = (GameObject)method.Invoke(BtIndex_GameScene.Instance, null);
        }

        return obj;
    }
}
