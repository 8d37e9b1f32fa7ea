/*
 * Describes a tank's configuration and progress: static data such as speed, bullets, skill and
 * bisha settings, a table of TankProperty rows per level and star, and the current level and star.
 * The getters pass curLv and curStar to getProperty, which clamps them before scanning
 * propertyList. InitLvAndStarLv fills curLv and curStar from a JSON reply, using a different pair
 * of keys for each kind.
 */
using System.Collections.Generic;
using LitJson;

//坦克属性
public class TankProperty
{
    public int level;
    public int starLv;
    public int hp;
    public int atk;
    public int goldPrice;
    public int energyPrice;
    public string tankModelId = string.Empty;
    public string bulletModelId = string.Empty;
    public string bulletModelId_skill = string.Empty;
    /// <summary>
    /// One row of propertyList, identified by the level and starLv pair that getProperty matches
    /// on.
    /// </summary>
    public TankProperty(int p_lv, int p_starLv, int p_hp, int p_atk, int p_goldPrice, int p_energyPrice,string p_tankModelId,string p_bulletModelId,string p_bulletModelId_skill)
    {
        level = p_lv;
        starLv = p_starLv;
        hp = p_hp;
        atk = p_atk;
        goldPrice = p_goldPrice;
        energyPrice = p_energyPrice;
        tankModelId = p_tankModelId;
        bulletModelId = p_bulletModelId;
        bulletModelId_skill = p_bulletModelId_skill;
    }
}
//坦克技能
public class TankSkillInfo
{
    public float skillCd;
    public float skillTime;
    public float skillFireCd;
    public TankSkillInfo(float p_skillCd
            , float p_skillTime
            , float p_skillFireCd
        )
    {
        this.skillCd = p_skillCd;
        this.skillTime = p_skillTime;
        this.skillFireCd = p_skillFireCd;
    }
}
//坦克必杀
public class TankBiShaInfo
{
    public bishaKind bishaKind;
    public int biShaCd;
    public int biShaTime;
    public TankBiShaInfo(bishaKind p_bishaKind, int p_bishaCd, int p_bishaTime)
    {
        this.bishaKind = p_bishaKind;
        this.biShaCd = p_bishaCd;
        this.biShaTime = p_bishaTime;
    }
}

//坦克
public class Tank
{
    public TankKind kind;//坦克种类
    public int serverId;//服务端ID
    public string nickName = string.Empty;//坦克昵称
    public int localOrder;//本地顺序，坦克列表
    public int maxStarLv;//最大星级
    public string skillName = string.Empty;
    public string skillIntro = string.Empty;
    public string biShaName = string.Empty;
    public string biShaIntro = string.Empty;
    public string tankTeXing = string.Empty;
    public string intro = string.Empty;

    public string localIndex = string.Empty;//动态加载xml的名称

    public float moveSpeed;//移动速度
    public float fireCd;//普通攻击CD
    public string tankBzEffectId = string.Empty;//坦克爆炸特效id

    public BulletInfo bullet_normal;//普通攻击子弹

    public string bulletBZ_biSha = string.Empty;//坦克爆炸看板娘ID

    public BulletInfo bullet_skill;//技能子弹，暴怒子弹

    /// <summary>
    /// getProperty returns the first row matching both level and starLv, so any later row with the
    /// same pair is never read.
    /// </summary>
    public List<TankProperty> propertyList = new List<TankProperty>();//用于存放升级升星相关属性
    public int curLv;//当前等级 0-30
    public int curStar;//当前星级 0-3
    /// <summary>
    /// The level cap scales with the maximum star: maxStarLv 3 gives maxLv 30.
    /// </summary>
    public int maxLv {
        get { 
            return maxStarLv * 10;
        }
    }



    public TankSkillInfo skillInfo;
    public TankBiShaInfo bishaInfo;


    public TankProperty getProperty()
    {
        return getProperty(this.curLv, this.curStar);
    }
    /// <summary>
    /// 是否可以升星
    /// </summary>
    public bool isUpgradeStar
    {
        get
        {
            // True only when the level equals curStar * 10. For example, curStar 1 with curLv 10
            // is true, while curLv 11 is false.
            return (this.curStar * 10 == this.curLv) ? true : false;
        }

    }

