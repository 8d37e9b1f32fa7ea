/*
 * Builds a package purchase dialog on top of the single-item dialog. After the base setup fills
 * the shared labels, it finds the pkgList grid under `mBackground` and adds one prefab cell for
 * each entry in `mConf.gift`. Each cell gets the gift's icon from the goods table, a hint popup
 * and a count label, and then the grid lays the cells out.
 */
using UnityEngine;

public class UIPropItemShop_PkgBuy : UIPropItemShop_PropBuy
{
	public const string panelBuyPkgShopitemURI = "GUI/PropShopPrefab/Panel_BuyPkgShop_item";
	
	private const int maxRowCount = 5;
	
	
	protected GameObject mItemList;
	
	private Vector3 initPos = new Vector3 (-170, 10, 0);
	private Vector2 nextPos = new Vector2 (85, 90);

	public override void initUI (string titleName, string name, string desc)
	{
		// The base call must come first: it sets the labels, price and icon that this dialog
		// shares.
		base.initUI (titleName, name, desc);
		
		mItemList = mBackground.transform.Find ("pkgList").gameObject;

		createItemList ();
	}

	public void createItemList ()
	{
		UIGrid _grid = mItemList.transform.Find ("child").GetComponent<UIGrid> ();
		
		for (int i = 0; i < mConf.gift.Count; i++) {
			GameObject _obj = (GameObject)Instantiate (Resources.Load (panelBuyPkgShopitemURI));
			// Each cell is named by its gift index so the click handler can parse the index back;
			// e.g. the third cell is "2".
			_obj.name = "" +i;
			_obj.transform.parent = _grid.transform;
			_obj.transform.localScale = Vector3.one;
			
			UISprite _sprite =_obj.GetComponent<UISprite> ();
			_sprite.spriteName = God.Instance.goodsInfoM.goodsInfoList [mConf.gift [i].id].icoName;
			
			UIEventListener.Get (_obj).onClick = itemListButtonCallBack;
			
			//获得提示
			UISpritePromptInfo.Get(_sprite.gameObject).SetInfo(mConf.gift [i].id,0);
			
			UILabel _countLabel = _obj.transform.Find ("countLabel").GetComponent<UILabel> ();
			
			// A count of 0 or 1 hides the label; otherwise it shows the raw number.
			if (mConf.gift [i].count <= 1) {
				_countLabel.gameObject.SetActive (false);
			} else {
				_countLabel.text = mConf.gift [i].count.ToString ();
			}
		}

		// Lays out the newly added cells in the grid right away.
		_grid.repositionNow = true;
		_grid.Reposition ();
	}

	public void itemListButtonCallBack (GameObject pSender)
	{
		// Gets the gift index from the cell name set in `createItemList`. A click only logs that
		// gift's id.
		int _index = int.Parse (pSender.name);
		
		Debug.Log (mConf.gift [_index].id);
	}
}
