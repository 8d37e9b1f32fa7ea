/*
 * VIP screen that builds one page per vipconf table row and fills each page from the player's VIP
 * state and the config tables. Awake creates the pages from a prefab, wraps each in a UIVIPItem
 * that caches its widgets, fills them through RefreshInfo, and subscribes RefreshVip to diamond
 * purchases until OnDestroy. The arrow buttons and horizontal swipes (OnDrag, OnPress, CutShow)
 * move the 1-based showVip counter and refresh that page. FixedUpdate shows or hides the arrows
 * according to how far the scroll panel is clipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds references to the widgets of one VIP page, so RefreshInfo can fill them without searching
/// the hierarchy again.
/// </summary>
public class UIVIPItem
{
    public GameObject btGet;
    public GameObject btUpgrade;
    public GameObject objTagEnable;
    public UILabel textVipLv;
    public UILabel textNextInfo;
    public UILabel textPower;
    public UISprite imageVipIco;
    public UISprite imageTitle;
    public UISprite imageBar;
    public Transform powerTextScrollView;
    public List<UILabel> vipPowerText = new List<UILabel>();
    public List<UISprite> vipPowerIcon = new List<UISprite>();
    public List<UISprite> imageBounds = new List<UISprite>();
    public List<UILabel> giftCountLabels = new List<UILabel>();
    /// <summary>
    /// Expects the prefab layout: in each row of powerTextScrollView/UIGrid, child 0 is the icon
    /// and child 1 is the label, and "bounds" has at least three children, each with a sprite child
    /// that holds a label.
    /// </summary>
    public void Init(GameObject _obj)
    {
        objTagEnable = _obj.transform.FindChild("tagEnable").gameObject;
        btGet = _obj.transform.FindChild("Button_Get").gameObject;
        btUpgrade = _obj.transform.FindChild("Button_UpGrade").gameObject;
        textVipLv = _obj.transform.FindChild("vipLv").GetComponent<UILabel>();
        textNextInfo = _obj.transform.FindChild("nextVipInfo").GetComponent<UILabel>();
        textPower = _obj.transform.FindChild("LabelHas").GetComponent<UILabel>();
        powerTextScrollView = _obj.transform.FindChild("powerTextScrollView");
        Transform powerGrid = powerTextScrollView.FindChild("UIGrid");
        // Every power row is hidden here and is shown again only when RefreshInfo has text for it,
        // so unused rows stay invisible.
        for (int i = 0; i < powerGrid.childCount; i++)
        {
            vipPowerText.Add(powerGrid.GetChild(i).GetChild(1).GetComponent<UILabel>());
            vipPowerIcon.Add(powerGrid.GetChild(i).GetChild(0).GetComponent<UISprite>());
            powerGrid.GetChild(i).gameObject.SetActive(false);
        }
        imageVipIco = _obj.transform.FindChild("titleIco").GetComponent<UISprite>();

        for (int i = 0; i < 3; i++)
        {
            Transform temBG = _obj.transform.FindChild("bounds").GetChild(i).GetChild(0);
            imageBounds.Add(temBG.GetComponent<UISprite>());
            giftCountLabels.Add(temBG.GetChild(0).GetComponent<UILabel>());
        }
        imageTitle = _obj.transform.FindChild("titleLv").GetComponent<UISprite>();
        imageBar = _obj.transform.FindChild("bar").GetComponent<UISprite>();
    }
}
public class UIVIP : MonoBehaviour {

    /// <summary>
    /// Index i holds the page for VIP level i + 1.
    /// </summary>
    List<UIVIPItem> vipUIItemList = new List<UIVIPItem>();
    Transform mTransform;
    public Transform parentTransform;
    GameObject btLeft;
    GameObject btRight;
	GameObject btBack;
    UIPanel scrollViewPanel;
    /// <summary>
    /// The rightmost clip offset used by FixedUpdate, at 850 units per page. For example, 7 vipconf
    /// rows give 5950.
    /// </summary>
    int mPanelMaxX;
    /// <summary>
    /// The page chosen by the arrows and swipes, kept between 1 and 7 by the arrow callbacks.
    /// </summary>
    int showVip = 1;
    TouchDirection mDirction = TouchDirection.Null;
    /// <summary>
    /// Set once a drag has moved more than 20 units, and cleared by every OnPress.
    /// </summary>
    bool isTouch;
    Transform parentTransfrom;
    float t_touchInitPosX;
    void Awake()
    {
        mTransform = transform;
        vipUIItemList.Clear();
        btLeft = mTransform.FindChild("ani").FindChild("Button_ArrowLeft").gameObject;
        btRight = mTransform.FindChild("ani").FindChild("Button_ArrowRight").gameObject;

        btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        scrollViewPanel = mTransform.FindChild("Scroll View").GetComponent<UIPanel>();

        UIEventListener.Get(btBack).onClick = BtBackCallback;
        UIEventListener.Get(btLeft).onClick = BtLeftCallback;
        UIEventListener.Get(btRight).onClick = BtRightCallback;
        // SysTable.Count is evaluated on each pass. The page's name is its zero-based index.
        for (int i = 0 ; i < SysTable.Count<SysTable.vipconf>() ; i ++ )
        {
            GameObject obj = NGUITools.AddChild(parentTransform.gameObject, (GameObject)Resources.Load("GUI/ItemPrefabOfVIP"));
            obj.name = i.ToString();
            UIVIPItem item = new UIVIPItem();
            item.Init(obj);
            vipUIItemList.Add(item);
            // The item is added to the list just before this call, so vipUIItemList[i], which is
            // what RefreshInfo reads for level i + 1, already exists.
            RefreshInfo(i + 1);
            UIEventListener.Get(item.btGet).onClick = BtGetCallback;
            UIEventListener.Get(item.btUpgrade).onClick = BtUpgradeCallback;
        }
        mPanelMaxX = 850 * SysTable.Count<SysTable.vipconf>();
        parentTransform.GetComponent<UIGrid>().Reposition();
        parentTransform.parent.GetComponent<UIScrollView>().ResetPosition();
        
        // A player with no VIP level (0) starts on page 1.
        showVip = UserData.Instance.mVIPInfo.vipLv;
        if (showVip < 1)
        {
            showVip = 1;
        }
        // Runs 0.1 s later, after Awake has repositioned the grid and reset the scroll view.
        Invoke("setScrollViewPosition", 0.1f);
        // Paired with the removal in OnDestroy, so a destroyed screen gets no more purchase
        // callbacks.
        ShopManager.Instance.diamondBuyFinish += RefreshVip;
        tools.GameLog(this, "=========" + VipData.GetVipOtherlvupPlus());
    }
    /// <summary>
    /// Springs the scroll view to the player's own level. For example, vipLv 3 gives index 2 and a
    /// target x of −1920, and vipLv 0 is clamped to index 0.
    /// </summary>
    public void setScrollViewPosition()
    {
        int index = UserData.Instance.mVIPInfo.vipLv - 1;
        if (index < 0)
        {
            index = 0;
        }
        SpringPanel.Begin(parentTransform.parent.gameObject, new Vector3(-960 * index, 0, 0), 10);
    }
    
    void OnDestroy()
    {
        ShopManager.Instance.diamondBuyFinish -= RefreshVip;
    }
    void RefreshVip()
    {
        for (int i = 0; i < SysTable.Count<SysTable.vipconf>(); i++)
        {
             RefreshInfo(i + 1);
        }
    }
    /// <summary>
    /// Fills the page for level p_Vip, which runs from 1 to the row count. The progress bar and the
    /// upgrade button depend on the player's current level, not on p_Vip, so every page shows the
    /// same progress.
    /// </summary>
    void RefreshInfo(int p_Vip)
    {
        int index = p_Vip - 1;
        UIVIPItem item = vipUIItemList[index];
        item.imageTitle.gameObject.SetActive(false);
        // The enabled tag marks every page at or below the player's level. For example, at vipLv
        // 2, pages 1 and 2 are tagged.
        if (UserData.Instance.mVIPInfo.vipLv >= p_Vip)
        {
            item.objTagEnable.SetActive(true);
        }
        else
        {
            item.objTagEnable.SetActive(false);
        }
        item.textVipLv.text = p_Vip.ToString();
        // At the top level there is no next threshold to read, so the bar is shown full and the
        // upgrade button is hidden.
        if (SysTable.Count<SysTable.vipconf>() == UserData.Instance.mVIPInfo.vipLv)
        {
            item.imageBar.fillAmount = 1.0f;
            item.btUpgrade.SetActive(false);
        }
        else
        {
            item.btUpgrade.SetActive(true);
            // A player at level 0 counts from zero diamonds, because there is no SVip0 row to read
            // a threshold from.
            int total = 0;
            if (UserData.Instance.mVIPInfo.vipLv != 0)
            {
                total = SysTable.Get<SysTable.vipconf>("SVip" + UserData.Instance.mVIPInfo.vipLv).diamondsum;
            }
            int max = SysTable.Get<SysTable.vipconf>("SVip" + (UserData.Instance.mVIPInfo.vipLv + 1)).diamondsum;
            // Progress is measured between the current and the next threshold. For example, with
            // total 100, max 500 and hadDiamond 300, the fill is 200 / 400 = 0.5.
            item.imageBar.fillAmount = ((float)(UserData.Instance.mVIPInfo.hadDiamond - total) / (max - total));
            int temCount = max - UserData.Instance.mVIPInfo.hadDiamond;
        }
        // Page 1 shows "SVIP1" and every later page shows the level one below its own. For
        // example, p_Vip 3 gives "SVIP2".
        item.textPower.text = (p_Vip == 1) ? "SVIP1" : "SVIP" + (p_Vip - 1);
        List<string> texts = SysTable.Get<SysTable.vipPowerText>("" + p_Vip).mTexts;
        List<string> iconids = SysTable.Get<SysTable.vipPowerText>("" + p_Vip).mIconids;
        // texts and iconids are read in step, and texts.Count must not be greater than the number
        // of power rows cached in Init.
        for (int i = 0; i < texts.Count; i++)
        {
            item.vipPowerText[i].transform.parent.gameObject.SetActive(true);
            item.vipPowerText[i].text = texts[i];
            // An icon id of "0" hides that row's icon. Any other id picks the sprite "Vip0_icon_"
            // + id.
            if (iconids[i] == "0")
            {
                item.vipPowerIcon[i].gameObject.SetActive(false);
            }
            else
            {
                item.vipPowerIcon[i].spriteName = "Vip0_icon_" + iconids[i];
            }
        }
        item.powerTextScrollView.GetComponent<UIScrollView>().ResetPosition();
        item.powerTextScrollView.FindChild("UIGrid").GetComponent<UIGrid>().Reposition();
        // The vipconf gift field is parsed as a JSON array, and its first three entries must each
        // have an id and a count.
        LitJson.JsonData tempData = LitJson.JsonMapper.ToObject(SysTable.Get<SysTable.vipconf>("SVip" + p_Vip).gift);
        for (int i = 0; i < 3; i++)
        {
            // The gift id is a key into goodsInfoList, which supplies the icon name.
            item.imageBounds[i].spriteName = God.Instance.goodsInfoM.goodsInfoList[tempData[i]["id"].ToString()].icoName;
            item.giftCountLabels[i].text = "+" + tempData[i]["count"];
        }
        // The get button is shown only while the player has no VIP level.
        item.btGet.SetActive(UserData.Instance.mVIPInfo.vipLv <= 0);
    }
	
	/// <summary>
	/// The screen is destroyed, not hidden, so OnDestroy removes the purchase subscription.
	/// </summary>
	void BtBackCallback(GameObject p_bt)
    {
		UIMananger.Instance.DestroyUI(gameObject);
        MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}
    /// <summary>
    /// Wraps around, so moving left from 1 goes to 7. The range is fixed at 7 and does not come
    /// from the table count.
    /// </summary>
    void BtLeftCallback(GameObject p_bt)
    {
        showVip--;
        if (showVip < 1)
        {
            showVip = 7;
        }
        RefreshInfo(showVip);
    }
    /// <summary>
    /// Wraps around, so moving right from 7 goes to 1.
    /// </summary>
    void BtRightCallback(GameObject p_bt)
    {
        showVip++;
        if (showVip > 7)
        {
            showVip = 1;
        }
        RefreshInfo(showVip);
    }
    /// <summary>
    /// Closes this screen before opening the gift screen.
    /// </summary>
    void BtGetCallback(GameObject p_bt)
    {
        BtBackCallback(p_bt);
        UIIAPGift.Create("gift_1");
    }
    void BtUpgradeCallback(GameObject p_bt)
    {
        UIShop.Instance.SetShow(UIShop.IAPType.diamond);
    }
    void SaveGift(string p_text)
    {
    }
   
    /// <summary>
    /// Runs only if both arrow objects still exist. An offset at or beyond the last page shows only
    /// the left arrow, an offset of 10 or less shows only the right arrow, and any offset in
    /// between shows both.
    /// </summary>
    void FixedUpdate()
    {
        if (btRight && btLeft)
        {
            if (scrollViewPanel.clipOffset.x >= mPanelMaxX)
            {
                btRight.SetActive(false);
                btLeft.SetActive(true);
            }
            else if (scrollViewPanel.clipOffset.x <= 10)
            {
                btLeft.SetActive(false);
                btRight.SetActive(true);
            }
            else if (scrollViewPanel.clipOffset.x > mPanelMaxX || scrollViewPanel.clipOffset.x < 0)
            {
                btLeft.SetActive(false);
                btRight.SetActive(false);
            }
            else
            {
                btLeft.SetActive(true);
                btRight.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Handles a JSON reply to a VIP gift request. Only ret "1000" updates the gift state, the
    /// diamonds, the gold and each gift item before the current page is redrawn; any other code
    /// shows the LackOfVipGift prompt.
    /// </summary>
    void FHttpGet(string p_text)
    {
        Debuger.Log("FHttpGet>>" + p_text);
        LitJson.JsonData tempData = LitJson.JsonMapper.ToObject(p_text);
        if (tempData["ret"].ToString() == "1000")
        {
            SystemVIP.Instance.mVipGift.Init(tempData);
            ServerData.Instance.SetDiamond(tempData);
            ServerData.Instance.SetGold(tempData);
            LitJson.JsonData giftdata = tempData["data"]["gift"];
            // Each gift entry is saved with its id and its count parsed as an integer. The count
            // must be numeric or int.Parse throws.
            for(int i =0 ; i < giftdata.Count; i ++)
            {
                ServerData.Instance.SaveBoundsObjects(giftdata[i]["id"].ToString(), int.Parse(giftdata[i]["count"].ToString()), SaveGift);
            }
            RefreshInfo(showVip);
        }
        else
        {
            UIMananger.Instance.InstantiateUI(GameUI.PromptInfo).GetComponent<UIPromptInfo>().SetPrompt(PromptInfo.LackOfVipGift);
        }
    }
    #region 换屏
    /// <summary>
    /// Dragging starts only after a horizontal delta greater than 20. From then on, the "ani"
    /// object follows the pointer's offset from the x where the drag started. This relies on
    /// OnPress having found parentTransfrom.
    /// </summary>
    private void OnDrag(Vector2 _delta)
    {
        if (Mathf.Abs(_delta.x) > 20 && isTouch == false)
        {
            t_touchInitPosX = Input.mousePosition.x; isTouch = true;
        }
        if (isTouch)
        {
            // Editors read the mouse position, and devices read the first touch.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                parentTransfrom.localPosition = new Vector3(Input.mousePosition.x - t_touchInitPosX, parentTransfrom.localPosition.y, 0);
            }
            else
            {
                parentTransfrom.localPosition = new Vector3(Input.GetTouch(0).position.x - t_touchInitPosX, parentTransfrom.localPosition.y, 0);
            }
        }
    }
    /// <summary>
    /// Runs on both press and release, because the pressed value is not checked. Each call ends the
    /// drag and decides from the current offset of "ani" whether to turn the page.
    /// </summary>
    private void OnPress(bool pressed)
    {
        if (parentTransfrom == null)
        {
            parentTransfrom = transform.FindChild("ani");
        }
        // An offset greater than 100 turns to the previous page, and one less than −100 turns to
        // the next. For example, x = 150 gives Left, which later calls BtLeftCallback.
        isTouch = false;
        if (parentTransfrom.localPosition.x > 100)
        {
            mDirction = TouchDirection.Left;
        }
        else if (parentTransfrom.localPosition.x < -100)
        {
            mDirction = TouchDirection.Right;
        }
        else
        {
            mDirction = TouchDirection.Null;
        }
        // A drag of 100 or less in either direction snaps "ani" back to x = 0 without changing the
        // page.
        if (mDirction != TouchDirection.Null)
        {
            StartCoroutine(CutShow());
        }
        else
        {
            parentTransfrom.localPosition = new Vector3(0, parentTransfrom.localPosition.y, 0);
        }
    }
    /// <summary>
    /// Blocks input for 0.3 s, then recentres "ani" and turns the page with the same callbacks the
    /// arrows use, so the wrap between 1 and 7 also applies to swipes.
    /// </summary>
    IEnumerator CutShow()
    {
        M_UIInputBan.Instance.Open();
        yield return new WaitForSeconds(0.3f);
        M_UIInputBan.Instance.Close();
        switch (mDirction)
        {
            case TouchDirection.Right:
                parentTransfrom.localPosition = new Vector3(0, parentTransfrom.localPosition.y, 0);
                BtRightCallback(gameObject);
                break;
            case TouchDirection.Left:
                parentTransfrom.localPosition = new Vector3(0, parentTransfrom.localPosition.y, 0);
                BtLeftCallback(gameObject);
                break;
        }
    }

    #endregion
}
