/*
 * Keeps the list of Tank records, the upgrade-star price table, and two selections: the tank
 * chosen for battle and the tank currently shown. Setting curSelectTank also moves curShowTank to
 * the same kind, while curShowTank can be changed on its own. GetTankInfo() follows the shown
 * tank, not the selected one.
 */
using System.Collections.Generic;
using UnityEngine;


public class TankM {

    private TankKind _curSelectTank = TankKind.NaMiTK;//当前选择要上战场的tank坦克的类型。
    public TankKind curSelectTank {
        get { return _curSelectTank; }
        set { 
            _curSelectTank = value;
            curShowTank = value;
        }
    }

    public TankKind curShowTank = TankKind.NaMiTK;//当前选择要操作、展示的坦克类型。

    public List<Tank> tankInfoList = new List<Tank>();

    public Dictionary<int, TankUpStarInfo> upStarInfos = new Dictionary<int, TankUpStarInfo>();
    
    //游戏进行时当前选择的坦克。
    public Tank GetTankInfo()
    {
        return GetTankInfo(curShowTank);
    }

    public Tank GetTankInfo(TankKind p_kind)
    {
        Tank t_getTank  = null;
        // The loop has no break, so if several entries share a kind, the last one wins. Returns
        // null after logging when none match.
        foreach (Tank t_tank in tankInfoList)
        {
            if (p_kind == t_tank.kind)
            {
                t_getTank = t_tank;
            }
        }
        if (t_getTank == null)
        {
            Debuger.Log("没有" + p_kind.ToString() + "的数据");
        }
        return t_getTank;
    }

    /// <summary>
    /// Maps a server id to a TankKind. Returns TankKind.Null and logs when no tank has that
    /// serverId.
    /// </summary>
    public TankKind GetTank_OfID(int p_index)
    {
        TankKind t_kind = TankKind.Null;
        for (int i = 0; i < this.tankInfoList.Count; ++i)
        {
            if (p_index == this.tankInfoList[i].serverId)
            {
                t_kind = this.tankInfoList[i].kind;
                break;
            }
        }
        if(t_kind == TankKind.Null)
        {
            Debuger.Log("id(" + p_index + ")不能指向坦克");
        }
        return t_kind;
    }

    public string GetEmailID_ofTank(TankKind p_kind)
    {
        string t_emailId = string.Empty;
        switch (p_kind)
        {
            case TankKind.GangTieYX:
                //钢铁艺翔，邮件 坦克+
                t_emailId = "TK006";

                break;
            case TankKind.HeJinDT:
                t_emailId = "TK008";//，邮件 坦克+
                break;
            case TankKind.HuanYingJG:
                t_emailId = "TK005";//，邮件 坦克+
                break;
            case TankKind.HunDunFY:
                t_emailId = "TK002";//，邮件 坦克+
                break;
            case TankKind.HunDunZZ:
                t_emailId = "TK007";//，邮件 坦克+
                break;
            case TankKind.JiDongZS:
                t_emailId = "TK001";//，邮件 坦克+
                break;
            case TankKind.NaMiTK:
                t_emailId = "TK003";//，邮件 坦克+
                break;
            case TankKind.ShengHuaZZ:
                t_emailId = "TK004";//，邮件 坦克+
                break;
        }
        // Kinds without a case get string.Empty.
        return t_emailId;
    }

    public int UpStarPriceOfTank(int p_starLv)
    {
        // The dictionary indexer throws KeyNotFoundException when no entry exists for p_starLv.
        int t_price = this.upStarInfos[p_starLv].price;
        return t_price;
    }

}
