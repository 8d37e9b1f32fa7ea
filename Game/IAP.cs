/// <summary>
/// Describes one shop purchase option: its display name and icon, what is bought and how many, the
/// bonus thresholds, the price and currency, and the purchase id.
/// </summary>
public class IAP
{
    public string name;
    public string icoName;
    //买什么
    public IAPType type;
    //买多少
    public int count;
    //传过来的数据大于等于这个值赠送
    public int freeCount;
    //如果传过来的数据大于boughtAmount,赠送在cmpFreeCount的基础上加0.05的道具，如果小于则赠送刚刚买获得数量0.1的道具
    public int cmpFreeCount;
    //价格
    public int price;
    //是用什么买（钻石还是美元）
    public Currency currencyType;
    //买的标识
    public string buyId;
}
