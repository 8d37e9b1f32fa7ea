/*
 * Holds fixed lists of guidance entries, grouped into five topics. Each entry has a feature type,
 * an icon key, a title, a description and a UI destination. BianQiangConfigInfo is a plain record
 * set through its constructor. SystemBianQiang fills its five lists in Awake and exposes itself
 * through Instance, so the lists stay empty until that Awake has run. Nothing here reads or
 * removes entries once they are added.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All five fields are public. Before the constructor body runs, funtype holds GongNengType.Null
/// and the strings hold string.Empty.
/// </summary>
public class BianQiangConfigInfo
{
    public GongNengType funtype = GongNengType.Null;
    public string ico = string.Empty;
    public string title = string.Empty;
    public string desc = string.Empty;
    /// <summary>
    /// Has no initializer, so it holds the enum's default value until the constructor assigns
    /// p_type.
    /// </summary>
    public UIGotoType gotoUI;
    public BianQiangConfigInfo(GongNengType p_funtype, string p_ico,string p_title, string p_desc,UIGotoType p_type)
    {
        funtype = p_funtype;

        ico = p_ico;
        title = p_title;
        desc = p_desc;
        gotoUI = p_type;
    }
}




public class SystemBianQiang : MonoBehaviour
{
    /// <summary>
    /// Set to whichever component ran Awake last. Unlike SkillSystem, there is no check for
    /// duplicates.
    /// </summary>
    private static SystemBianQiang instance;

    static public SystemBianQiang Instance { get { return instance; } }

    /// <summary>
    /// Created empty with the object, so code that reads Instance before Awake finds empty lists
    /// rather than null.
    /// </summary>
    public List<BianQiangConfigInfo> tiShengZhuangJia = new List<BianQiangConfigInfo>();

    public List<BianQiangConfigInfo> woYaoGold = new List<BianQiangConfigInfo>();

    public List<BianQiangConfigInfo> woYaoDiamond = new List<BianQiangConfigInfo>();

    public List<BianQiangConfigInfo> woYaoLight = new List<BianQiangConfigInfo>();

    public List<BianQiangConfigInfo> woYaoCaiLiao = new List<BianQiangConfigInfo>();

    /// <summary>
    /// Appends to lists that start empty. After one Awake, tiShengZhuangJia holds six entries,
    /// woYaoGold five, woYaoDiamond one, woYaoLight four and woYaoCaiLiao four, kept in insertion
    /// order.
    /// </summary>
    void Awake()
    {
        instance = this;

        // Entries built with GongNengType.Null keep the default feature type. The others name a
        // specific GongNengType alongside their UI target.
        tiShengZhuangJia.Add(new BianQiangConfigInfo(GongNengType.Null, "Mission_icon_31"
            , "装甲升级", "强化装甲可以提升装甲所有属性值。", UIGotoType.TankBase));

        tiShengZhuangJia.Add(new BianQiangConfigInfo(GongNengType.Null, "Mission_icon_33"
            , "装甲升星", "装甲升星可以突破等级上限，并提升成长潜力。", UIGotoType.TankBase));

        tiShengZhuangJia.Add(new BianQiangConfigInfo(GongNengType.EquipSystem, "Mission_icon_41"
            , "装备强化", "装备强化可以大幅提升对应属性值。", UIGotoType.QiangHua));
        tiShengZhuangJia.Add(new BianQiangConfigInfo(GongNengType.EquipSystem, "BeStronger_icon_13"
            , "装备进阶", "装备进阶可以提升装备品质，并提升成长潜力。", UIGotoType.JinJie));
        // Both driver entries share GongNengType.Driver and UIGotoType.Driver. They differ only in
        // icon, title and description.
        tiShengZhuangJia.Add(new BianQiangConfigInfo(GongNengType.Driver, "Mission_icon_51"
            , "驾驶员升级", "升级驾驶员可以提升各项属性加成。", UIGotoType.Driver));
        tiShengZhuangJia.Add(new BianQiangConfigInfo(GongNengType.Driver, "Mission_icon_52"
            , "驾驶员进阶", "驾驶员进阶可以突破等级上限，并提升成长潜力。", UIGotoType.Driver));
        

        woYaoGold.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_20"
            , "点石成金", "使用钻石兑换金币，最高可以出现十倍暴击！", UIGotoType.ShopGold));

        // The number of daily attempts is stated only in this description string; no code here
        // enforces it.
        woYaoGold.Add(new BianQiangConfigInfo(GongNengType.GoldLevel01, "BeStronger_icon_21"
            , "金币副本", "每日有2次机会挑战金币副本，可以获得大量金币奖励！", UIGotoType.EveryActive));
        woYaoGold.Add(new BianQiangConfigInfo(GongNengType.EndlessLevel, "Mission_icon_14"
            , "挑战模式", "挑战的关卡越多，获得的金币越多。", UIGotoType.EndlessMode));
        woYaoGold.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_23"
            , "成就任务", "完成成就任务，可以获得丰厚的奖励！", UIGotoType.ChengJiu));
        // This entry and the second woYaoLight entry both lead to UIGotoType.ActiveCenter.
        woYaoGold.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_24"
            , "官方活动", "完成官方活动，奖励赚翻天！么么哒~~~", UIGotoType.ActiveCenter));





        woYaoDiamond.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_30"
            , "充值赠送", "充的越多，送的越多！首次充值，还有豪礼赠送！", UIGotoType.ShopDiamond));


        // Reuses the icon key "BeStronger_icon_20" from the first woYaoGold entry.
        woYaoLight.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_20"
            , "钻石兑换", "使用钻石兑换闪电，提升Vip等级可以增加兑换次数。", UIGotoType.ShopLight));

        woYaoLight.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_41"
            , "免费领取", "每日中午12:00-14:00，晚上19:00-21:00，可分别领取50闪电。", UIGotoType.ActiveCenter));

        woYaoLight.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_42"
            , "活跃度", "达成每日活跃度，可以获得闪电奖励！", UIGotoType.HuoYueDuJieMian));

        woYaoLight.Add(new BianQiangConfigInfo(GongNengType.Null, "BeStronger_icon_43"
            , "好友赠送", "想获得好友赠送的闪电吗？那就先给他赠送ta闪电吧。", UIGotoType.FriendList));

        
        woYaoCaiLiao.Add(new BianQiangConfigInfo(GongNengType.EilteLevel, "BeStronger_icon_50"
            , "升星材料", "装甲升星材料可以从闯关模式的精英关中几率获得。", UIGotoType.EliteLevel));

        woYaoCaiLiao.Add(new BianQiangConfigInfo(GongNengType.MaterialLevel01, "BeStronger_icon_51"
            , "经验素材", "每天有2次挑战“荆棘峡谷”的机会，可以获得大量经验材料。", UIGotoType.EveryActive));

        woYaoCaiLiao.Add(new BianQiangConfigInfo(GongNengType.HellLevel, "BeStronger_icon_52"
            , "驾驶员芯片", "驾驶员芯片可以在故事模式的地狱关卡中几率获得。", UIGotoType.DiYuLevel));
        // The last entry in woYaoCaiLiao, paired with GongNengType.XingJiDuoBao and
        // UIGotoType.MingYunChouJiang.
        woYaoCaiLiao.Add(new BianQiangConfigInfo(GongNengType.XingJiDuoBao, "BeStronger_icon_54"
            , "命运抽奖", "可获得驾驶员芯片、超级材料。", UIGotoType.MingYunChouJiang));
        
    }

}