    /// <summary>
    /// The star is clamped only from above, to maxStarLv, while the level is clamped into 1..maxLv.
    /// Example with maxStarLv 3: a request for level 35 at star 4 looks up level 30 at star 3.
    /// Returns null after logging when no row matches. The Get methods below read fields from the
    /// result directly, so they need the row to exist.
    /// </summary>
    public TankProperty getProperty( int p_lv, int p_starLv)
    {

        if (p_starLv > maxStarLv)
        {
            p_starLv = maxStarLv;
        }
        if (p_lv > maxLv)
        {
            p_lv = maxLv;
        }
        if (p_lv < 1)
        {
            p_lv = 1;
        }
        TankProperty t_property = null;
            for (int i = 0; i < this.propertyList.Count; i++)
            {
                if (this.propertyList[i].starLv == p_starLv && this.propertyList[i].level == p_lv)
                {
                    t_property = this.propertyList[i];
                    break;
                }
            }
        
        if(t_property == null)
        {
            Debuger.Log(this.nickName + "不存在（" + p_starLv + "）星（" + p_lv + "）级属性值！");      
        }
        return t_property;
    }
    public int GetHp(int p_lv, int p_starLv)
    {
        return getProperty(p_lv,p_starLv).hp;
    }
    public int GetHp()
    {
        return GetHp(this.curLv,this.curStar);
    }
    /// <summary>
    /// Returns the gain from one more level at the current star. Because getProperty clamps, curLv
    /// at maxLv gives 0, and curLv 0 also gives 0 since both 0 and 1 map to level 1.
    /// </summary>
    public int GetHpAdd()
    {
        int curHP = GetHp();
        return GetHp(this.curLv + 1, this.curStar) - curHP;
    }
    public int GetATK(int p_lv, int p_starLv)
    {
        return getProperty(p_lv, p_starLv).atk;
    }
    public int GetATK()
    {
        return GetATK(this.curLv, this.curStar);
    }
    /// <summary>
    /// Same calculation as GetHpAdd, applied to attack.
    /// </summary>
    public int GetATKAdd()
    {
        int curATK = GetATK();
        return GetATK(this.curLv + 1, this.curStar) - curATK;
    }

    public int GetGoldPrice(int p_lv, int p_starLv)
    {
        return getProperty(p_lv, p_starLv).goldPrice;
    }
    public int GetGoldPrice()
    {
        return GetGoldPrice(this.curLv, this.curStar);
    }
    public int GetEnergyPrice(int p_lv, int p_starLv)
    {
        return getProperty(p_lv, p_starLv).energyPrice;
    }
    public int GetEnergyPrice()
    {
        return GetEnergyPrice(this.curLv, this.curStar);
    }

    /// <summary>
    /// Reads the star and level values from p_jd["data"] under key names that differ per kind, and
    /// expects both keys for this tank's kind to be present. Kinds without a case leave curStar and
    /// curLv unchanged.
    /// </summary>
    public void InitLvAndStarLv(JsonData p_jd)
    {

        switch (kind)
        {
            case TankKind.NaMiTK:
                this.curStar = (int)p_jd["data"]["tankStarOfNami"];
                this.curLv = (int)p_jd["data"]["tankLevelOfNami"];
                break;
            case TankKind.ShengHuaZZ:
                this.curStar = (int)p_jd["data"]["tankStarOfZhiZhu"];
                this.curLv = (int)p_jd["data"]["tankLevelOfZhiZhu"];
                break;
            case TankKind.HuanYingJG:
                this.curStar = (int)p_jd["data"]["tankStarOfHuanYing"];
                this.curLv = (int)p_jd["data"]["tankLevelOfHuanYing"];
                break;
            case TankKind.HunDunZZ:
                this.curStar = (int)p_jd["data"]["tankStarOfRedZhiZhu"];
                this.curLv = (int)p_jd["data"]["tankLevelOfRedZhiZhu"];
                break;
            case TankKind.JiDongZS:
                this.curStar = (int)p_jd["data"]["tankStarOfGaoDa"];
                this.curLv = (int)p_jd["data"]["tankLevelOfGaoDa"];
                break;
            case TankKind.HeJinDT:
                this.curStar = (int)p_jd["data"]["tankStarOfHejin"];
                this.curLv = (int)p_jd["data"]["tankLevelOfHejin"];
                break;
            case TankKind.HunDunFY:
                this.curStar = (int)p_jd["data"]["tankStarOfFeiJi"];
                this.curLv = (int)p_jd["data"]["tankLevelOfFeiJi"];
                break;
            case TankKind.GangTieYX:
                this.curStar = (int)p_jd["data"]["tankStarOfGangTieXia"];
                this.curLv = (int)p_jd["data"]["tankLevelOfGangTieXia"];
                break;
        }
        Debuger.Log("star<<" + curStar);
    }
}
