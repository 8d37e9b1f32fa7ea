/*
 * Holds the equipment rules as a scene singleton. Lookup tables map a color value to a star level,
 * a chance, a cost and the next grade, and formulas give the experience needed per level. The
 * Current methods scan the ServerData warehouse lists for the equipped item in each of four slots.
 * The set-bonus methods (slot counts, multipliers, chance totals) call those scans again on every
 * use instead of caching, so their results follow the warehouse as it changes. Max level, icon and
 * per-level stats are read from God.Instance managers keyed by emailId, and Instance is null until
 * Awake has run.
 */
using UnityEngine;

public class ModelEquip : MonoBehaviour {
    private static ModelEquip instance;

    public static ModelEquip Instance
    {
        get { return ModelEquip.instance; }
    }

    /// <summary>
    /// Assigns without any check, so if several copies exist, Instance returns whichever one ran
    /// Awake last.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// White gives 2, Green 3 and Blue 4; every other value, Null included, falls to the default of
    /// 5, so the starting 1 is always overwritten.
    /// </summary>
    public int GetStarLv_Equip(EnumData.ColorValue p_color)
    {
        int starLv = 1;
       switch (p_color)
       {
           case EnumData.ColorValue.White:
               starLv = 2;
               break;
           case EnumData.ColorValue.Green:
               starLv = 3;
               break;
           case EnumData.ColorValue.Blue:
               starLv = 4;
               break;
           default:
               starLv = 5;
               break;
       }
       return starLv;
    }

    /// <summary>
    /// Star level for material items: Purple gives 2, JingTi 3, PurpleA1 4, and the White, Green
    /// and Blue values (plain, Elite and DiYu) give 1. Any color not listed, such as Null, keeps
    /// the starting 0.
    /// </summary>
    public int GetStarLv_CaiLiao(EnumData.ColorValue p_color)
    {
        int starLv = 0;
        switch (p_color)
        {
            case EnumData.ColorValue.White:
                starLv = 1;
                break;
            case EnumData.ColorValue.Green:
                starLv = 1;
                break;
            case EnumData.ColorValue.Blue:
                starLv = 1;
                break;
            case EnumData.ColorValue.Purple:
                starLv = 2;
                break;
            case EnumData.ColorValue.PurpleA1:
                starLv = 4;
                break;
            case EnumData.ColorValue.EliteWhite:
                starLv = 1;
                break;
            case EnumData.ColorValue.EliteGreen:
                starLv = 1;
                break;
            case EnumData.ColorValue.EliteBlue:
                starLv = 1;
                break;
            case EnumData.ColorValue.DiYuWhite:
                starLv = 1;
                break;
            case EnumData.ColorValue.DiYuGreen:
                starLv = 1;
                break;
            case EnumData.ColorValue.DiYuBlue:
                starLv = 1;
                break;
            case EnumData.ColorValue.JingTi:
                starLv = 3;
                break;
            default:
                break;
        }
        return starLv;        
    }

