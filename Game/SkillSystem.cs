/*
 * Maps tanks to their skill types and to string keys for skill, special-attack and portrait
 * assets, and tracks the skill state of the hero and the NPC. A single component registers itself
 * as Instance in Awake. The overloads without arguments read the selected tank or its info from
 * God.Instance.tankM and forward to the overloads that take an explicit TankKind, SkillType or
 * bishaKind. Each lookup is a switch that falls back to SkillType.Null or string.Empty for values
 * it doesn't list. ReleaseSkill_Npc sets CurSkillState_Npc and SkillEnd_Npc resets it to Null.
 */
using UnityEngine;
using LitJson;

public class SkillSystem : MonoBehaviour
{
    /// <summary>
    /// Null is the fallback that the lookups in this class return or reset to. Each of the other
    /// eight members is paired with one tank kind in TankSkill and ReleaseSkill_Npc, and with one
    /// numbered pair of keys in SkillIcoName_front and SkillIcoName_back.
    /// </summary>
    public enum SkillType
    {
        Null,                   //啥也不是
        jfhZhao,              //NaMiTank
        cxxhBan,
        fwgJi,
        mbdRen,
        pdzLie,
        fwgjjcxdXue,          //HunDunFY
        jjsShu,         //HeJinDT
        gcxGuo,
    }

    private static SkillSystem instance;

    public SkillType CurSkillState_Hero = SkillType.Null;//当前英雄技能的状态
    /// <summary>
    /// Within this class it is set by ReleaseSkill_Npc and put back to Null by SkillEnd_Npc.
    /// </summary>
    public SkillType CurSkillState_Npc = SkillType.Null;//当前NPC技能的状态
	
    public static SkillSystem Instance{get{return instance;}}

