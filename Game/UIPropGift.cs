/*
 * Lists the user's gift boxes with icon, name and a use button, and opens a box through the
 * server. Each row is named after its index in propBoxList, and BtUseCallback reads that name back
 * from the button's parent to find the box id. The server reply refreshes propBoxList, the rewards
 * are saved through ServerData, the list is rebuilt, and SaveBoundCallback shows an alert listing
 * the rewards.
 */
using UnityEngine;
using LitJson;

public class UIPropGift : MonoBehaviour
{
    public GameObject giftList;
    private UIGrid giftGrid;

    private JsonData boundList;

    string boxId = string.Empty;

    void Awake()
    {
        giftGrid = giftList.GetComponent<UIGrid>();
    }

    void OnEnable()
    {
        RefreshData();
    }

    void RefreshData()
    {
        for (int i = 0; i < giftList.transform.childCount; i++)
        {
            Object.DestroyObject(giftList.transform.GetChild(i).gameObject);
        }
        // DestroyObject takes effect only at the end of the frame, so the old rows are detached at
        // once to keep them out of the grid when it repositions the new rows.
        giftList.transform.DetachChildren();

        for (int i = 0; i < God.Instance.user.propBoxList.Count; i++)
        {
            GameObject item = NGUITools.AddChild(giftList, Resources.Load("ItemPrefabOfPropGift") as GameObject);
            item.name = i.ToString();

            UISprite ico = item.transform.FindChild("SpriteIco").GetComponent<UISprite>();
            GameObject useState = item.transform.FindChild("ButtonState").gameObject;
            UISprite useBg = item.transform.FindChild("ButtonState").FindChild("Background").GetComponent<UISprite>();
            UILabel useText = item.transform.FindChild("ButtonState").FindChild("Label").GetComponent<UILabel>();

            useText.text = "使用";

            ico.spriteName = God.Instance.goodsInfoM.goodsInfoList[God.Instance.user.propBoxList[i]].icoName;
            item.transform.FindChild("LabelName_warehouse").GetComponent<UILabel>().text = God.Instance.goodsInfoM.goodsInfoList[God.Instance.user.propBoxList[i]].name;

            UISpritePromptInfo.Get(ico.gameObject).SetInfo(God.Instance.user.propBoxList[i], 0);

            UIEventListener.Get(useState).onClick = BtUseCallback;
        }

        giftGrid.Reposition();
    }

    void BtUseCallback(GameObject p_bt)
    {
        // This relies on the row name still matching its index in propBoxList; RefreshData keeps
        // that true by rebuilding every row whenever the list changes.
        boxId = God.Instance.user.propBoxList[int.Parse(p_bt.transform.parent.name)];
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_PropShopUseGiftPkgProp(boxId), FHttpUseGift);
    }

    void FHttpUseGift(string p_str)
    {
        Debuger.Log("FHttpUseGift<<" + p_str);
        JsonData data = JsonMapper.ToObject(p_str);
        God.Instance.user.InitPropBoxList(data);

        // boundList and boxId are kept in fields because SaveBoundCallback reads them later to
        // build the alert.
        boundList = data["data"]["pkg"];

        ServerData.Instance.SaveBoundsObjectsNormal(boundList, SaveBoundCallback);
        RefreshData();
    }

    void SaveBoundCallback(string p_text)
    {
        UIAlertView alter = PublicUIManager.Instance.CreateAlertView();
        
        alter.SetLabelText("开启" + God.Instance.goodsInfoM.goodsInfoList[boxId].name);
        alter.SetAbount("恭喜您！开启了" + God.Instance.goodsInfoM.goodsInfoList[boxId].name + "！\n请收好您的奖品！");

        // Each reward entry supplies an id, which goodsInfoList maps to an icon, and a count.
        AlertItem[] items = new AlertItem[boundList.Count];
        for (int i = 0; i < items.Length; i++)
        {
            string ico = God.Instance.goodsInfoM.goodsInfoList[boundList[i]["id"].ToString()].icoName;
            int num =   (int)boundList[i]["count"];
            items[i] = new AlertItem(ico, num, "-1");
        }
        alter.SetItems(items, UIAlertView.DisplayType.smallIco);
    }
}