    /// <summary>
    /// Built as k·lv³/(lv+c)+base, where k grows with color, with add, and once the level reaches a
    /// threshold; the sum is halved on return. Mathf.Pow yields a float, so the division is not
    /// integer division. Example: White at lv 10 gives 2·1000/90+20 ≈ 42.22, returned as ≈ 21.11.
    /// </summary>
    public float EquipTargetLvExp(EnumData.ColorValue _color, int p_add, int _lv)
    {
        float result = 0;
        switch (_color)
        {
            case EnumData.ColorValue.White:
                result += 2 * Mathf.Pow(_lv, 3) / (_lv + 80) + 20;
                break;
            case EnumData.ColorValue.Green:
                // For Green, an add other than 0 or 1 matches no branch, so result stays 0.
                // Example: add 0 at lv 25 takes the 4.5 factor: 4.5·15625/95+40 ≈ 780.13, halved
                // to ≈ 390.07.
                if (p_add == 0)
                {
                    if (_lv < 25)
                    {
                        result += 4 * Mathf.Pow(_lv, 3) / (_lv + 70) + 40;
                    }
                    else
                    {
                        result += 4.5f * Mathf.Pow(_lv, 3) / (_lv + 70) + 40;
                    }

                }
                else if (p_add == 1)
                {
                    if (_lv < 40)
                    {

                        result += 5 * Mathf.Pow(_lv, 3) / (_lv + 70) + 40;
                    }
                    else
                    {

                        result += 5.5f * Mathf.Pow(_lv, 3) / (_lv + 70) + 40;
                    }


                }
                break;
            case EnumData.ColorValue.Blue:
                // Blue accepts add 0, 1 and 2, with thresholds 45, 60 and 65; the threshold level
                // itself already uses the higher factor. Any other add returns 0.
                if (p_add == 0)
                {
                    if (_lv < 45)
                    {
                        result += 5.5f * Mathf.Pow(_lv, 3) / (_lv + 65) + 60;
                    }
                    else
                    {
                        result += 6 * Mathf.Pow(_lv, 3) / (_lv + 65) + 60;
                    }

                }

                else if (p_add == 1)
                {
                    if (_lv < 60)
                    {
                        result += 6.5f * Mathf.Pow(_lv, 3) / (_lv + 65) + 60;
                    }
                    else
                    {
                        result += 7 * Mathf.Pow(_lv, 3) / (_lv + 65) + 60;
                    }

                }
                else if (p_add == 2)
                {
                    if (_lv < 65)
                    {
                        result += 7.5f * Mathf.Pow(_lv, 3) / (_lv + 65) + 60;
                    }
                    else
                    {
                        result += 8 * Mathf.Pow(_lv, 3) / (_lv + 65) + 60;
                    }

                }
                break;
            case EnumData.ColorValue.Purple:
                // Purple with add 1 also raises the base from 80 to 100; an add other than 0 or 1
                // returns 0.
                if (p_add == 0)
                {
                    if (_lv < 70)
                    {
                        result += 8.5f * Mathf.Pow(_lv, 3) / (_lv + 60) + 80;
                    }
                    else
                    {
                        result += 9f * Mathf.Pow(_lv, 3) / (_lv + 60) + 80;
                    }

                }

                else if (p_add == 1)
                {
                    if (_lv < 80)
                    {
                        result += 9.5f * Mathf.Pow(_lv, 3) / (_lv + 60) + 100;
                    }
                    else
                    {
                        result += 10 * Mathf.Pow(_lv, 3) / (_lv + 60) + 100;
                    }

                }
                break;
            // Any color not handled above, for example Null or PurpleA1, ignores add and level.
            default:
                result = 50;
                break;
        }
        // The halving applies to every branch, so the default 50 comes back as 25.
        return result/2.0f;
    }

    /// <summary>
    /// 强化一级装备所需要的价格（装备类经验收集资源）
    /// </summary>
    public int QiangHuaPrice(float p_exp)
    {
        // Raises exp to the 0.9 power and truncates toward zero; e.g. exp 100 gives 100^0.9 ≈
        // 63.1, returned as 63.
        return (int)Mathf.Pow(p_exp, 0.9f);
    }

    /// <summary>
    /// Builds a new Equip for the grade one step above p_equip and leaves the argument unchanged.
    /// The steps are Null→White, White→Green, Green+0→Green+1, Green+1→Blue+0,
    /// Blue+0→+1→+2→Purple+0, and Purple+0→Purple+1. type and kind are copied and emailId is not;
    /// level is the max level looked up with p_equip's emailId.
    /// </summary>
    public Equip JinJieTarget(Equip p_equip)
    {
        Equip equip = new Equip();
        equip.type = p_equip.type;
        equip.kind = p_equip.kind;
        equip.level = MaxLevel(p_equip);
        // A combination off that path (Purple+1, PurpleA1, or an add not listed) matches no case,
        // so colorValue and add keep whatever new Equip() sets.
        switch (p_equip.colorValue)
        {
            case EnumData.ColorValue.Null:
                equip.colorValue = EnumData.ColorValue.White;
                equip.add = 0;
                break;
            case EnumData.ColorValue.White:
                equip.colorValue = EnumData.ColorValue.Green;
                equip.add = 0;
                break;
            case EnumData.ColorValue.Green:
                if (p_equip.add == 0)
                {
                    equip.colorValue = EnumData.ColorValue.Green;
                    equip.add = 1;                
                }
                else if (p_equip.add == 1)
                {
                    equip.colorValue = EnumData.ColorValue.Blue;
                    equip.add = 0;
                }
                break;
            case EnumData.ColorValue.Blue:
                if (p_equip.add == 0)
                {
                    equip.colorValue = EnumData.ColorValue.Blue;
                    equip.add = 1;
                }              
                else if (p_equip.add == 1)
                {
                    equip.colorValue = EnumData.ColorValue.Blue;
                    equip.add = 2;
                }
                else if (p_equip.add == 2)
                {
                    equip.colorValue = EnumData.ColorValue.Purple;
                    equip.add = 0;
                }
                break;
            case EnumData.ColorValue.Purple:
                if (p_equip.add == 0)
                {
                    equip.colorValue = EnumData.ColorValue.Purple;
                    equip.add = 1;
                }
                break;
            default:
                break;
        }
        return equip;
    }

