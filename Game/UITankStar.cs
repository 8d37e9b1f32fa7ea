/*
 * Drives the tank star-up panel for the tank in God.Instance.tankM.curShowTank. OnEnable schedules
 * Init, which fills the current and next-star models, the star rows, the stat comparison and four
 * material slots. Update repeats the material refresh when the panel reaches full alpha, and shows
 * the models only while the panel is more than half visible. Each material sprite's alpha doubles
 * as an "enough owned" flag that BtShengXiongCallback reads before it sends the star-up request. A
 * successful reply raises the tank's star, hides this panel and AccountGUI, and opens
 * UITankUpStarWin.
 */
using UnityEngine;
using LitJson;

public class UITankStar : MonoBehaviour {
    private Transform mTransform;
    //----------back.
    private GameObject btBack;
    //----------shengxing.
    private GameObject btShengXing;
    private GameObject btRule;
    private GameObject btCaiLiao;
    private UILabel _price;        //升星价格
    private UILabel _maxLv;
    private UILabel _atk;
    private UILabel _hp;
    /// <summary>
    /// The left pair shows the current star and the maximum, and the right pair shows the next
    /// star, capped at the maximum.
    /// </summary>
    private UIStarLevel starLeft;
    private UIStarLevel starRight;
    private UIStarLevel starBgLeft;
    private UIStarLevel starBgRight;

    /// <summary>
    /// Four material slots. Each sprite's alpha is 1 when enough of that material is owned and 0.5
    /// when not, and BtShengXiongCallback reads that alpha as the requirement check.
    /// </summary>
    private UISprite caiLiao01;
    private UISprite caiLiao02;
    private UISprite caiLiao03;
    private UISprite caiLiao04;
    private UILabel caiLiaoCount01;
    private UILabel caiLiaoCount02;
    private UILabel caiLiaoCount03;
    private UILabel caiLiaoCount04;

    /// <summary>
    /// The left model shows the tank at its current star and the right model shows it at the next
    /// star. Update hides both while the panel alpha is 0.5 or lower.
    /// </summary>
    private RaceTank tankLeft;
    private RaceTank tankRight;
    /// <summary>
    /// Panel shown when the star-up is refused for lack of materials; its own back button hides it
    /// again.
    /// </summary>
    private GameObject lackOfCaiLiao;
    private GameObject btBack_caiLiaoLack;
    /// <summary>
    /// Its alpha gates both model visibility and the material refresh in Update.
    /// </summary>
    private UIPanel _panel;
    /// <summary>
    /// Set by Init from curShowTank. FHttpShengXing increments its curStar on success.
    /// </summary>
    private Tank _tank;

    /// <summary>
    /// Caches children by path under this transform. Transform.Find returns null for a missing
    /// name, so renaming a child in the prefab makes the following .gameObject or GetComponent call
    /// throw.
    /// </summary>
    void Awake() {
        mTransform = transform;
        lackOfCaiLiao = mTransform.FindChild("lackOfCaiLiao").gameObject;
        btBack_caiLiaoLack = lackOfCaiLiao.transform.FindChild("ani").FindChild("BtBack").gameObject;
        btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;
        btShengXing = mTransform.FindChild("ButtonShengXing").gameObject;
        btRule = mTransform.FindChild("Container_down").FindChild("ButtonRule").gameObject;
        btCaiLiao = mTransform.FindChild("Container_down").FindChild("ButtonCaiLiao").gameObject;
        UIEventListener.Get(btBack_caiLiaoLack).onClick = BtBack_lackCaiLiaoCallback;

        starLeft = mTransform.FindChild("StarsCur").GetComponent<UIStarLevel>();
        starBgLeft = mTransform.FindChild("StarsBgCur").GetComponent<UIStarLevel>();
        _price = mTransform.FindChild("Price").GetComponent<UILabel>();
        _maxLv = mTransform.Find("Label_Lv").GetComponent<UILabel>();
        _atk = mTransform.Find("Label_atk").GetComponent<UILabel>();
        _hp = mTransform.Find("Label_hp").GetComponent<UILabel>();
        starRight = mTransform.FindChild("StarsNext").GetComponent<UIStarLevel>();
        starBgRight = mTransform.FindChild("StarsBgNext").GetComponent<UIStarLevel>();

        tankLeft = mTransform.FindChild("Model").FindChild("Left").GetComponent<RaceTank>();
        tankRight = mTransform.FindChild("Model").FindChild("Right").GetComponent<RaceTank>();

        caiLiao01 = mTransform.FindChild("CaiLiao").FindChild("Sprite01").GetComponent<UISprite>();
        caiLiao02 = mTransform.FindChild("CaiLiao").FindChild("Sprite02").GetComponent<UISprite>();
        caiLiao03 = mTransform.FindChild("CaiLiao").FindChild("Sprite03").GetComponent<UISprite>();
        caiLiao04 = mTransform.FindChild("CaiLiao").FindChild("Sprite04").GetComponent<UISprite>();
        caiLiaoCount01 = mTransform.FindChild("CaiLiao").FindChild("count01").GetComponent<UILabel>();
        caiLiaoCount02 = mTransform.FindChild("CaiLiao").FindChild("count02").GetComponent<UILabel>();
        caiLiaoCount03 = mTransform.FindChild("CaiLiao").FindChild("count03").GetComponent<UILabel>();
        caiLiaoCount04 = mTransform.FindChild("CaiLiao").FindChild("count04").GetComponent<UILabel>();
        UIEventListener.Get(btBack).onClick = BtBackCallback;
        UIEventListener.Get(btShengXing).onClick = BtShengXiongCallback;
        UIEventListener.Get(btCaiLiao).onClick = BtCaiLiaoCallback;
        UIEventListener.Get(btRule).onClick = BtRuleCallback;

        _panel = GetComponent<UIPanel>();
    }

