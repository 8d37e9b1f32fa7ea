using UnityEngine;

/// <summary>
/// 友盟统计: the game's level, tank and pay events, each sent as one Umeng event named after the
/// event and its value (Umeng.Analytics itself is started by UmengManager).
/// </summary>
public class UMengData : MonoBehaviour
{
    private static UMengData instance;
    public static UMengData Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void StartLevel(string p_level)
    {
        Umeng.Analytics.Event("startLevel_" + p_level);
    }

    public void FinishLevel(string p_level)
    {
        Umeng.Analytics.Event("finishLevel_" + p_level);
    }

    public void FailLevel(string p_level)
    {
        Umeng.Analytics.Event("failLevel_" + p_level);
    }

    public void OpenTank(TankKind p_tank)
    {
        Umeng.Analytics.Event("openTank_" + p_tank);
    }

    public void UpgradeTank(TankKind p_tank)
    {
        Umeng.Analytics.Event("upgradeTank_" + p_tank);
    }

    public void Pay(string p_item)
    {
        Umeng.Analytics.Event("pay_" + p_item);
    }

    public void LoginOff()
    {
        Umeng.Analytics.Event("loginOff");
    }
}