	/// <summary>
    /// 进阶装备所需要的货币种类
    /// </summary>
    /// <param name="p_equip">装备</param>
    /// <returns> 1：钻石，0：金币</returns>
    public int JinJie_Price_HuoBi(Equip p_equip)
    {
        // Currency 0 covers White, Green, and Blue whose add is neither 2 nor 3. Null, Purple,
        // Blue+2, Blue+3 and every other color fall through to 1.
        if (p_equip.colorValue == EnumData.ColorValue.White ||
            p_equip.colorValue == EnumData.ColorValue.Green ||
            (p_equip.colorValue == EnumData.ColorValue.Blue && p_equip.add != 2 && p_equip.add != 3)
            )
        {
            return 0;
        }


        return 1;
    }
    /// <summary>
    /// 进阶装备所需要的货币数量
    /// </summary>
    /// <param name="p_equip">装备</param>
    public int JinJie_Price_Count(Equip p_equip)
    {
        // The amount pairs with the currency from JinJie_Price_HuoBi. Blue+0 costs 3000 and Blue+1
        // costs 5000 in currency 0, while Blue+2 costs 100 and Blue+3 costs 300 in currency 1.
        // Colors not listed return 0.
        int price = 0;
        switch (p_equip.colorValue)
        {
            case EnumData.ColorValue.Null:
                price = 500;
                break;
            case EnumData.ColorValue.White:
                price = 1000;
                break;
            case EnumData.ColorValue.Green:
                price = 2000;
                break;
            case EnumData.ColorValue.Blue:
                price = 3000;
                // The three checks test different add values, so at most one replaces the 3000,
                // and any other add keeps 3000.
                if (p_equip.add == 1)
                {
                    price = 5000;
                }

                if (p_equip.add == 2)
                {
                    price = 100;
                }

                if (p_equip.add == 3)
                {
                    price = 300;
                }
                break;
            case EnumData.ColorValue.Purple:
                price = 500;
                break;
            default:
                break;
        }

        return price;
    }


    /// <summary>
    /// 获取装备最大等级
    /// </summary>
    public int MaxLevel(Equip p_equip)
    {        
        // Indexes equipUpStarID by emailId and reads maxLv; JinJieTarget uses this for the level
        // of the grade it builds.
        return God.Instance.equipM.equipUpStarID[p_equip.emailId].maxLv;
    }

    public string GetEquipIco(Equip p_equip)
    {
        // The icon name comes from the goods info table indexed by the same emailId.
        return God.Instance.goodsInfoM.goodsInfoList[p_equip.emailId].icoName;
    }

    //获取装备能力
    public string GetEquipSkill(EnumData.EquipType _type)
    {
        // GangTie and BaiJin share one text, and a type not listed returns "none".
        string skill = "none";
        switch (_type)
        {
            case EnumData.EquipType.GangTie:
                skill = "无";
                break;
            case EnumData.EquipType.LieYan:
                skill = "烈焰";
                break;
            case EnumData.EquipType.YinXue:
                skill = "饮血";
                break;
            case EnumData.EquipType.Gold:
                skill = "黄金";
                break;
            case EnumData.EquipType.BaiJin:
                skill = "无";
                break;
            default:
                break;
        }
        return skill;
    }
    /// <summary>
    /// Color value 0 returns fixed text without touching the stat tables. Otherwise hp and atk are
    /// read from equipInfos[emailId].equipLvInfo[level], and each part is added only when above 0.
    /// An item with neither returns an empty string.
    /// </summary>
    public string GetEquipAbount(Equip p_equip)
    {
        if ((int)p_equip.colorValue == 0)
        {
            return "两个碎片可以进阶成一件白色装备";
        }

        string content = string.Empty;
        if (God.Instance.equipM.equipInfos[p_equip.emailId].equipLvInfo[p_equip.level].hp > 0)
        {
            // Assigns rather than appends, and the atk part below appends, so hp always comes
            // before atk, separated by the trailing spaces.
            content = Global.Instance.GetColorValue("la") + "生命值：[00ff00]" + God.Instance.equipM.equipInfos[p_equip.emailId].equipLvInfo[p_equip.level].hp + "    ";
        }

        if (God.Instance.equipM.equipInfos[p_equip.emailId].equipLvInfo[p_equip.level].atk > 0)
        {
            content += Global.Instance.GetColorValue("la") + "攻击力：[00ff00]" + God.Instance.equipM.equipInfos[p_equip.emailId].equipLvInfo[p_equip.level].atk;
        }

        return content;
    }