    /// <summary>
    /// Runs on every show, so the material panel starts hidden and the data is reloaded each time.
    /// </summary>
    void OnEnable() {
        GiftManager.ShowTankMaterialGift(false);//关闭升星材料的礼包.
        lackOfCaiLiao.SetActive(false);
        // Init is called by name after 0.1 seconds, so renaming Init silently breaks this call.
        // Until Init runs, _tank still holds the value from the previous opening.
        Invoke("Init", 0.1f);
        SystemTeach.Instance.ShowTeach(TeachStep.TankUpStar, 0);
    }

    void Update() {
        if (_panel.alpha == 1.0f && tankLeft.gameObject.activeSelf == false) {

            TankUpStarInfo UpInfo = God.Instance.tankM.upStarInfos[_tank.curStar];
            caiLiao01.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material01Id].icoName;
            caiLiao02.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material02Id].icoName;
            caiLiao03.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material03Id].icoName;
            caiLiao04.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material04Id].icoName;
            UISpritePromptInfo.Get(caiLiao01.gameObject).SetInfo(UpInfo.material01Id);
            UISpritePromptInfo.Get(caiLiao02.gameObject).SetInfo(UpInfo.material02Id);
            UISpritePromptInfo.Get(caiLiao03.gameObject).SetInfo(UpInfo.material03Id);
            UISpritePromptInfo.Get(caiLiao04.gameObject).SetInfo(UpInfo.material04Id);
            caiLiao01.alpha = 0.5f;
            caiLiao02.alpha = 0.5f;
            caiLiao03.alpha = 0.5f;
            caiLiao04.alpha = 0.5f;
            caiLiao01.transform.parent.FindChild("Label_sucai01").gameObject.SetActive(true);
            caiLiao01.transform.parent.FindChild("Label_sucai02").gameObject.SetActive(true);
            caiLiao01.transform.parent.FindChild("Label_sucai03").gameObject.SetActive(true);
            caiLiao01.transform.parent.FindChild("Label_sucai04").gameObject.SetActive(true);
            // Shows owned over needed, with the owned count capped at the need. For example, 7
            // owned with 5 needed shows "(5/5)".
            caiLiaoCount01.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material01Id), UpInfo.material01Count) + "/" + UpInfo.material01Count + ")";
            caiLiaoCount02.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material02Id), UpInfo.material02Count) + "/" + UpInfo.material02Count + ")";
            caiLiaoCount03.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material03Id), UpInfo.material03Count) + "/" + UpInfo.material03Count + ")";
            caiLiaoCount04.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material04Id), UpInfo.material04Count) + "/" + UpInfo.material04Count + ")";
            // Owning at least the required amount hides that slot's hint label and sets full
            // alpha, which marks the slot as satisfied.
            if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material01Id) >= UpInfo.material01Count) { caiLiao01.transform.parent.FindChild("Label_sucai01").gameObject.SetActive(false); caiLiao01.alpha = 1.0f; }
            if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material02Id) >= UpInfo.material02Count) { caiLiao01.transform.parent.FindChild("Label_sucai02").gameObject.SetActive(false); caiLiao02.alpha = 1.0f; }
            if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material03Id) >= UpInfo.material03Count) { caiLiao01.transform.parent.FindChild("Label_sucai03").gameObject.SetActive(false); caiLiao03.alpha = 1.0f; }
            if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material04Id) >= UpInfo.material04Count) { caiLiao01.transform.parent.FindChild("Label_sucai04").gameObject.SetActive(false); caiLiao04.alpha = 1.0f; }
        }

        // The models are visible only while the panel alpha is above 0.5.
        tankLeft.gameObject.SetActive(_panel.alpha > 0.5f);
        tankRight.gameObject.SetActive(_panel.alpha > 0.5f);
    }

    /// <summary>
    /// Rebuilds the whole panel from the currently shown tank. Every next-star value is Min(curStar
    /// + 1, maxStarLv), so at the top star the "next" side repeats the current one.
    /// </summary>
    private void Init() {
        _tank = God.Instance.tankM.GetTankInfo(God.Instance.tankM.curShowTank);
        // Both models are reset to unit scale before SetTank and set to 0.25 afterwards.
        tankLeft.transform.localScale = Vector3.one;
        tankRight.transform.localScale = Vector3.one;
        tankLeft.SetTank(God.Instance.tankM.curShowTank);
        // Passes the next star and ten times that star. For example, curStar 2 with maxStarLv 5
        // gives star 3 and 30.
        tankRight.SetTank(God.Instance.tankM.curShowTank, Mathf.Min(_tank.curStar + 1, _tank.maxStarLv), Mathf.Min(_tank.curStar + 1, _tank.maxStarLv) * 10);
        tankLeft.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        tankRight.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        starLeft.SetStarLevel(_tank.curStar);
        starBgLeft.SetStarLevel(_tank.maxStarLv);
        starRight.SetStarLevel(Mathf.Min(_tank.curStar + 1, _tank.maxStarLv));
        starBgRight.SetStarLevel(_tank.maxStarLv);
        // The requirements are looked up by the current star, so upStarInfos must have an entry
        // for every star a tank can be upgraded from.
        TankUpStarInfo UpInfo = God.Instance.tankM.upStarInfos[_tank.curStar];
        caiLiao01.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material01Id].icoName;
        caiLiao02.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material02Id].icoName;
        caiLiao03.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material03Id].icoName;
        caiLiao04.spriteName = God.Instance.goodsInfoM.goodsInfoList[UpInfo.material04Id].icoName;
        UISpritePromptInfo.Get(caiLiao01.gameObject).SetInfo(UpInfo.material01Id);
        UISpritePromptInfo.Get(caiLiao02.gameObject).SetInfo(UpInfo.material02Id);
        UISpritePromptInfo.Get(caiLiao03.gameObject).SetInfo(UpInfo.material03Id);
        UISpritePromptInfo.Get(caiLiao04.gameObject).SetInfo(UpInfo.material04Id);
        caiLiao01.alpha = 0.5f;
        caiLiao02.alpha = 0.5f;
        caiLiao03.alpha = 0.5f;
        caiLiao04.alpha = 0.5f;
        caiLiao01.transform.parent.FindChild("Label_sucai01").gameObject.SetActive(true);
        caiLiao01.transform.parent.FindChild("Label_sucai02").gameObject.SetActive(true);
        caiLiao01.transform.parent.FindChild("Label_sucai03").gameObject.SetActive(true);
        caiLiao01.transform.parent.FindChild("Label_sucai04").gameObject.SetActive(true);
        caiLiaoCount01.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material01Id), UpInfo.material01Count) + "/" + UpInfo.material01Count + ")";
        caiLiaoCount02.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material02Id), UpInfo.material02Count) + "/" + UpInfo.material02Count + ")";
        caiLiaoCount03.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material03Id), UpInfo.material03Count) + "/" + UpInfo.material03Count + ")";
        caiLiaoCount04.text = "(" + Mathf.Min(SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material04Id), UpInfo.material04Count) + "/" + UpInfo.material04Count + ")";
        if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material01Id) >= UpInfo.material01Count) { caiLiao01.transform.parent.FindChild("Label_sucai01").gameObject.SetActive(false); caiLiao01.alpha = 1.0f; }
        if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material02Id) >= UpInfo.material02Count) { caiLiao01.transform.parent.FindChild("Label_sucai02").gameObject.SetActive(false); caiLiao02.alpha = 1.0f; }
        if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material03Id) >= UpInfo.material03Count) { caiLiao01.transform.parent.FindChild("Label_sucai03").gameObject.SetActive(false); caiLiao03.alpha = 1.0f; }
        if (SystemCaiLiao.Instance.GetMaterialCount(UpInfo.material04Id) >= UpInfo.material04Count) { caiLiao01.transform.parent.FindChild("Label_sucai04").gameObject.SetActive(false); caiLiao04.alpha = 1.0f; }

        // The shown price comes from UpInfo.price, while the diamond check in BtShengXiongCallback
        // uses tankM.UpStarPriceOfTank(curStar).
        _price.text = UpInfo.price.ToString();
        // Each text uses NGUI colour tags. For curStar 2 and maxStarLv 5 the level text reads Max
        // Lv.20 > 30; at curStar 5 it reads 50 > 50.
        _maxLv.text = "[ffff00]Max Lv.[-]" + _tank.curStar * 10 + "[00ff00] > " + 10 * Mathf.Min(_tank.curStar + 1, _tank.maxStarLv);
        // The right-hand values come from GetATK and GetHp called with the current level cap
        // (curStar * 10) and the next star.
        _atk.text = "[ffff00]攻击力 [-]" + _tank.GetATK() + "[00ff00] > " + _tank.GetATK(_tank.curStar * 10, Mathf.Min(_tank.curStar + 1, _tank.maxStarLv));
        _hp.text = "[ffff00]生命值 [-]" + _tank.GetHp() + "[00ff00] > " + _tank.GetHp(_tank.curStar * 10, Mathf.Min(_tank.curStar + 1, _tank.maxStarLv));
    }

    private void BtBack_lackCaiLiaoCallback(GameObject p_bt) {
        lackOfCaiLiao.SetActive(false);
    }

    /// <summary>
    /// Returns to the tank screen by swapping this panel for tankGUI.
    /// </summary>
    private void BtBackCallback(GameObject p_bt) {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.tankGUI.SetActive(true);
    }

    /// <summary>
    /// The checks run in order: star-up allowed, not at max star, all materials owned, enough
    /// diamonds. The first failing check shows its prompt and stops, and only when all pass is the
    /// request sent.
    /// </summary>
    private void BtShengXiongCallback(GameObject p_bt) {
        if (_tank.isUpgradeStar == false) {
            UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().SetPrompt(PromptInfo.upStarLv);
            return;
        }
        if (_tank.curStar == _tank.maxStarLv) {
            UIMananger.Instance.InstantiateUI(GameUI.Panel_Prompt_AutoHide).GetComponent<UIPromptInfo_AutoHide>().SetPrompt(PromptInfo.maxStarLv);
            return;
        }
        // All four material slots are checked here; any slot below alpha 1 blocks the request.
        if (caiLiao01.alpha != 1.0f || caiLiao02.alpha != 1.0f || caiLiao03.alpha != 1.0f || caiLiao04.alpha != 1.0f) {
            // When materials are short, the lack panel appears only at star 1 or when
            // ShowTankMaterialGift() returns false. Otherwise nothing more is shown here.
            if (_tank.curStar == 1 || !GiftManager.ShowTankMaterialGift()) {
                lackOfCaiLiao.SetActive(true);
            }
            return;
        }
        if (ServerData.Instance.database.diamondCount < God.Instance.tankM.UpStarPriceOfTank(_tank.curStar)) {
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);
            return;
        }
        // The request carries the tank kind, and the reply goes to FHttpShengXing.
        ServerManager.Instance.HTTP_ConnectionServer(ServerManager.Port_TankUpStar(_tank.kind), FHttpShengXing);
    }

    /// <summary>
    /// Swaps this panel for the star-up materials panel.
    /// </summary>
    private void BtCaiLiaoCallback(GameObject p_bt) {
        gameObject.SetActive(false);
        MenuSceneUIManager.Instance.upStarCaiLiaoGUI.SetActive(true);
    }

    /// <summary>
    /// Opens the rules panel on top without hiding this one.
    /// </summary>
    private void BtRuleCallback(GameObject p_bt) {
        MenuSceneUIManager.Instance.tankUpStarRule.SetActive(true); //升星规则
    }

    /// <summary>
    /// Handles the star-up reply. Only ret -3004 and 1000 are acted on; any other code leaves the
    /// panel unchanged.
    /// </summary>
    private void FHttpShengXing(string p_text) {
        Debuger.Log("FHttpShengXing" + p_text);
        JsonData get = JsonMapper.ToObject(p_text);
        if (get["ret"].ToString() == "-3004") {
            PublicUIManager.Instance.LackOfDiamond.SetActive(true);
            return;
        }
        // On success, diamonds and materials are refreshed from the reply, and the local star is
        // raised to match.
        if (get["ret"].ToString() == "1000") {
            ServerData.Instance.SetDiamond(get);
            SystemCaiLiao.Instance.InitTankJinJieMaterial(get);
            _tank.curStar++;
            gameObject.SetActive(false);
            // AccountGUI is hidden here and shown again by UITankUpStarWin's confirm button.
            MenuSceneUIManager.Instance.AccountGUI.SetActive(false);
            UIMananger.Instance.InstantiateUI(GameUI.TankUpStarwin).GetComponent<UITankUpStarWin>().SetShow(_tank.kind);
        }
    }
}
