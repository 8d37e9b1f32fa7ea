/*
 * Maps each tank kind to the resource name of its small or big icon. The two methods use matching
 * switches over the same eight kinds. Any kind without a case returns an empty string rather than
 * throwing. Callers look up the name per kind and then load the icon themselves.
 */
using UnityEngine;

public static class IcoInfo
{
    /// <summary>
    /// 坦克的小图标
    /// </summary>
    public static string TankIco_Small(TankKind p_tank)
    {
        // Stays empty when p_tank matches none of the cases below, since there is no default
        // branch.
        string _name = string.Empty;
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                _name = "tankIcoOfNaMi";
                break;
            case TankKind.ShengHuaZZ:
                _name = "tankIcoOfZhiZhu";
                break;
            case TankKind.HuanYingJG:
                _name = "tankIcoOfHuanYing";
                break;
            case TankKind.JiDongZS:
                _name = "tankIcoOfGaoDa";
                break;
            case TankKind.HunDunFY:
                _name = "tankIcoOfFeiJi";
                break;
            case TankKind.GangTieYX:
                _name = "tankIcoOfGangTieXia";
                break;
            case TankKind.HunDunZZ:
                _name = "tankIcoOfHongZhiZhu";
                break;
            case TankKind.HeJinDT:
                _name = "tankIcoOfHeJin";
                break;
        }
        return _name;
    }

    /// <summary>
    /// 坦克的大图标
    /// </summary>
    public static string TankIco_Big(TankKind p_tank)
    {
        // The cases come in the same order as TankIco_Small, but the returned names do not.
        // HunDunZZ is seventh here and returns the name holding 03.
        string _name = string.Empty;
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                _name = "skill_01nami";
                break;
            case TankKind.ShengHuaZZ:
                _name = "skill02_shzZhu";
                break;
            case TankKind.HuanYingJG:
                _name = "skill04_hyjGuan";
                break;
            case TankKind.JiDongZS:
                _name = "skill05_gDa";
                break;
            case TankKind.HunDunFY:
                _name = "skill07_hdfYi";
                break;
            case TankKind.GangTieYX:
                _name = "skill08_gtyXiong";
                break;
            case TankKind.HunDunZZ:
                _name = "skill03_hdzZhu";
                break;
            case TankKind.HeJinDT:
                _name = "skill06_hjdDou";
                break;
        }
        return _name;
    }
}