    /// <summary>
    /// This method and the three that follow branch only on color value 0. Otherwise each returns
    /// the GetColorValue("la") prefix plus fixed text that does not depend on level or stats.
    /// </summary>
    public string GetCannonAbount(Equip p_equip)
    {
        if ((int)p_equip.colorValue == 0)
        {
            return "两个相同碎片可以进阶成一件白色装备";
        }

        return Global.Instance.GetColorValue("la") + "提升攻击力[00ff00]";
    }

    public string GetHuJiaAbount(Equip p_equip)
    {
        if ((int)p_equip.colorValue == 0)
        {
            return "两个相同的碎片可以进阶合成为一个白色装备";
        }

        return Global.Instance.GetColorValue("la") + "提升生命值[00ff00]";
    }

    public string GetLvDaiAbount(Equip p_equip)
    {
        if ((int)p_equip.colorValue == 0)
        {
            return "两个相同的碎片可以进阶合成为一个白色装备";
        }

        return Global.Instance.GetColorValue("la") + "提升生命值[00ff00]";
    }

    public string GetPaoGuanAbount(Equip p_equip)
    {
        if ((int)p_equip.colorValue == 0)
        {
            return "两个相同的碎片可以进阶合成为一个白色装备";
        }

        return Global.Instance.GetColorValue("la") + "提升攻击力[00ff00]";
    }


    public string GetCaiLiaoAbount(Equip p_equip)
    {
        // Shows the item's exp field as text, with no color check.
        return "提供装备升级经验：" + p_equip.exp;
    }

    /// <summary>
    /// Returns the first armoured item whose isEquip is set, or a fresh Equip when none is equipped
    /// or the list is empty. During a match with SuperTank on, it instead returns a new Equip that
    /// keeps only the type and is forced to Purple at level 60. Chance methods such as
    /// CurYinXueProb then read that Purple color instead of the real one.
    /// </summary>
    public Equip CurrentArmoured()
    {
        Equip result = new Equip();
        for (int i = 0; i < ServerData.Instance.database.warehouse.mArmouredList.Count; i++)
        {
            // The break keeps the first flagged item if several are marked isEquip.
            if (ServerData.Instance.database.warehouse.mArmouredList[i].isEquip)
            {
                result = ServerData.Instance.database.warehouse.mArmouredList[i];
                break;
            }
        }
        // GameManager.Instance is tested first, so && stops before SuperTank is read when no
        // GameManager is present.
        if (GameManager.Instance && GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing && GameManager.Instance.SuperTank)
        {
            return new Equip() { type = result.type, colorValue = EnumData.ColorValue.Purple, level = 60 };
        }
        else
        {
            return result;
        }
    }

    /// <summary>
    /// Same scan and SuperTank override as CurrentArmoured, over mTrackList.
    /// </summary>
    public Equip CurrentTrack()
    {
        Equip result = new Equip();
        for (int i = 0; i < ServerData.Instance.database.warehouse.mTrackList.Count; i++)
        {
            if (ServerData.Instance.database.warehouse.mTrackList[i].isEquip)
            {
                result = ServerData.Instance.database.warehouse.mTrackList[i];
                break;
            }
        }
        if (GameManager.Instance && GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing && GameManager.Instance.SuperTank)
        {
            return new Equip() { type = result.type, colorValue = EnumData.ColorValue.Purple, level = 60 };
        }
        else
        {
            return result;
        }
    }

    /// <summary>
    /// Same scan and SuperTank override as CurrentArmoured, over mBarrelList.
    /// </summary>
    public Equip CurrentBarrel()
    {
        Equip result = new Equip();
        for (int i = 0; i < ServerData.Instance.database.warehouse.mBarrelList.Count; i++)
        {
            if (ServerData.Instance.database.warehouse.mBarrelList[i].isEquip)
            {
                result = ServerData.Instance.database.warehouse.mBarrelList[i];
                break;
            }
        }
        if (GameManager.Instance && GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing && GameManager.Instance.SuperTank)
        {
            return new Equip() { type = result.type, colorValue = EnumData.ColorValue.Purple, level = 60 };
        }
        else
        {
            return result;
        }
    }

