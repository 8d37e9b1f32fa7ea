/*
 * Reacts to the tutorial level's dialogue. TalkStart and TalkFunc receive a talk index and a line
 * count. Depending on these, they show the game GUI, lift a tutorial button onto the dialogue
 * panel with a pointing arrow, hide the arrow, or end the level as a win. ShowBtn and
 * BtClickCallback work as a pair: ShowBtn moves a button under UISay and subscribes to its click,
 * and that click moves it back, unsubscribes and advances the dialogue. Only one lifted button is
 * tracked at a time, in thisbtn and thisbtnobj.
 */
using UnityEngine;

public class TKTeachLvSrc : MonoBehaviour
{
    private static TKTeachLvSrc instance;
    /// <summary>
    /// Returns null until Awake has run on the scene's instance.
    /// </summary>
    public static TKTeachLvSrc Instance
    {
        get
        {
            return instance;
        }
    }
    private bool kuangbaoteach = false;

    #region-----------监听新手教学的行为-----------
    public enum TeachStab
    {
        start = 0,       
        opendoor = 1,    //  开门后
        atk = 2,         //  按攻击之后  
        touchatk = 3,    //  触碰按钮攻击之后    
        step1 = 4,       //  走到终点点1备份之后
        step2 = 5,       //  走到终点点2备份之后
        useitem1 = 6,    //  使用绿瓶子之后        
        step3 = 7,       //  走到终点点3备份之后
        useitem2 = 8,    //  使用 对话数据对应的  技能值 之后
        step4 = 9,       //  走到终点点4备份之后
        step5 = 10,      //  走到终点点5备份之后
        combo = 11,      //  释放第一次连击时
        teachend = 12,   //  释放完 最后一次连击时
    }
    #endregion

    private void Awake()
    {
        instance = this;
    }

    public void TeachKB()
    {
    }

    void Update()
    {
    }


    private void TouchFireButton(Vector2 pos)
    {
    }

    /// <summary>
    /// 点击屏幕左侧 推进教学对话
    /// </summary>
    /// <param name="pos"></param>
    private void TouchBombButton(Vector2 pos)
    {
        // Only touches in the left 35% of the screen count. On a 1000-pixel-wide screen, pos.x
        // must be below 350.
        if (pos.x < Screen.width * 0.35f)
        {
            /// 交给教学的系统  
            UISay.Instance.TalkClick();
        }
    }

    #region --- TeachEvent ---
    private int m_talkindex;    //  对详细情节的监听 
    /// <summary>
    ///  游戏新手教程 调用的地方
    /// </summary>
    /// <param name="ttalkindex"></param>
    /// <param name="tcount"></param>
    public void TalkStart(int ttalkindex, int tcount)
    {
        m_talkindex = ttalkindex;
        m_count = tcount;
        // Talk 8 lifts btBiSha as it starts. TalkFunc's branch for index 8 later hides the arrow
        // again.
        if (ttalkindex == 8)
        {
            /// 大招 第二次    创建并 挂载
            ShowBtn(BtIndex_GameScene.Instance.btBiSha);

        }
    }

    public GameObject thisbtn;      //   当前 挂载的按钮
    public GameObject thisbtnobj;   //   这个按钮 原来的父节点
    public void ShowBtn(GameObject btn)
    {
        thisbtn = btn;

        //  监听到这个按钮的点击
        UIEventListener.Get(btn).onClick += BtClickCallback;

        //  保存父节点  并  更改父节点
        thisbtnobj = btn.transform.parent.gameObject;
        // The button is deactivated around the parent change and ends up active under UISay,
        // whatever its state was before.
        btn.SetActive(false);
        btn.transform.parent = UISay.Instance.transform;
        btn.SetActive(true);


        //  箭头的赋值
        TeachArrowScr.Instance.Show();
        // The arrow takes the button's local position moved 100 back on z. A button at (120, -80,
        // 0) puts the arrow at (120, -80, -100).
        Vector3 _pos = new Vector3(btn.transform.localPosition.x, btn.transform.localPosition.y, btn.transform.localPosition.z - 100);
        TeachArrowScr.Instance.SetPosition(_pos);
    }

    /// <summary>
    /// 监听到 挂载的按钮被点击了
    /// </summary>
    /// <param name="p_bt"></param>
    public void BtClickCallback(GameObject p_bt)
    {
        // Unsubscribing first stops the handler from stacking if the same button is lifted again
        // later.
        UIEventListener.Get(thisbtn).onClick -= BtClickCallback;

        // The active state is read before the move, so the button returns to its saved parent
        // exactly as active or inactive as it was.
        bool _isact = thisbtn.activeSelf;
        thisbtn.SetActive(false);
        thisbtn.transform.parent = thisbtnobj.transform;
        thisbtn.SetActive(_isact);
        // A null thisbtn means no button is currently lifted.
        thisbtn = null;

        UISay.Instance.TalkClick();
    }

    private int m_count;
    public bool TalkFunc(int ttalkindex, int tcount)
    {
        m_talkindex = ttalkindex;
        m_count = tcount;


        if (ttalkindex == 0)
        {
            if (tcount == 1)
            {
                PublicUIManager.Instance.GameGUI.SetActive(true);
            }
        }
        else if (ttalkindex == 6)
        {
            // The skill button is lifted only on the first line of talk 6.
            if (m_count == 1)
            {
                //  技能按钮   
                ShowBtn(BtIndex_GameScene.Instance.btSkill);
            }
        }
        else if (ttalkindex == 8)
        {
            //  取消箭头 
            TeachArrowScr.Instance.gameObject.SetActive(false);
        }
        else if (ttalkindex == 11)
        {
            if (tcount == 1)
            {
                //  连招按钮
                ShowBtn(BtIndex_GameScene.Instance.btCombo);
            }

            if (tcount == 2)
            {
                //  取消箭头 
                TeachArrowScr.Instance.gameObject.SetActive(false);
            }
        }
        else if (ttalkindex == 12)
        {
            if (m_count == 1)
            {
                // The first line of talk 12 ends the level as a win at once.
                GameManager.Instance.GameOver(EnumData.OverKind.Win);
            }

        }

        // 对话播放完毕后 返回游戏UI
        if (tcount < SysTable.GetLevelTalkCount(God.Instance.levelDataM.curLevelIndex, ttalkindex))
        {
            return false;
        }
        else
        {

            GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
            return true;
        }
    }

    #endregion
}
