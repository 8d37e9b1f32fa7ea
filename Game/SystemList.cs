/*
 * Requests ranking and helper lists from the server and turns each JSON response into ListInfo
 * rows. GetRankOfWeek sends the HTTP request. The matching callback parses the reply, updates
 * mRanking for the two ranking lists, and passes the rows to InitList. InitList rebuilds the
 * shared mList, fills in help costs from HelpSystem, sorts friend and stranger lists by fight
 * value, and then raises mEventList so the UI can refresh. All four list types write into the same
 * mList, so it holds whichever response was parsed last.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using static EnumData;

/// <summary>
/// One row of a ranking or helper list. The tank, hp, atk and equipment fields hold the "max"
/// variants when the row comes from the fight ranking.
/// </summary>
public class ListInfo {

    public MiliRank rank;//军阶等级
    public TankKind tank;//坦克类型
    public int tankLv;
    public int tankStar;
    public int maxScore;//当前记录
    public int fight;//战力值

    //最高状态
    public int hp;
    public int atk;
    public string nickName;
    public string userId;
    public Equip cannon;//炮管
    public Equip huJia;//坦克护甲
    public Equip lvDai;//坦克履带
    public Equip paoTong;//炮筒

    //在线协助积分奖励
    public int scoreAdd;

    /// <summary>
    /// Price, currency and score bonus for asking this player for help, filled by InitList from
    /// HelpSystem.
    /// </summary>
    public int helpPrice;
    public Currency helpCurrency;
    public bool helpEnd;//是否协助次数完了
}

public class SystemList : MonoBehaviour{
    public delegate void EventList();
    /// <summary>
    /// Raised at the end of every InitList, after mList has been rebuilt.
    /// </summary>
    public EventList mEventList;

    private static SystemList instance;
    public static SystemList Instance
    {
        get
        {
            return instance;
        }
    }

    public List<ListInfo> mList = new List<ListInfo>();
    /// <summary>
    /// The player's own rank. It starts at 999 and is overwritten only by the week and fight
    /// ranking responses.
    /// </summary>
    public int mRanking = 999;

    void Awake()
    {
        // A second instance removes only this component, not its GameObject, and leaves the first
        // one as Instance.
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    /// <summary>
    /// Dispatches all four ListType values, not only the weekly ranking. Each one calls a different
    /// server port, and the result arrives later through the matching FHttp callback.
    /// </summary>
    public void GetRankOfWeek(ListType p_type)
    {
        switch (p_type)
        {
            case ListType.ListOfWeek:
                //周排行榜
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetListOfWorld(), FHttpRankOfWeek);
                break;
            case ListType.ListOfFight:
                //战力排行榜
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetZhanLiOfWorld(),FHttpRankOfFight);
                break;
            case ListType.ListOfStranger:
                //陌生人好友列表
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_StrangerHelpList(), FHttpRankOfStranger);
                break;
            case ListType.ListOfFriends:
                //好友排行榜列表        统一列名
                ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_GetListOfFirends_OfRank(), FHttpRankOfFriends);
                break;
        }
    }

    //初始化数据
    void InitList(ListType p_type, List<ListInfo> p_listArr, JsonData p_listData)
    {
        // Clears the target list first, so the old rows are gone even if parsing a later row
        // throws.
        p_listArr.Clear();
        for (int i = 0; i < p_listData.Count; i++)
        {
            ListInfo t_list = new ListInfo();
            t_list.nickName = p_listData[i]["nickName"].ToString();
            t_list.userId = p_listData[i]["userId"].ToString();
            t_list.maxScore = (int)p_listData[i]["score"];
            t_list.fight = (int)p_listData[i]["fightValue"];

            //封装成熟过类型
            string tankId = "tankId";
            string tankLv = "tankLv";
            string tankStar = "tankStar";

            string hp = "hp";
            string atk = "atk";

            string equipInfo = "equipInfo";
            // The fight ranking reads the max-prefixed keys. For example, hp comes from "maxHp"
            // there, but from "hp" in the other lists.
            if(p_type == ListType.ListOfFight)
            {
                tankId = "maxTankId";
                tankLv = "maxTankLv";
                tankStar = "maxTankStar";

                equipInfo = "maxEquipInfo";

                hp = "maxHp";
                atk = "maxAtk";
            }

            t_list.tank = ServerManager.GetTank_OfID((int)p_listData[i][tankId]);
            t_list.tankLv = (int)p_listData[i][tankLv];
            t_list.tankStar = (int)p_listData[i][tankStar];

            //最高属性显示
            t_list.hp = (int)p_listData[i][hp];
            t_list.atk = (int)p_listData[i][atk];

            //装备信息
            if (p_listData[i][equipInfo].Count != 0)
            {
                // When equipInfo is not empty, it must contain at least four entries in the order
                // cannon, armour, track, barrel, because indexes 0 to 3 are read without checking
                // the length.
                t_list.cannon = JsonMapper.ToObject<Equip>(p_listData[i][equipInfo][0].ToJson());
                t_list.huJia = JsonMapper.ToObject<Equip>(p_listData[i][equipInfo][1].ToJson());
                t_list.lvDai = JsonMapper.ToObject<Equip>(p_listData[i][equipInfo][2].ToJson());
                t_list.paoTong = JsonMapper.ToObject<Equip>(p_listData[i][equipInfo][3].ToJson());
            }

            ///在线协助积分奖励
            if (p_type == ListType.ListOfFriends)
            {
                // Friends are priced with PriceHelp_Friend and have their currency chosen by
                // helpTimes_isFriend.
                t_list.scoreAdd = HelpSystem.Instance.ScoreAdd_Friend(t_list.fight);
                t_list.helpPrice = HelpSystem.Instance.PriceHelp_Friend(t_list.fight);
                // The first three helps cost gold. From a count of 3 upward, diamonds are charged
                // instead.
                if (HelpSystem.Instance.helpTimes_isFriend < 3)
                {
                    t_list.helpCurrency = Currency.Gold;
                }
                else
                {
                    t_list.helpCurrency = Currency.diamond;
                }

            }
            else
            {
                // The score bonus uses the friend formula here too, but the price uses
                // PriceHelp_MoShengRen and the currency depends on helpTimes_isGale.
                t_list.scoreAdd = HelpSystem.Instance.ScoreAdd_Friend(t_list.fight);
                t_list.helpPrice = HelpSystem.Instance.PriceHelp_MoShengRen(t_list.fight);
                
                if (HelpSystem.Instance.helpTimes_isGale < 3)
                {
                    t_list.helpCurrency = Currency.Gold;
                }
                else
                {
                    t_list.helpCurrency = Currency.diamond;
                }
            }

            p_listArr.Add(t_list);
        }

        // Only helper lists are re-sorted. The week and fight rankings keep the order the server
        // sent.
        if(p_type == ListType.ListOfStranger || p_type == ListType.ListOfFriends)
        {
            SortOfFight(p_listArr);
        }

        //刷新UI
        if (mEventList != null)
        {
            mEventList();
        }
    }

    //HTTP_周排行榜
    void FHttpRankOfWeek(string _text)
    {
        Debuger.Log("FHttpRankOfWeek>>" + _text);
        JsonData _jd = JsonMapper.ToObject(_text);

        JsonData rankData = _jd["data"]["rankData"];
        
        // Cast straight to int, so the response must contain a numeric rankNo.
        mRanking = (int)_jd["data"]["rankNo"];

        InitList(ListType.ListOfWeek, mList, rankData);
    }

    //HTTP_战力排名榜
    void FHttpRankOfFight(string _text)
    {
        Debuger.Log("FHttpRankOfFight>>" + _text);
        JsonData _jd = JsonMapper.ToObject(_text);

        JsonData rankData = _jd["data"]["rankData"];

        mRanking = (int)_jd["data"]["rankNo"];

        InitList(ListType.ListOfFight, mList, rankData);
    }

    //HTTP_获取陌生人列表
    void FHttpRankOfStranger(string p_text)
    {
        Debuger.Log("FHttpRankOfStranger>>" + p_text);
        JsonData _jd = JsonMapper.ToObject(p_text);
        // Here the rows are the whole "data" array, with no rankData or rankNo, so mRanking keeps
        // its previous value.
        JsonData _rankData = _jd["data"];

        InitList(ListType.ListOfStranger, mList, _rankData);
    }

    //HTTP_获取好友列表
    void FHttpRankOfFriends(string _text)
    {
        Debuger.Log("FHttpRankOfFriends>>" + _text);
        JsonData _jd = JsonMapper.ToObject(_text);
        JsonData rankData = _jd["data"];
        InitList(ListType.ListOfFriends, mList, rankData);
    }

    #region 排序
    //排序
    void SortOfFight(List<ListInfo> p_list)
    {
        // Bubble sort by descending fight that stops after a pass with no swaps. Equal values are
        // never swapped. Example: [10, 30, 20] becomes [30, 10, 20] and then [30, 20, 10] in the
        // first pass, and the second pass makes no swaps and ends the sort.
        int i, j;
        ListInfo t_info;
        bool t_end = false;
        for (i = 1; i < p_list.Count && !t_end; i++)
        {
            t_end = true;
            for (j = 0; j < p_list.Count - i; j++)
            {
                if (p_list[j].fight < p_list[j + 1].fight)
                {
                    t_end = false;
                    t_info = p_list[j];
                    p_list[j] = p_list[j + 1];
                    p_list[j + 1] = t_info;
                }
            }
        }
    }
    #endregion
}