    /// <summary>
    /// Same scan and SuperTank override as CurrentArmoured, over mCannonList.
    /// </summary>
    public Equip CurrentCannon()
    {
        Equip result = new Equip();
        for (int i = 0; i < ServerData.Instance.database.warehouse.mCannonList.Count; i++)
        {
            if (ServerData.Instance.database.warehouse.mCannonList[i].isEquip)
            {
                result = ServerData.Instance.database.warehouse.mCannonList[i];
                break;
            }
        }
        if (GameManager.Instance && GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing && GameManager.Instance.SuperTank)
        {
            return new Equip() { type = result.type, colorValue = EnumData.ColorValue.Purple, level = 60 };
        }
        else
        {
            return result;
        }
    }

    //HP
    public float CurrentHpAdd()
    {
        float add = 0;
        return add;
    }
    //ATK
    public float CurrentAtkAdd()
    {
        float add = 0;
        return add;
    }
    //TrackSpeed
    public float CurrentMoveSpeedAdd()
    {
        if (CurrentTrack() == null)
            return 0;
        else
        {
            float add = 0f;

            return add;
        }
    }

    //BarrelSpeed
    public float CurrentBulletSpeedAdd()
    {
        if (CurrentBarrel() == null)
            return 0;
        else
        {
            float add = 0f;

            return add;
        }
    }


    /// <summary>
    /// 烈焰能力对全局造成伤害的倍数
    /// </summary>
    public float BaoJIValue()
    {
        // Maps the LieYan slot count from IsAllLieYan to a multiplier: 0 slots leave 1, then 1.5,
        // 1.6, 1.75, and 2 for all four. E.g. a LieYan cannon and a LieYan track give a count of
        // 2, so 1.6.
        float value = 1;
        switch (IsAllLieYan())
        {
            case 1:
                value = 1.5f;
                break;
            case 2:
                value = 1.6f;
                break;
            case 3:
                value = 1.75f;
                break;
            case 4:
                value = 2;
                break;
        }
        return value;
    }

    /// <summary>
    /// 饮血能力对全局造成伤害的倍数
    /// </summary>
    public float DrainsValue()
    {
        // Same pattern for YinXue: 0 slots give 0, then 0.1, 0.12, 0.15, and 0.2 for all four.
        float value = 0;
        switch (IsAllYinXue())
        {
            case 1:
                value = 0.1f;
                break;
            case 2:
                value = 0.12f;
                break;
            case 3:
                value = 0.15f;
                break;
            case 4:
                value = 0.2f;
                break;
        }
        return value;
    }

    /// <summary>
    /// Counts how many of the four slots (cannon, armoured, track, barrel) hold LieYan, so the
    /// result is 0 to 4. Each check runs a fresh warehouse scan.
    /// </summary>
    public int IsAllLieYan()
    {
        int result= 0;
        if (CurrentCannon().type ==  EnumData.EquipType.LieYan)
        {
            result++;
        }
        if (CurrentArmoured().type == EnumData.EquipType.LieYan)
        {
            result++;
        }
        if (CurrentTrack().type == EnumData.EquipType.LieYan)
        {
            result++;
        }
        if (CurrentBarrel().type == EnumData.EquipType.LieYan)
        {
            result++;
        }

        return result;
    }

    /// <summary>
    /// Same count as IsAllLieYan, for YinXue.
    /// </summary>
    public int IsAllYinXue()
    {
        int result = 0;
        if (CurrentCannon().type ==EnumData.EquipType.YinXue)
        {
            result++;
        }
        if (CurrentArmoured().type == EnumData.EquipType.YinXue)
        {
            result++;
        }
        if (CurrentTrack().type == EnumData.EquipType.YinXue)
        {
            result++;
        }
        if (CurrentBarrel().type == EnumData.EquipType.YinXue)
        {
            result++;
        }

        return result;
    }

    /// <summary>
    /// 获取当前穿着的装备中，附带黄金能力的概率
    /// </summary>
    public float CurHuangJinProb()
    {
        // Each Gold slot adds 5, so one to three slots give 5, 10 or 15. All four reach 20, which
        // is raised to 30.
        float prob = 0;
        if (CurrentCannon().type == EnumData.EquipType.Gold)
        {
            prob += 5f;
        }

        if (CurrentArmoured().type == EnumData.EquipType.Gold)
        {
            prob += 5f;
        }

        if (CurrentTrack().type == EnumData.EquipType.Gold)
        {
            prob += 5f;
        }

        if (CurrentBarrel().type == EnumData.EquipType.Gold)
        {
            prob += 5f;
        }

        if (prob >= 20)
        {
            prob = 30;
        }
        return prob;
    }

