/*
 * Lists the unlocked drivers, those with a level above zero, that can fill one seat, and sends the
 * chosen one to the server for that seat. InitShow must run after Awake with the seat number. It
 * fills roles and creates one row per role, naming each row and button by its index in roles.
 * BtChuZhanCallback uses that index to look the role up again. A successful reply reloads
 * SystemRole and swaps this panel for the Driver UI, and the back button makes the same swap
 * without a request.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UIDriverWarehouse : MonoBehaviour
{
	private  Transform mTransform;
    private GameObject btBack;

    private GameObject itemParent;

    /// <summary>
    /// Candidate roles in row order; a row's index here is also the name of its item and button,
    /// which BtChuZhanCallback parses to find the role.
    /// </summary>
    List<RoleIndex> roles = new List<RoleIndex>();
    /// <summary>
    /// Seat being filled, 1 to 4 as tested in IsChuZhan; any other value matches no seat, so every
    /// unlocked role becomes a candidate.
    /// </summary>
    private int seatIndex;
	// Awake is called once when the script starts execution
	void Awake () {
        mTransform = transform;
        btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        itemParent = mTransform.FindChild("Scroll View").FindChild("Grid").gameObject;

        UIEventListener.Get(btBack).onClick = BtBackCallback;
	}

    /// <summary>
    /// 检测当前英雄是否出战
    /// </summary>
    /// <param name="p_role"></param>
    /// <returns></returns>
    bool IsChuZhan(RoleIndex p_role)
    {
        // Compares the role only with the driver of the seat in seatIndex, so a role sitting in a
        // different seat does not count here and stays in the list.
        if (seatIndex == 1 && p_role == SystemRole.Instance.MainDriver)
        {
            return true;
        }
        else if (seatIndex == 2 && p_role == SystemRole.Instance.Driver02)
        {
            return true;
        }
        else if (seatIndex == 3 && p_role == SystemRole.Instance.Driver03)
        {
            return true;
        }
        else if (seatIndex == 4 && p_role == SystemRole.Instance.Driver04)
        {
            return true;
        }
        return false;
    }

    public void InitShow(int p_seat)
    {
        seatIndex = p_seat;
        roles.Clear();

        // A level above zero is the unlock test; the six roles are checked in a fixed order, and
        // that order becomes the row order.
        if (SystemRole.Instance.GetLv(RoleIndex.MrA) > 0 && !IsChuZhan(RoleIndex.MrA))
        {
            roles.Add(RoleIndex.MrA);
        }

        if (SystemRole.Instance.GetLv(RoleIndex.MrB) > 0 && !IsChuZhan(RoleIndex.MrB))
        {
            roles.Add(RoleIndex.MrB);
        }

        if (SystemRole.Instance.GetLv(RoleIndex.MrC) > 0 && !IsChuZhan(RoleIndex.MrC))
        {
            roles.Add(RoleIndex.MrC);
        }

        if (SystemRole.Instance.GetLv(RoleIndex.MrD) > 0 && !IsChuZhan(RoleIndex.MrD))
        {
            roles.Add(RoleIndex.MrD);
        }

        if (SystemRole.Instance.GetLv(RoleIndex.MrMaKuSi) > 0 && !IsChuZhan(RoleIndex.MrMaKuSi))
        {
            roles.Add(RoleIndex.MrMaKuSi);
        }

        if (SystemRole.Instance.GetLv(RoleIndex.MrShanDian) > 0 && !IsChuZhan(RoleIndex.MrShanDian))
        {
            roles.Add(RoleIndex.MrShanDian);
        }

        for (int i = 0; i < roles.Count; i++)
        {
            int t_roleLv = SystemRole.Instance.GetLv(roles[i]);
            int t_starLv = SystemRole.Instance.GetStarLv(roles[i]);

            // Each row is a new instance of the prefab loaded from Resources, parented under the
            // grid and named by its index.
            GameObject t_item = NGUITools.AddChild(itemParent, Resources.Load("ItemPrefabOfDriverWarehouse") as GameObject);
            t_item.name = i.ToString();
            string roleType = string.Empty;
            // The main driver gets the first label, a role in seat 2, 3 or 4 gets the second, and
            // any other role gets no label.
            if (roles[i] == SystemRole.Instance.MainDriver)
            {
                roleType = "主驾驶";
            }
            else if (roles[i] == SystemRole.Instance.MainDriver || roles[i] == SystemRole.Instance.Driver02 || roles[i] == SystemRole.Instance.Driver03 || roles[i] == SystemRole.Instance.Driver04)
            {
                roleType = "副驾驶";
            }
            //姓名、等级、星级、描述、头像
            t_item.transform.FindChild("LabelName_warehouse").GetComponent<UILabel>().text = SystemRole.Instance.GetName(roles[i]) + " Lv." + t_roleLv + "    " + Global.Instance.GetColorValue("la") + roleType;
            t_item.transform.FindChild("Stars").GetComponent<UIStarLevel>().SetStarLevel(t_starLv);
            // The skill level shown is the star level; score, life and attack bonuses come from
            // SystemRole using the role level and star level read above.
            t_item.transform.FindChild("LabelAbout_warehouse").GetComponent<UILabel>().text = "技能：" + SystemRole.Instance.GetSkillName(roles[i]) + " Lv." + t_starLv + "\n得分加成 +" + SystemRole.Instance.GetScoreAdd(t_roleLv) + "%   生命值 +" + SystemRole.Instance.GetHp(roles[i], t_starLv, t_roleLv) + "   攻击力 +" + SystemRole.Instance.GetATK(roles[i], t_starLv, t_roleLv);
            t_item.transform.FindChild("Ico").FindChild("SpriteIco").GetComponent<UISprite>().spriteName = SystemRole.Instance.GetHeadIco(roles[i]);

            GameObject t_itemBt = t_item.transform.FindChild("ButtonState").gameObject;
            // The button takes the row index too, so the click callback can map it back to roles.
            t_itemBt.name = i.ToString();
            UIEventListener.Get(t_itemBt).onClick = BtChuZhanCallback;
        }
        // Asks the grid to lay out the new rows and resets the scroll view, so the list opens at
        // its start.
        itemParent.GetComponent<UIGrid>().repositionNow = true;
        itemParent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 出战回调
    /// </summary>
    /// <param name="p_text"></param>
    void FHttpChuZhan(string p_text)
    {
        Debuger.Log("FHttpChuZhan<<" + p_text);
        JsonData t_jd = LitJson.JsonMapper.ToObject(p_text);
        // Only ret 1000 applies the result; any other code leaves this panel open with its list
        // unchanged.
        if (t_jd["ret"].ToString() == "1000")
        {
            // Role data is reloaded from the response before the Driver UI is built, so that UI
            // sees the new seating.
            SystemRole.Instance.InitData(t_jd);
            UIMananger.Instance.DestroyUI(this.gameObject);
            UIMananger.Instance.InstantiateUI(GameUI.Driver);
        }
    }

    void BtChuZhanCallback(GameObject p_bt)
    {
        // The button name is the row index set in InitShow; the request pairs that role's ID with
        // seatIndex, and the reply goes to FHttpChuZhan.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_SetDriverPosition(SystemRole.Instance.GetIDOfRole(roles[int.Parse(p_bt.name)]), seatIndex), FHttpChuZhan);
    }

    void BtBackCallback(GameObject p_bt)
    {
        // Going back sends no request and makes the same swap to the Driver UI as a successful
        // reply.
        UIMananger.Instance.DestroyUI(this.gameObject);
        UIMananger.Instance.InstantiateUI(GameUI.Driver);
    }
}
