/*
 * Shows a mail panel with three tabs: system mail, whose fromUserId is systemId; private mail,
 * which is every other entry; and friend invites from a separate list, all read from
 * ServerData.Instance.database. The InitListInfoIndex coroutine filters the data into per-tab
 * lists and spawns one row per entry. It waits a frame, then collects each row's labels and button
 * by child index and fills them. A row button's name is its row index. OnLingQuCallback walks the
 * source data again to find the matching entry, keeps it in _tempEmailData and opens an alert
 * whose buttons send a delete or invite-reply request. Replies update ServerData and rebuild the
 * list, and ClearList destroys rows and refreshes the tab badges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class UIEmail : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke last; null until then.
    /// </summary>
    private static UIEmail instance;

    public static UIEmail Instance
    {
        get { return instance; }
    }

    private enum EmailType
    {
        SystemEmail = 0,
        PrivateEmail = 1,
        InviteEmail = 2
    }

    /// <summary>
    /// Tab last built by InitListInfoIndex; the tab buttons skip rebuilding when the toggled tab
    /// equals it.
    /// </summary>
    private EmailType lastShowType;

    public GameObject buttonBack;
    public GameObject bt_System;
    public GameObject bt_Private;
    public GameObject bt_firends;
    private UIScrollView view;
    public GameObject listParent;
    /// <summary>
    /// Rows, labels and buttons of the last built list, all indexed by row; ClearList destroys the
    /// rows held in list.
    /// </summary>
    private GameObject[] list;
    private UILabel[] titles;
    private UILabel[] contents;
    private UILabel[] times;
    private GameObject[] buttons;

    public GameObject down;
    public Transform downPoint;
    public Transform centerPoint;

    private int id;

    public GameObject tanHao_System;
    public GameObject tanHao_Private;
    public GameObject tanHao_Invite;

    /// <summary>
    /// Entry picked by the last row-button click; the alert callbacks read its _id and fromUserId,
    /// and the delete reply reads its attachments.
    /// </summary>
    private JsonData _tempEmailData;
    /// <summary>
    /// Entries of each tab, refilled in source order by each InitListInfoIndex run.
    /// </summary>
    private List<JsonData> _systemEmails = new List<JsonData>();
    private List<JsonData> _privateEmails = new List<JsonData>();
    private List<JsonData> _inviteEmails = new List<JsonData>();

    void Awake()
    {
        instance = this;
        view = listParent.transform.parent.GetComponent<UIScrollView>();
        UIEventListener.Get(buttonBack).onClick = OnBackCallback;
        UIEventListener.Get(bt_System).onClick = BT_SystemEmailCallback;
        UIEventListener.Get(bt_Private).onClick = BT_PrivateEmailCallback;
        UIEventListener.Get(bt_firends).onClick = BT_FriendsEmailCallback;
    }

    private EmailType CurShowEmailType()
    {
        // System is the fallback when neither the Private nor the friends toggle is on, and
        // Private wins if both are on.
        EmailType t_emailType = EmailType.SystemEmail;
        if (bt_Private.GetComponent<UIToggle>().value)
        {
            t_emailType = EmailType.PrivateEmail;
        }
        else if (bt_firends.GetComponent<UIToggle>().value)
        {
            t_emailType = EmailType.InviteEmail;
        }
        return t_emailType;
    }

    #region Refeash email list
    private void SortOfEmail(List<JsonData> list)
    {
    }

    private IEnumerator InitListInfoIndex(EmailType p_type)
    {
        List<JsonData> t_emails = new List<JsonData>();

        // All three lists are cleared though only one is refilled, and lastShowType is set before
        // the empty checks, so an empty tab still counts as shown.
        _systemEmails.Clear();
        _privateEmails.Clear();
        _inviteEmails.Clear();
        TanHao();
        lastShowType = p_type;
        if (p_type != EmailType.InviteEmail)
        {
            // A null emailInfo, or one whose text is -1, means there is no mail to list; invites
            // come from firendsAddInfo and need at least one entry.
            if (ServerData.Instance.database.emailInfo == null) yield break;
            if (ServerData.Instance.database.emailInfo.ToString() == "-1") yield break;
        }
        else
        {
            if (ServerData.Instance.database.firendsAddInfo == null) yield break;
            if (ServerData.Instance.database.firendsAddInfo.Count <= 0) yield break;
        }

        JsonData t_jd = ServerData.Instance.database.emailInfo;
        int t_infoLenth = 0;

        switch (p_type)
        {
            case EmailType.SystemEmail:
                // System mail is any entry whose fromUserId is exactly systemId; the private case
                // takes every other entry.
                for (int i = 0; i < ServerData.Instance.database.emailInfo.Count; i++)
                {
                    if (ServerData.Instance.database.emailInfo[i]["fromUserId"].ToString() == "systemId")
                    {
                        ++t_infoLenth;
                        _systemEmails.Add(ServerData.Instance.database.emailInfo[i]);
                    }
                }
                SortOfEmail(_systemEmails);
                t_emails = _systemEmails;
                break;
            case EmailType.PrivateEmail:
                for (int i = 0; i < ServerData.Instance.database.emailInfo.Count; i++)
                {
                    if (ServerData.Instance.database.emailInfo[i]["fromUserId"].ToString() != "systemId")
                    {
                        ++t_infoLenth;
                        _privateEmails.Add(ServerData.Instance.database.emailInfo[i]);
                    }
                }
                SortOfEmail(_privateEmails);
                t_emails = _privateEmails;
                break;
            case EmailType.InviteEmail:
                t_jd = ServerData.Instance.database.firendsAddInfo;
                t_infoLenth = ServerData.Instance.database.firendsAddInfo.Count;
                for (int i = 0; i < ServerData.Instance.database.firendsAddInfo.Count; i++)
                {
                    _inviteEmails.Add(ServerData.Instance.database.firendsAddInfo[i]);
                }
                SortOfEmail(_inviteEmails);
                t_emails = _inviteEmails;
                break;
        }

        UIGrid _grid = listParent.GetComponent<UIGrid>();
        // One row per counted entry, named by its index; rows are added after whatever children
        // listParent still holds.
        for (int i = 0; i < t_infoLenth; i++)
        {
            GameObject _item = NGUITools.AddChild(listParent, (GameObject)Resources.Load("ItemPrefabOfEmail"));
            _item.name = i.ToString();
        }

        _grid.repositionNow = true;
        view.ResetPosition();

        // Waiting one frame lets rows passed to Destroy by ClearList leave listParent, because
        // Unity removes them only at the end of the frame, so childCount below counts just the new
        // rows.
        yield return null;

        list = new GameObject[listParent.transform.childCount];
        titles = new UILabel[listParent.transform.childCount];
        contents = new UILabel[listParent.transform.childCount];
        times = new UILabel[listParent.transform.childCount];
        buttons = new GameObject[listParent.transform.childCount];

        for (int i = 0; i < listParent.transform.childCount; i++)
        {
            list[i] = listParent.transform.GetChild(i).gameObject;
            titles[i] = listParent.transform.GetChild(i).FindChild("title").GetComponent<UILabel>();
            contents[i] = listParent.transform.GetChild(i).FindChild("content").GetComponent<UILabel>();
            times[i] = listParent.transform.GetChild(i).FindChild("time").GetComponent<UILabel>();
            buttons[i] = listParent.transform.GetChild(i).FindChild("ButtonLingQu").gameObject;
            // Each claim button is renamed to its row index, which OnLingQuCallback parses to find
            // the entry.
            buttons[i].name = i.ToString();
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            UIEventListener.Get(buttons[i]).onClick = OnLingQuCallback;
        }
        int t_listIndex = 0;
        // Rows are filled in list order; the sender tests repeat the filter above, so each entry
        // takes the next row. Timestamps are parsed as long, turned into a date by
        // ServerManager.GetServerDate and shown as yyyy-MM-dd HH:mm.
        for (int i = 0; i < t_emails.Count; i++)
        {
            switch (p_type)
            {
                case EmailType.SystemEmail:
                    if (_systemEmails[i]["fromUserId"].ToString() == "systemId")
                    {
                        titles[t_listIndex].text = _systemEmails[i]["messageTitle"].ToString();
                        contents[t_listIndex].text = _systemEmails[i]["messageTheme"].ToString();
                        times[t_listIndex].text = ServerManager.GetServerDate(long.Parse(_systemEmails[i]["timestamp"].ToString())).ToString("yyyy-MM-dd HH:mm");
                        ++t_listIndex;
                    }
                    break;
                case EmailType.PrivateEmail:
                    if (_privateEmails[i]["fromUserId"].ToString() != "systemId")
                    {
                        titles[t_listIndex].text = _privateEmails[i]["messageTitle"].ToString();
                        contents[t_listIndex].text = _privateEmails[i]["messageTheme"].ToString();
                        times[t_listIndex].text = ServerManager.GetServerDate(long.Parse(_privateEmails[i]["timestamp"].ToString())).ToString("yyyy-MM-dd HH:mm");
                        ++t_listIndex;
                    }
                    break;
                case EmailType.InviteEmail:
                    // Invite rows use a fixed title, and their text comes from msgContent instead
                    // of the mail fields.
                    titles[t_listIndex].text = "好友请求";
                    contents[t_listIndex].text = _inviteEmails[i]["msgContent"].ToString();
                    times[t_listIndex].text = ServerManager.GetServerDate(long.Parse(_inviteEmails[i]["timestamp"].ToString())).ToString("yyyy-MM-dd HH:mm");
                    ++t_listIndex;
                    break;
            }
        }

        SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_email, 0);
    }

    /// <summary>
    /// Sets the tab badges: a badge is on when that kind of mail exists. It runs before the data is
    /// checked for null, so it skips null data and a non-list emailInfo itself.
    /// </summary>
    private void TanHao()
    {
        // Badges are switched off first on each call, so a badge from earlier data does not stay
        // lit.
        tanHao_Invite.SetActive(false);
        tanHao_System.SetActive(false);
        tanHao_Private.SetActive(false);
        if (ServerData.Instance.database.firendsAddInfo != null && ServerData.Instance.database.firendsAddInfo.Count > 0)
        {
            tanHao_Invite.SetActive(true);
        }
        if (ServerData.Instance.database.emailInfo == null || !ServerData.Instance.database.emailInfo.IsArray) return;
        if (ServerData.Instance.database.emailInfo.Count == 0) return;
        for (int i = 0; i < ServerData.Instance.database.emailInfo.Count; ++i)
        {
            if (ServerData.Instance.database.emailInfo[i]["fromUserId"].ToString() == "systemId") tanHao_System.SetActive(true);
        }
        for (int i = 0; i < ServerData.Instance.database.emailInfo.Count; ++i)
        {
            if (ServerData.Instance.database.emailInfo[i]["fromUserId"].ToString() != "systemId") tanHao_Private.SetActive(true);
        }
    }
    #endregion

    #region Save it
    void OnEnable()
    {
        // Display slides the panel in and then sets the System toggle. The list starts loading at
        // the same time, for the System tab, which is selected here first.
        bt_System.GetComponent<UIToggle>().value = true;
        bt_Private.GetComponent<UIToggle>().value = false;
        bt_firends.GetComponent<UIToggle>().value = false;
        StartCoroutine("Display");
        StartCoroutine(InitListInfoIndex(CurShowEmailType()));
        TanHao();
    }

    void OnDisable()
    {
        // Destroys the rows when the panel is hidden, so the next OnEnable builds into an empty
        // grid.
        ClearList();
    }

    private void ClearList()
    {
        // Destroys each row of the last build, then refreshes the badges from the current data.
        if (list != null && list.Length > 0)
        {
            for (int i = 0; i < list.Length; i++)
            {
                Destroy(list[i]);
            }
        }
        TanHao();
    }

    private void OnHandleSaveCallback(string _text)
    {
    }

    #endregion

    #region Button Callback
    /// <summary>
    /// 领取邮件物品回调
    /// </summary>
    /// <param name="_text"></param>
    private void OnRemoveEmailCallback(string _text)
    {
        Debug.Log("OnRemoveEmailCallback<<" + _text);
        JsonData _jd = LitJson.JsonMapper.ToObject(_text);
        // Both ret 1000 and -3001 store the new mail data and rebuild the current tab; any other
        // code leaves the grid empty, since GetEmailBounds cleared it before sending.
        if (_jd["ret"].ToString() == "1000"
            || _jd["ret"].ToString() == "-3001")
        {
            ServerData.Instance.SetEmailInfo(_jd);
            StartCoroutine(InitListInfoIndex(CurShowEmailType()));

            // The attachment is saved only when isAttach is true; _tempEmailData still holds the
            // clicked entry, so its attachment is read even though the stored mail was just
            // replaced.
            if ((bool)_tempEmailData["isAttach"])
            {
                ServerData.Instance.SaveBoundsObjects(_tempEmailData["attachment"], OnHandleSaveCallback);
            }

        }
    }

    private void GetEmailBounds(string _tag)
    {
        // Rows are cleared before the delete request, so the rebuild in OnRemoveEmailCallback
        // starts from an empty grid.
        ClearList();
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_DeleteEmail(_tempEmailData["_id"].ToString()), OnRemoveEmailCallback);
    }

    #region UP - Invite
    private void ReplyFriendInviteFinish(string _text)
    {
        Debuger.Log("ReplyFriendInviteFinish>>" + _text);
        JsonData _jd = LitJson.JsonMapper.ToObject(_text);
        // Both ret 1000 and -1020 replace the stored invite data and rebuild the current tab.
        if (_jd["ret"].ToString() == "1000"
            || _jd["ret"].ToString() == "-1020")
        {
            ServerData.Instance.SetFirendAddEmail(_jd);
            StartCoroutine(InitListInfoIndex(CurShowEmailType()));
        }
    }

    private void ReplyFriendInvite_0(string _tag)
    {
        ClearList();
        // The first argument is 0 from the alert's back button and 1 from its enter button; both
        // calls send the sender ID and the invite's _id.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_ReplyFriendInvite(0, _tempEmailData["fromUserId"].ToString(), _tempEmailData["_id"].ToString()), ReplyFriendInviteFinish);

    }

    private void ReplyFriendInvite_1(string _tag)
    {
        ClearList();
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_ReplyFriendInvite(1, _tempEmailData["fromUserId"].ToString(), _tempEmailData["_id"].ToString()), ReplyFriendInviteFinish);
    }
    #endregion

    private void OnLingQuCallback(GameObject _button)
    {
        // The row index counts only entries that pass the current tab's filter. Example: with
        // senders systemId, u1, systemId and button 1 on the System tab, entry 0 matches at count
        // 0 and the count becomes 1, entry 1 is skipped, and entry 2 matches at count 1 and is
        // picked.
        JsonData _jd = ServerData.Instance.database.emailInfo;
        int _temp = 0;
        switch (CurShowEmailType())
        {
            case EmailType.SystemEmail:
                for (int i = 0; i < _jd.Count; i++)
                {
                    if (_jd[i]["fromUserId"].ToString() == "systemId")
                    {
                        if (_temp.ToString() == _button.name)
                        {
                            _tempEmailData = _jd[i];
                            Debug.Log("_tempEmailData<<" + i);
                            break;
                        }
                        _temp++;
                    }
                }
                break;
            case EmailType.PrivateEmail:
                for (int i = 0; i < _jd.Count; i++)
                {
                    if (_jd[i]["fromUserId"].ToString() != "systemId")
                    {
                        if (_temp.ToString() == _button.name)
                        {
                            _tempEmailData = _jd[i];
                            break;
                        }
                        _temp++;
                    }
                }
                break;
            case EmailType.InviteEmail:
                _jd = ServerData.Instance.database.firendsAddInfo;
                // Invite rows map straight to firendsAddInfo, since that list is not filtered.
                _tempEmailData = _jd[int.Parse(_button.name)];
                break;
        }

        if (CurShowEmailType() != EmailType.InviteEmail)
        {
            // The alert shows messageContent, while the list row showed messageTheme.
            UIAlertView _alert = PublicUIManager.Instance.CreateAlertView();
            _alert.SetLabelText(_tempEmailData["messageTitle"].ToString());
            _alert.SetAbount(_tempEmailData["messageContent"].ToString());
            if ((bool)_tempEmailData["isAttach"])
            {
                // Each attachment becomes an alert item, with its icon looked up in goodsInfoList
                // by attachType and attachCount as the amount shown.
                int itemCount = _tempEmailData["attachment"].Count;
                AlertItem[] items = new AlertItem[itemCount];
                for (int i = 0; i < itemCount; i++)
                {
                    Debuger.Log("邮件物品ID>>" + _tempEmailData["attachment"][i]["attachType"].ToString());
                    string _sprite = God.Instance.goodsInfoM.goodsInfoList[_tempEmailData["attachment"][i]["attachType"].ToString()].icoName;
                    items[i] = new AlertItem(_sprite, (int)_tempEmailData["attachment"][i]["attachCount"], _tempEmailData["attachment"][i]["attachType"].ToString());
                }
                _alert.SetItems(items, UIAlertView.DisplayType.smallIco);
                _alert.SetModeOneButton("领取");
            }
            else
            {
                // Mail without attachments gets an empty item list and two buttons.
                _alert.SetItems(new AlertItem[0], UIAlertView.DisplayType.smallIco);
                _alert.SetModeThreeButton("删除", "关闭");
            }

            // The enter button runs GetEmailBounds in both cases, so claiming and deleting both
            // send the same delete request.
            _alert.SetEnterDelegate(GetEmailBounds);
        }
        else
        {
            UIAlertView _alert = PublicUIManager.Instance.CreateAlertView();
            _alert.SetLabelText("好友邀请");
            _alert.SetAbount(_tempEmailData["msgContent"].ToString());
            _alert.SetItems(new AlertItem[0], UIAlertView.DisplayType.smallIco);
            _alert.SetModeThreeButton("同意", "拒绝");

            // Enter accepts the invite with 1, and back declines it with 0.
            _alert.SetEnterDelegate(ReplyFriendInvite_1);
            _alert.SetBackDelegate(ReplyFriendInvite_0);
        }

        switch (SystemTeach.Instance.teachIndex)
        {
            case 2:
                break;
            case 4:
                break;
        }
    }

    private IEnumerator Display()
    {
        // After the end of the frame the panel jumps to downPoint and slides to centerPoint over
        // 0.3 s; after that wait the toggles are set back to System.
        yield return new WaitForEndOfFrame();
        down.transform.position = downPoint.position;
        iTween.MoveTo(down, iTween.Hash("position", centerPoint.position, "time", 0.3f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);

        bt_System.GetComponent<UIToggle>().value = true;
        bt_Private.GetComponent<UIToggle>().value = false;
        bt_firends.GetComponent<UIToggle>().value = false;
    }

    private void OnBackCallback(GameObject _button)
    {
        // Deactivating runs OnDisable, which clears the rows, before the main GUI is shown again.
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.mainGUI.SetActive(true);
    }

    private void BT_SystemEmailCallback(GameObject _bt)
    {
        // The toggle state read here already reflects the clicked tab; if it matches the tab last
        // built, the list is left as it is.
        if (CurShowEmailType() == lastShowType)
        {
            return;
        }

        ClearList();
        StartCoroutine(InitListInfoIndex(EmailType.SystemEmail));
    }

    private void BT_PrivateEmailCallback(GameObject _bt)
    {
        if (CurShowEmailType() == lastShowType)
        {
            return;
        }
        ClearList();
        StartCoroutine(InitListInfoIndex(EmailType.PrivateEmail));
    }

    private void BT_FriendsEmailCallback(GameObject _bt)
    {
        if (CurShowEmailType() == lastShowType)
        {
            return;
        }
        ClearList();
        StartCoroutine(InitListInfoIndex(EmailType.InviteEmail));
    }
    #endregion
}