    /// <summary>
    /// 获取当前穿着的装备中，附带饮血能力的概率
    /// </summary>
    public float CurYinXueProb()
    {
        // Sums yinXueProb over the colors of the YinXue slots, and each matched slot runs its
        // Current scan twice. Example: a Blue cannon and a Purple barrel give 4.5+5.5 = 10. Under
        // SuperTank every slot reports Purple, so each YinXue slot adds 5.5.
        float prob = 0;
        if (CurrentCannon().type == EnumData.EquipType.YinXue)
        {
            prob += yinXueProb(CurrentCannon().colorValue);
        }

        if (CurrentArmoured().type == EnumData.EquipType.YinXue)
        {
            prob += yinXueProb(CurrentArmoured().colorValue);
        }

        if (CurrentTrack().type == EnumData.EquipType.YinXue)
        {
            prob += yinXueProb(CurrentTrack().colorValue);
        }

        if (CurrentBarrel().type == EnumData.EquipType.YinXue)
        {
            prob += yinXueProb(CurrentBarrel().colorValue);
        }

        return prob;
    }

    /// <summary>
    /// 获取当前穿着的装备中，附带暴击能力的概率
    /// </summary>
    public float CurBaoJiProb()
    {
        // Same sum for LieYan slots through BaoJiProb, which uses the same per-color values as
        // yinXueProb.
        float prob = 0;
        if (CurrentCannon().type == EnumData.EquipType.LieYan)
        {
            prob += BaoJiProb(CurrentCannon().colorValue);
        }

        if (CurrentArmoured().type == EnumData.EquipType.LieYan)
        {
            prob += BaoJiProb(CurrentArmoured().colorValue);
        }

        if (CurrentTrack().type == EnumData.EquipType.LieYan)
        {
            prob += BaoJiProb(CurrentTrack().colorValue);
        }

        if (CurrentBarrel().type == EnumData.EquipType.LieYan)
        {
            prob += BaoJiProb(CurrentBarrel().colorValue);
        }
        return prob;
    }

    /// <summary>
    /// 根据装备类型，获取对应的效果概率
    /// </summary>
    public float GetResultProb(EnumData.EquipType _type,EnumData.ColorValue _color)
    {
        // Types without a table, such as GangTie and BaiJin, give 0.
        float result = 0;
        switch (_type)
        {
            case EnumData.EquipType.LieYan:
                result = BaoJiProb(_color);
                break;
            case EnumData.EquipType.YinXue:
                result = yinXueProb(_color);
                break;
            case EnumData.EquipType.Gold:
                result = HuangJinProb(_color);
                break;
        }

        return result;
    }

    /// <summary>
    /// 饮血概率计算
    /// </summary>
    public float yinXueProb(EnumData.ColorValue _color)
    {
        // White through PurpleA1 step by 1, from 2.5 up to 6.5. Null and colors not listed, such
        // as the Elite and DiYu values, give 0.
        float result = 0;
        switch (_color)
        {
            case EnumData.ColorValue.White:
                result = 2.5f;
                break;
            case EnumData.ColorValue.Green:
                result = 3.5f;
                break;
            case EnumData.ColorValue.Blue:
                result = 4.5f;
                break;
            case EnumData.ColorValue.Purple:
                result = 5.5f;
                break;
            case EnumData.ColorValue.PurpleA1:
                result = 6.5f;
                break;
        }

        return result;
    }

    /// <summary>
    /// 黄金概率计算
    /// </summary>
    public float HuangJinProb(EnumData.ColorValue p_color)
    {
        // Returns 100 for every color, so GetResultProb gives 100 for any Gold item.
        float value = 100;
        return value;
    }

    /// <summary>
    /// 暴击概率计算
    /// </summary>
    public float BaoJiProb(EnumData.ColorValue _color)
    {
        // Same values as yinXueProb: 2.5 for White up to 6.5 for PurpleA1, and 0 otherwise.
        float result = 0;
        switch (_color)
        {
            case EnumData.ColorValue.White:
                result = 2.5f;
                break;
            case EnumData.ColorValue.Green:
                result = 3.5f;
                break;
            case EnumData.ColorValue.Blue:
                result = 4.5f;
                break;
            case EnumData.ColorValue.Purple:
                result = 5.5f;
                break;
            case EnumData.ColorValue.PurpleA1:
                result = 6.5f;
                break;
        }
        return result;
    }

}
