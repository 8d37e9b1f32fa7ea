/// <summary>
/// 带确定或取消窗体功能窗口的枚举
/// </summary>
public enum AffirmOrCannelPrompt
{
    /// <summary>
    /// Values count up from 0, so reordering renumbers each prompt.
    /// </summary>
    LotteryDestroyDiamond ,
    LotteryRefresh ,
    IntergalShopRefresh
}