	void Awake()
	{
        // The first SkillSystem to wake becomes Instance. A later one destroys only itself as a
        // component, not its GameObject, so Instance keeps pointing at the first.
        if (instance != null && instance != this)
            Destroy(this);
        else
            instance = this;
	}
	
	
    /// <summary>
    /// Uses the same tank-to-skill table as TankSkill, so the two switches must be edited together.
    /// A TankKind that isn't listed leaves CurSkillState_Npc at its previous value rather than
    /// setting it to Null.
    /// </summary>
    public void ReleaseSkill_Npc(TankKind p_tank)
    {
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                CurSkillState_Npc = SkillType.jfhZhao;
                break;
            case TankKind.ShengHuaZZ:
                CurSkillState_Npc = SkillType.cxxhBan;
                break;
            case TankKind.HuanYingJG:
                CurSkillState_Npc = SkillType.fwgJi;
                break;
            case TankKind.JiDongZS:
                CurSkillState_Npc = SkillType.pdzLie;
                break;
            case TankKind.HunDunFY:
                CurSkillState_Npc = SkillType.fwgjjcxdXue;
                break;
            case TankKind.GangTieYX:
                CurSkillState_Npc = SkillType.gcxGuo;
                break;
            case TankKind.HunDunZZ:
                CurSkillState_Npc = SkillType.mbdRen;
                break;
            case TankKind.HeJinDT:
                CurSkillState_Npc = SkillType.jjsShu;
                break;
        }
    }
    public void SkillEnd_Hero()
    {

    }
    public void SkillEnd_Npc()
    {
        switch (God.Instance.tankM.curSelectTank)
        {
            case TankKind.NaMiTK:
                break;
            case TankKind.ShengHuaZZ:
                break;
            case TankKind.HuanYingJG:
                break;
            case TankKind.JiDongZS:
                break;
            case TankKind.HunDunFY:
                break;
            case TankKind.GangTieYX:
                break;
            case TankKind.HunDunZZ:
                break;
            case TankKind.HeJinDT:
                break;

        }
        // This runs after the switch for every tank kind, so the NPC state is cleared whichever
        // tank is selected.
        CurSkillState_Npc = SkillType.Null;
    }

    //坦克技能
    public SkillType TankSkill(TankKind p_tank)
    {
        // Stays Null for any TankKind the switch doesn't list, and the icon lookups then turn that
        // Null into string.Empty.
        SkillType cur = SkillType.Null;
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                cur = SkillType.jfhZhao;
                break;
            case TankKind.ShengHuaZZ:
                cur = SkillType.cxxhBan;
                break;
            case TankKind.HuanYingJG:
                cur = SkillType.fwgJi;
                break;
            case TankKind.JiDongZS:
                cur = SkillType.pdzLie;
                break;
            case TankKind.HunDunFY:
                cur = SkillType.fwgjjcxdXue;
                break;
            case TankKind.GangTieYX:
                cur = SkillType.gcxGuo;
                break;
            case TankKind.HunDunZZ:
                cur = SkillType.mbdRen;
                break;
            case TankKind.HeJinDT:
                cur = SkillType.jjsShu;
                break;
        }
        return cur;
    }


    //技能
    public SkillType CurrentSkill()//当前技能
    {
        // Example: with NaMiTK selected this yields jfhZhao, which SkillIcoName_front and
        // SkillIcoName_back turn into "skill_01" and "skill_01_1".
        return TankSkill(God.Instance.tankM.curSelectTank);
    }

    public bishaKind CurrentBiSha()//必杀
    {
        // The kind comes from the tank info rather than from a table in this class, so it follows
        // whatever GetTankInfo returns.
        return God.Instance.tankM.GetTankInfo().bishaInfo.bishaKind;
    }

    public string TankIco()//坦克头像
    {
        return TankIco(God.Instance.tankM.curSelectTank);
    }

    /// <summary>
    /// Uses the same per-tank numbering as the skill keys and the BiSha front keys. HunDunZZ gives
    /// 03 in all three and HeJinDT gives 06. A tank kind that isn't listed returns string.Empty.
    /// </summary>
    public string TankIco(TankKind p_tank)
    {
        string s = string.Empty;
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                s = "skill_01nami";
                break;
            case TankKind.ShengHuaZZ:
                s = "skill02_shzZhu";
                break;
            case TankKind.HuanYingJG:
                s = "skill04_hyjGuan";
                break;
            case TankKind.JiDongZS:
                s = "skill05_gDa";
                break;
            case TankKind.HunDunFY:
                s = "skill07_hdfYi";
                break;
            case TankKind.GangTieYX:
                s = "skill08_gtyXiong";
                break;
            case TankKind.HunDunZZ:
                s = "skill03_hdzZhu";
                break;
            case TankKind.HeJinDT:
                s = "skill06_hjdDou";
                break;

        }
        return s;
    }



    public string SkillName_font() //当前技能为字体
    {
        // Reads the same bishaKind as CurrentBiSha, so the font key follows the tank's special
        // attack, not CurrentSkill.
        return SkillName_font(God.Instance.tankM.GetTankInfo().bishaInfo.bishaKind);
    }


    /// <summary>
    /// Each bishaKind has its own numbered font key, and the numbers follow this table alone. For
    /// example, SanShe gives "bishaFont04" and DingShiZhaDan gives "bishaFont06". A kind that isn't
    /// listed gives string.Empty.
    /// </summary>
    public string SkillName_font(bishaKind p_type)
    {
        string s = string.Empty;
        switch (p_type)
        {
            case bishaKind.BaoHuZhao:
                s = "bishaFont01";
                break;
            case bishaKind.DingShiZhaDan:
                s = "bishaFont06";
                break;
            case bishaKind.FenLie:
                s = "bishaFont02";
                break;
            case bishaKind.GenZong:
                s = "bishaFont03";
                break;
            case bishaKind.HuiXueHuZhao:
                s = "bishaFont05";
                break;
            case bishaKind.MaBiSanShe:
                s = "bishaFont07";
                break;
            case bishaKind.QuanPingHongZha:
                s = "bishaFont08";
                break;
            case bishaKind.SanShe:
                s = "bishaFont04";
                break;
        }
        return s;
    }

    public string SkillIcoName_front() //当前技能的前面
    {
        return SkillIcoName_front(CurrentSkill());
    }
    public string SkillIcoName_back()//当前技能的后面
    {
        return SkillIcoName_back(CurrentSkill());
    }

    /// <summary>
    /// SkillType.Null and any value not listed give string.Empty.
    /// </summary>
    public string SkillIcoName_front(SkillType p_type)
    {
        string s = string.Empty;
        switch (p_type)
        {
            case SkillType.jfhZhao:
                s = "skill_01";
                break;
            case SkillType.cxxhBan:
                s = "skill02";
                break;
            case SkillType.mbdRen:
                s = "skill03";
                break;
            case SkillType.fwgJi:
                s = "skill04";
                break;
            case SkillType.pdzLie:
                s = "skill05";
                break;
            case SkillType.jjsShu:
                s = "skill06";
                break;
            case SkillType.fwgjjcxdXue:
                s = "skill07";
                break;
            case SkillType.gcxGuo:
                s = "skill08";
                break;
        }
        return s;
    }

    /// <summary>
    /// Each back key is the matching front key from SkillIcoName_front with "_1" appended. For
    /// example, cxxhBan gives "skill02" and "skill02_1". Keep the two tables in step.
    /// </summary>
    public string SkillIcoName_back(SkillType p_type)
    {
        string s = string.Empty;
        switch (p_type)
        {
            case SkillType.jfhZhao:
                s = "skill_01_1";
                break;
            case SkillType.cxxhBan:
                s = "skill02_1";
                break;
            case SkillType.mbdRen:
                s = "skill03_1";
                break;
            case SkillType.fwgJi:
                s = "skill04_1";
                break;
            case SkillType.pdzLie:
                s = "skill05_1";
                break;
            case SkillType.jjsShu:
                s = "skill06_1";
                break;
            case SkillType.fwgjjcxdXue:
                s = "skill07_1";
                break;
            case SkillType.gcxGuo:
                s = "skill08_1";
                break;
        }
        return s;
    }


    public string BiShaIcoName_front() //当前必杀的前面
    {
        // Keyed by the tank kind stored in the tank info, while BiShaIcoName_back is keyed by that
        // info's bishaKind. The front and back keys therefore come from two separate tables.
        return BiShaIcoName_front(God.Instance.tankM.GetTankInfo().kind);
    }
    public string BiShaIcoName_back()//当前必杀的后面
    {
        return BiShaIcoName_back(CurrentBiSha());
    }


    /// <summary>
    /// Numbered per tank, matching TankIco. For example, JiDongZS gives "BiSha05" here and
    /// "skill05_gDa" there.
    /// </summary>
    public string BiShaIcoName_front(TankKind p_type)
    {
        string s = string.Empty;
        switch (p_type)
        {
            case TankKind.NaMiTK:
                s = "BiSha01";
                break;
            case TankKind.ShengHuaZZ:
                s = "BiSha02";
                break;
            case TankKind.HunDunZZ:
                s = "BiSha03";
                break;
            case TankKind.HuanYingJG:
                s = "BiSha04";
                break;
            case TankKind.JiDongZS:
                s = "BiSha05";
                break;
            case TankKind.HeJinDT:
                s = "BiSha06";
                break;
            case TankKind.HunDunFY:
                s = "BiSha07";
                break;
            case TankKind.GangTieYX:
                s = "BiSha08";
                break;
        }
        return s;
    }
    /// <summary>
    /// Numbered per bishaKind, independently of BiShaIcoName_front. BaoHuZhao gives "BiSha01_1" and
    /// DingShiZhaDan gives "BiSha04_1". A kind that isn't listed gives string.Empty.
    /// </summary>
    public string BiShaIcoName_back(bishaKind p_type)
    {
        string s = string.Empty;
        switch (p_type)
        {
            case bishaKind.BaoHuZhao:
                s = "BiSha01_1";
                break;
            case bishaKind.DingShiZhaDan:
                s = "BiSha04_1";
                break;
            case bishaKind.FenLie:
                s = "BiSha02_1";
                break;
            case bishaKind.GenZong:
                s = "BiSha03_1";
                break;
            case bishaKind.HuiXueHuZhao:
                s = "BiSha06_1";
                break;
            case bishaKind.MaBiSanShe:
                s = "BiSha07_1";
                break;
            case bishaKind.QuanPingHongZha:
                s = "BiSha08_1";
                break;
            case bishaKind.SanShe:
                s = "BiSha05_1";
                break;
        }
        return s;
    }
}
