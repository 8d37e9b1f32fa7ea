/*
 * Stores the player's counts of star-up and equipment-advance materials as public int fields. The
 * fields are filled from a server JSON reply and read back by item id. InitData needs a reply with
 * data.upStarMaterialList and data.upEquipMaterial; until it has run, the getters return 0. Each
 * getter maps an id string to one field through a switch and returns 0 for ids it doesn't know.
 * Instance is whichever component ran Awake last.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;
public class SystemCaiLiao : MonoBehaviourBase
{
    private static SystemCaiLiao instance;
    static public SystemCaiLiao Instance{get{return instance;}}


    //升阶材料
    public int yunTieGreen;
    /// <summary>
    /// Equipment fields exist only in the Green, Blue and Puple tiers, filled from rows 1 to 3 of
    /// data.upEquipMaterial.
    /// </summary>
    public int yunTieBlue;
    public int yunTiePuple;
    public int yaoShiGreen;
    public int yaoShiBlue;
    public int yaoShiPuple;
    public int JingHuaGreen;
    public int JingHuaBlue;
    public int JingHuaPuple;
    public int ShuiJingGreen;
    public int ShuiJingBlue;
    public int ShuiJingPuple;

    /// <summary>
    /// Star-up fields have four tiers, White to Puple, filled from rows 0 to 3 of
    /// data.upStarMaterialList. Within each row the columns are huoKong, fangYu, tongXin, zhenTu.
    /// </summary>
    public int huoKongWhite;
    public int huoKongGreen;
    public int huoKongBlue;
    public int huoKongPuple;

    public int fangYuWhite;
    public int fangYuGreen;
    public int fangYuBlue;
    public int fangYuPuple;

    public int tongXinWhite;
    public int tongXinGreen;
    public int tongXinBlue;
    public int tongXinPuple;

    public int zhenTuWhite;
    public int zhenTuGreen;
    public int zhenTuBlue;
    public int zhenTuPuple;

    static Dictionary<string, int> materialList1;
    static Dictionary<string, int> materialList2;

    void Awake()
    {
        instance = this;
    }

    

    /// <summary>
    /// Tank fields are filled first. If that step throws, the equipment fields are left unchanged.
    /// </summary>
    public void InitData(JsonData p_jd)
    {
        InitTankJinJieMaterial(p_jd);
        InitEquipJinJieMaterial(p_jd);
    }

    public void InitTankJinJieMaterial(JsonData p_jd)
    {
        // Each row is one tier: 0 White, 1 Green, 2 Blue, 3 Puple. For example, tongXinBlue comes
        // from upStarMaterialList[2][2]. All four rows are fetched before any field is set, so a
        // short list throws with no field changed.
        JsonData one = p_jd["data"]["upStarMaterialList"][0];
        JsonData two = p_jd["data"]["upStarMaterialList"][1];
        JsonData three = p_jd["data"]["upStarMaterialList"][2];
        JsonData four = p_jd["data"]["upStarMaterialList"][3];
        
        // LitJson's int cast throws on a value that isn't an int. Fields assigned earlier in the
        // method keep their new values.
        huoKongWhite  = (int)one[0];
        fangYuWhite   = (int)one[1];
        tongXinWhite  = (int)one[2];
        zhenTuWhite   = (int)one[3];

        huoKongGreen  = (int)two[0];
        fangYuGreen   = (int)two[1];
        tongXinGreen  = (int)two[2];
        zhenTuGreen   = (int)two[3];

        huoKongBlue   = (int)three[0];
        fangYuBlue    = (int)three[1];
        tongXinBlue   = (int)three[2];
        zhenTuBlue    = (int)three[3];

        huoKongPuple  = (int)four[0];
        fangYuPuple   = (int)four[1];
        tongXinPuple  = (int)four[2];
        zhenTuPuple   = (int)four[3];
        
    }
    public void InitEquipJinJieMaterial(JsonData p_jd)
    {
        
        // Starts at row 1: rows 1, 2 and 3 become Green, Blue and Puple. Row 0 is never read, but
        // the array must still reach index 3.
        JsonData one = p_jd["data"]["upEquipMaterial"][1];
        JsonData two = p_jd["data"]["upEquipMaterial"][2];
        JsonData three = p_jd["data"]["upEquipMaterial"][3];
        
        
        
        
        // The columns are yunTie, yaoShi, JingHua, ShuiJing. For example, JingHuaBlue is
        // upEquipMaterial[2][2].
        yunTieGreen  = (int)one[0];
        yunTieBlue   = (int)two[0];
        yunTiePuple  = (int)three[0];

        yaoShiGreen  = (int)one[1];
        yaoShiBlue   = (int)two[1];
        yaoShiPuple  = (int)three[1];

        JingHuaGreen = (int)one[2];
        JingHuaBlue  = (int)two[2];
        JingHuaPuple = (int)three[2];

        ShuiJingGreen= (int)one[3];
        ShuiJingBlue = (int)two[3];
        ShuiJingPuple= (int)three[3];


    }

    /// <summary>
    /// US001 to US016 run in blocks of four per material: huoKong, fangYu, tongXin, zhenTu. Each
    /// block goes White, Green, Blue, Puple. For example, US006 returns fangYuGreen, the value from
    /// upStarMaterialList[1][1]. Any other id, null included, returns 0.
    /// </summary>
    public int GetMaterialCount(string p_id)
    {
        int count = 0;
        switch (p_id)
        {
            case "US001":
                //升阶材料
                count = huoKongWhite;
                break;
            case "US002":
                count = huoKongGreen;

                break;
            case "US003":
                count = huoKongBlue;
                break;
            case "US004":
                count = huoKongPuple;

                break;
            case "US005":
                count = fangYuWhite;

                break;
            case "US006":
                count = fangYuGreen;

                break;
            case "US007":
                count = fangYuBlue;

                break;
            case "US008":
                count = fangYuPuple;
                break;
            case "US009":
                count = tongXinWhite;

                break;
            case "US010":
                count = tongXinGreen;

                break;
            case "US011":
                count = tongXinBlue;

                break;
            case "US012":
                count = tongXinPuple;
                break;
            case "US013":
                count = zhenTuWhite;

                break;
            case "US014":
                count = zhenTuGreen;

                break;
            case "US015":
                count = zhenTuBlue;

                break;
            case "US016":
                count = zhenTuPuple;
                break;

        }
        return count;

    }
    /// <summary>
    /// Ids run in blocks of four, and the first id of each block has no case. EM002 to EM004 are
    /// yunTie, EM006 to EM008 yaoShi, EM010 to EM012 JingHua and EM014 to EM016 ShuiJing, each in
    /// Green, Blue, Puple order. EM001, EM005, EM009, EM013 and unknown ids return 0. For example,
    /// EM011 gives JingHuaBlue.
    /// </summary>
    public int GetEquipMaterialCount(string p_id)
    {
        int count = 0;
        switch (p_id)
        {
            case "EM002":
                //升阶材料
                count = yunTieGreen;
                break;
            case "EM003":
                count = yunTieBlue;

                break;
            case "EM004":
                count = yunTiePuple;
                break;
            case "EM006":
                count = yaoShiGreen;

                break;
            case "EM007":
                count = yaoShiBlue;

                break;
            case "EM008":
                count = yaoShiPuple;

                break;
            case "EM010":
                count = JingHuaGreen;
                break;
            case "EM011":
                count = JingHuaBlue;

                break;
            case "EM012":
                count = JingHuaPuple;

                break;
            case "EM014":
                count = ShuiJingGreen;
                break;
            case "EM015":
                count = ShuiJingBlue;

                break;
            case "EM016":
                count = ShuiJingPuple;
                break;

        }
        return count;

    }

}
