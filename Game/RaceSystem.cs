/*
 * Resolves resource paths for each tank kind's armour model and bullet, choosing one of five
 * variants from the tank's level or star rating. Public entry points read tank data through
 * God.Instance.tankM (curSelectTank, and GetTankInfo for curLv, maxLv and maxStarLv).
 * GetIndex_ZiDan turns a level into a variant number 1–5, and GetZiDan or GetTankModelPath then
 * looks up the path for that kind. IsDoubleZiDan reuses the same bullet lookup and compares the
 * result with the kind's fifth bullet path. Every method is static and keeps no state, and a kind
 * or index with no table entry yields an empty string.
 */
using LitJson;
using UnityEngine;


/// <summary>
/// Derives from MonoBehaviour, but every member shown is a constant or a static method, so callers
/// use the class name and need no instance.
/// </summary>
public class RaceSystem : MonoBehaviour
{

    #region 护甲模型路径
    
    /// <summary>
    /// Armour paths for NaMiTK, variants 1–5. The first two use a different file-name pattern from
    /// the rest, so each path has to be kept as a literal and cannot be built from the folder name
    /// and index.
    /// </summary>
    private const string path_huJia_NaMi_01 = "Models_Hero/NaMi/nami_1";
    private const string path_huJia_NaMi_02 = "Models_Hero/NaMi/nami_2";
    private const string path_huJia_NaMi_03 = "Models_Hero/NaMi/huJia_NaMi_03";
    private const string path_huJia_NaMi_04 = "Models_Hero/NaMi/huJia_NaMi_04";
    private const string path_huJia_NaMi_05 = "Models_Hero/NaMi/huJia_NaMi_05";
    
    /// <summary>
    /// Bullet paths all follow the pattern ziDan_&lt;folder&gt;_0N. IsDoubleZiDan compares results
    /// against the _05 entries, so each kind's five bullet strings must stay distinct.
    /// </summary>
    private const string path_ziDan_NaMi_01 = "Models_Hero/NaMi/ziDan_NaMi_01";
    private const string path_ziDan_NaMi_02 = "Models_Hero/NaMi/ziDan_NaMi_02";
    private const string path_ziDan_NaMi_03 = "Models_Hero/NaMi/ziDan_NaMi_03";
    private const string path_ziDan_NaMi_04 = "Models_Hero/NaMi/ziDan_NaMi_04";
    private const string path_ziDan_NaMi_05 = "Models_Hero/NaMi/ziDan_NaMi_05";
    
    
    
    /// <summary>
    /// The ZhiZhu folder is used for TankKind.ShengHuaZZ, as the switches below map it. Variants
    /// 1–2 have their own file names.
    /// </summary>
    private const string path_huJia_ZhiZhu_01 = "Models_Hero/ZhiZhu/shenghuazhizhu_1";
    private const string path_huJia_ZhiZhu_02 = "Models_Hero/ZhiZhu/shenghuazhizhu_2";
    private const string path_huJia_ZhiZhu_03 = "Models_Hero/ZhiZhu/huJia_ZhiZhu_03";
    private const string path_huJia_ZhiZhu_04 = "Models_Hero/ZhiZhu/huJia_ZhiZhu_04";
    private const string path_huJia_ZhiZhu_05 = "Models_Hero/ZhiZhu/huJia_ZhiZhu_05";
    
    private const string path_ziDan_ZhiZhu_01 = "Models_Hero/ZhiZhu/ziDan_ZhiZhu_01";
    private const string path_ziDan_ZhiZhu_02 = "Models_Hero/ZhiZhu/ziDan_ZhiZhu_02";
    private const string path_ziDan_ZhiZhu_03 = "Models_Hero/ZhiZhu/ziDan_ZhiZhu_03";
    private const string path_ziDan_ZhiZhu_04 = "Models_Hero/ZhiZhu/ziDan_ZhiZhu_04";
    private const string path_ziDan_ZhiZhu_05 = "Models_Hero/ZhiZhu/ziDan_ZhiZhu_05";
    
    
    
    /// <summary>
    /// The HuanYing folder is used for TankKind.HuanYingJG. Variants 1–2 differ in naming from 3–5.
    /// </summary>
    private const string path_huJia_HuanYing_01 = "Models_Hero/HuanYing/huanying_1";
    private const string path_huJia_HuanYing_02 = "Models_Hero/HuanYing/huanying_2";
    private const string path_huJia_HuanYing_03 = "Models_Hero/HuanYing/huJia_HuanYing_03";
    private const string path_huJia_HuanYing_04 = "Models_Hero/HuanYing/huJia_HuanYing_04";
    private const string path_huJia_HuanYing_05 = "Models_Hero/HuanYing/huJia_HuanYing_05";
    
    private const string path_ziDan_HuanYing_01 = "Models_Hero/HuanYing/ziDan_HuanYing_01";
    private const string path_ziDan_HuanYing_02 = "Models_Hero/HuanYing/ziDan_HuanYing_02";
    private const string path_ziDan_HuanYing_03 = "Models_Hero/HuanYing/ziDan_HuanYing_03";
    private const string path_ziDan_HuanYing_04 = "Models_Hero/HuanYing/ziDan_HuanYing_04";
    private const string path_ziDan_HuanYing_05 = "Models_Hero/HuanYing/ziDan_HuanYing_05";
    
    
    
    /// <summary>
    /// The GaoDa folder is used for TankKind.JiDongZS.
    /// </summary>
    private const string path_huJia_GaoDa_01 = "Models_Hero/GaoDa/gaoda_1";
    private const string path_huJia_GaoDa_02 = "Models_Hero/GaoDa/gaoda_2";
    private const string path_huJia_GaoDa_03 = "Models_Hero/GaoDa/huJia_GaoDa_03";
    private const string path_huJia_GaoDa_04 = "Models_Hero/GaoDa/huJia_GaoDa_04";
    private const string path_huJia_GaoDa_05 = "Models_Hero/GaoDa/huJia_GaoDa_05";
    
    private const string path_ziDan_GaoDa_01 = "Models_Hero/GaoDa/ziDan_GaoDa_01";
    private const string path_ziDan_GaoDa_02 = "Models_Hero/GaoDa/ziDan_GaoDa_02";
    private const string path_ziDan_GaoDa_03 = "Models_Hero/GaoDa/ziDan_GaoDa_03";
    private const string path_ziDan_GaoDa_04 = "Models_Hero/GaoDa/ziDan_GaoDa_04";
    private const string path_ziDan_GaoDa_05 = "Models_Hero/GaoDa/ziDan_GaoDa_05";
    
    
    
    /// <summary>
    /// The FeiJi folder is used for TankKind.HunDunFY. Here variants 1–3 use the lowercase feiji_N
    /// names.
    /// </summary>
    private const string path_huJia_FeiJi_01 = "Models_Hero/FeiJi/feiji_1";
    private const string path_huJia_FeiJi_02 = "Models_Hero/FeiJi/feiji_2";
    private const string path_huJia_FeiJi_03 = "Models_Hero/FeiJi/feiji_3";
    private const string path_huJia_FeiJi_04 = "Models_Hero/FeiJi/huJia_FeiJi_04";
    private const string path_huJia_FeiJi_05 = "Models_Hero/FeiJi/huJia_FeiJi_05";
    
    private const string path_ziDan_FeiJi_01 = "Models_Hero/FeiJi/ziDan_FeiJi_01";
    private const string path_ziDan_FeiJi_02 = "Models_Hero/FeiJi/ziDan_FeiJi_02";
    private const string path_ziDan_FeiJi_03 = "Models_Hero/FeiJi/ziDan_FeiJi_03";
    private const string path_ziDan_FeiJi_04 = "Models_Hero/FeiJi/ziDan_FeiJi_04";
    private const string path_ziDan_FeiJi_05 = "Models_Hero/FeiJi/ziDan_FeiJi_05";
    
    
    
    /// <summary>
    /// The GangTieXia folder is used for TankKind.GangTieYX. Variants 1–4 use gangtiexia_N names
    /// and only variant 5 follows the huJia pattern.
    /// </summary>
    private const string path_huJia_GangTieXia_01 = "Models_Hero/GangTieXia/gangtiexia_1";
    private const string path_huJia_GangTieXia_02 = "Models_Hero/GangTieXia/gangtiexia_2";
    private const string path_huJia_GangTieXia_03 = "Models_Hero/GangTieXia/gangtiexia_3";
    private const string path_huJia_GangTieXia_04 = "Models_Hero/GangTieXia/gangtiexia_4";
    private const string path_huJia_GangTieXia_05 = "Models_Hero/GangTieXia/huJia_GangTieXia_05";
    
    private const string path_ziDan_GangTieXia_01 = "Models_Hero/GangTieXia/ziDan_GangTieXia_01";
    private const string path_ziDan_GangTieXia_02 = "Models_Hero/GangTieXia/ziDan_GangTieXia_02";
    private const string path_ziDan_GangTieXia_03 = "Models_Hero/GangTieXia/ziDan_GangTieXia_03";
    private const string path_ziDan_GangTieXia_04 = "Models_Hero/GangTieXia/ziDan_GangTieXia_04";
    private const string path_ziDan_GangTieXia_05 = "Models_Hero/GangTieXia/ziDan_GangTieXia_05";
    
    
    /// <summary>
    /// The DaZhiZhu folder is used for TankKind.HunDunZZ. Its files 1–2 are named mohuazhizhu,
    /// unlike the ZhiZhu set.
    /// </summary>
    private const string path_huJia_DaZhiZhu_01 = "Models_Hero/DaZhiZhu/mohuazhizhu_1";
    private const string path_huJia_DaZhiZhu_02 = "Models_Hero/DaZhiZhu/mohuazhizhu_2";
    private const string path_huJia_DaZhiZhu_03 = "Models_Hero/DaZhiZhu/huJia_DaZhiZhu_03";
    private const string path_huJia_DaZhiZhu_04 = "Models_Hero/DaZhiZhu/huJia_DaZhiZhu_04";
    private const string path_huJia_DaZhiZhu_05 = "Models_Hero/DaZhiZhu/huJia_DaZhiZhu_05";
    
    private const string path_ziDan_DaZhiZhu_01 = "Models_Hero/DaZhiZhu/ziDan_DaZhiZhu_01";
    private const string path_ziDan_DaZhiZhu_02 = "Models_Hero/DaZhiZhu/ziDan_DaZhiZhu_02";
    private const string path_ziDan_DaZhiZhu_03 = "Models_Hero/DaZhiZhu/ziDan_DaZhiZhu_03";
    private const string path_ziDan_DaZhiZhu_04 = "Models_Hero/DaZhiZhu/ziDan_DaZhiZhu_04";
    private const string path_ziDan_DaZhiZhu_05 = "Models_Hero/DaZhiZhu/ziDan_DaZhiZhu_05";
    
    
    
    /// <summary>
    /// The HeJin folder is used for TankKind.HeJinDT. Variants 1–3 use hejin_N names.
    /// </summary>
    private const string path_huJia_HeJin_01 = "Models_Hero/HeJin/hejin_1";
    private const string path_huJia_HeJin_02 = "Models_Hero/HeJin/hejin_2";
    private const string path_huJia_HeJin_03 = "Models_Hero/HeJin/hejin_3";
    private const string path_huJia_HeJin_04 = "Models_Hero/HeJin/huJia_HeJin_04";
    private const string path_huJia_HeJin_05 = "Models_Hero/HeJin/huJia_HeJin_05";
    
    private const string path_ziDan_HeJin_01 = "Models_Hero/HeJin/ziDan_HeJin_01";
    private const string path_ziDan_HeJin_02 = "Models_Hero/HeJin/ziDan_HeJin_02";
    private const string path_ziDan_HeJin_03 = "Models_Hero/HeJin/ziDan_HeJin_03";
    private const string path_ziDan_HeJin_04 = "Models_Hero/HeJin/ziDan_HeJin_04";
    private const string path_ziDan_HeJin_05 = "Models_Hero/HeJin/ziDan_HeJin_05";

    #endregion 护甲模型路径

    #region 静态成员方法

    /// <summary>
    /// 获取当前子弹
    /// </summary>
    /// <returns></returns>
    public static string GetCurrentPaoDan()
    {
        // Reads the kind from tankM.curSelectTank. GetPaoDan then reads that tank's stored level,
        // so the result follows whichever tank is selected at call time.
        return GetPaoDan(God.Instance.tankM.curSelectTank);
    }
    
    /// <summary>
    /// 获取这个坦克是否要巨变
    /// </summary>
    /// <returns></returns>
    public static bool GetLvDaiRely(TankKind p_tank)
    {
        bool RESULT = false;
        
        // Only HunDunZZ and JiDongZS return true; every other kind returns false.
        if (p_tank == TankKind.HunDunZZ||p_tank == TankKind.JiDongZS)
        {
            RESULT = true;
        }
        
        return RESULT;
    }
    
    /// <summary>
    /// 获取坦克路径
    /// </summary>
    /// <returns></returns>
    static string GetTankModelPath(TankKind p_tank, int p_index)
    {
        // The empty string is the fallback. A kind not listed in the switch, or an index outside
        // 1–5 (such as 0 or 6), leaves it unchanged.
        string path = string.Empty;
        // Eight kinds are handled, and this switch fixes which folder each kind reads. For
        // example, HunDunZZ uses the DaZhiZhu paths and HunDunFY uses the FeiJi paths.
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                if (p_index == 1)
                {
                    path = path_huJia_NaMi_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_NaMi_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_NaMi_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_NaMi_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_NaMi_05;
                }

                break;
            
            case TankKind.ShengHuaZZ:
                
                if (p_index == 1)
                {
                    path = path_huJia_ZhiZhu_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_ZhiZhu_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_ZhiZhu_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_ZhiZhu_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_ZhiZhu_05;
                }
                break;
            
            // HunDunZZ takes the DaZhiZhu set. ShengHuaZZ above takes the separate ZhiZhu set.
            case TankKind.HunDunZZ:
                if (p_index == 1)
                {
                    path = path_huJia_DaZhiZhu_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_DaZhiZhu_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_DaZhiZhu_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_DaZhiZhu_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_DaZhiZhu_05;
                }
                break;
            
            case TankKind.HuanYingJG:
                if (p_index == 1)
                {
                    path = path_huJia_HuanYing_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_HuanYing_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_HuanYing_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_HuanYing_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_HuanYing_05;
                }
                break;
            
            case TankKind.JiDongZS:
                if (p_index == 1)
                {
                    path = path_huJia_GaoDa_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_GaoDa_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_GaoDa_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_GaoDa_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_GaoDa_05;
                }
                break;
            
            case TankKind.HeJinDT:
                if (p_index == 1)
                {
                    path = path_huJia_HeJin_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_HeJin_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_HeJin_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_HeJin_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_HeJin_05;
                }
                break;
            
            case TankKind.HunDunFY:
                if (p_index == 1)
                {
                    path = path_huJia_FeiJi_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_FeiJi_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_FeiJi_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_FeiJi_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_FeiJi_05;
                }
                break;
            
            case TankKind.GangTieYX:
                if (p_index == 1)
                {
                    path = path_huJia_GangTieXia_01;
                }
                else if (p_index == 2)
                {
                    path = path_huJia_GangTieXia_02;
                }
                else if (p_index == 3)
                {
                    path = path_huJia_GangTieXia_03;
                }
                else if (p_index == 4)
                {
                    path = path_huJia_GangTieXia_04;
                }
                else if (p_index == 5)
                {
                    path = path_huJia_GangTieXia_05;
                }
                break;

            
        }
        
        return path;
    }
    
    /// <summary>
    /// Same kind-to-folder mapping and 1–5 index scheme as GetTankModelPath, applied to the bullet
    /// constants. In this class the index always comes from GetIndex_ZiDan, which yields only 1–5,
    /// so the empty result appears only for kinds missing from the switch.
    /// </summary>
    static string GetZiDan(TankKind p_tank, int p_index)
    {
        
        string path = string.Empty;
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                if (p_index == 1)
                {
                    path = path_ziDan_NaMi_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_NaMi_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_NaMi_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_NaMi_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_NaMi_05;
                }

                break;
            
            case TankKind.ShengHuaZZ:
                
                if (p_index == 1)
                {
                    path = path_ziDan_ZhiZhu_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_ZhiZhu_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_ZhiZhu_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_ZhiZhu_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_ZhiZhu_05;
                }
                break;
            
            case TankKind.HunDunZZ:
                if (p_index == 1)
                {
                    path = path_ziDan_DaZhiZhu_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_DaZhiZhu_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_DaZhiZhu_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_DaZhiZhu_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_DaZhiZhu_05;
                }
                break;
            
            case TankKind.HuanYingJG:
                if (p_index == 1)
                {
                    path = path_ziDan_HuanYing_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_HuanYing_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_HuanYing_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_HuanYing_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_HuanYing_05;
                }
                break;
            
            case TankKind.JiDongZS:
                if (p_index == 1)
                {
                    path = path_ziDan_GaoDa_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_GaoDa_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_GaoDa_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_GaoDa_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_GaoDa_05;
                }
                break;
            
            case TankKind.HeJinDT:
                if (p_index == 1)
                {
                    path = path_ziDan_HeJin_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_HeJin_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_HeJin_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_HeJin_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_HeJin_05;
                }
                break;
            
            case TankKind.HunDunFY:
                if (p_index == 1)
                {
                    path = path_ziDan_FeiJi_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_FeiJi_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_FeiJi_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_FeiJi_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_FeiJi_05;
                }
                break;
            
            case TankKind.GangTieYX:
                if (p_index == 1)
                {
                    path = path_ziDan_GangTieXia_01;
                }
                else if (p_index == 2)
                {
                    path = path_ziDan_GangTieXia_02;
                }
                else if (p_index == 3)
                {
                    path = path_ziDan_GangTieXia_03;
                }
                else if (p_index == 4)
                {
                    path = path_ziDan_GangTieXia_04;
                }
                else if (p_index == 5)
                {
                    path = path_ziDan_GangTieXia_05;
                }
                break;

            
        }
        
        return path;
    }

    /// <summary>
    /// 根据坦克等级获取坦克模型
    /// </summary>
    /// <returns>坦克的模型ID</returns>
    static int GetIndex_Tank(int p_maxLv, int p_curLv)
    {
		
        // The default of 1 is returned whenever p_maxLv is not 30, 40, 50 or 60, because then no
        // case matches.
        int result = 1;
        
        // Every cap uses model 1 below level 6 and model 2 below 14. The upper bounds for models 3
        // and 4 widen with the cap: 22/30 for 30, 25/37 for 40, 28/44 for 50 and 31/51 for 60.
        // Example: maxLv 50 and curLv 30 fails <28 and passes <44, so the result is 4.
        switch (p_maxLv)
        {
            case 30:
                // Level 0 maps to the top variant 5, the same as a tank at or past the last
                // threshold. A negative level passes the next test and gives 1.
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 6)
                {
                    result = 1;
                }
                else if (p_curLv < 14)
                {
                    result = 2;
                }
                else if (p_curLv < 22)
                {
                    result = 3;
                }
                else if (p_curLv < 30)
                {
                    result = 4;
                }
                else
                {
                    // Reached only when curLv is at least 30, the cap for this table.
                    result = 5;
                }                
                break;
            case 40:
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 6)
                {
                    result = 1;
                }
                else if (p_curLv < 14)
                {
                    result = 2;
                }
                else if (p_curLv < 25)
                {
                    result = 3;
                }
                else if (p_curLv < 37)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                }
                break;
            case 50:
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 6)
                {
                    result = 1;
                }
                else if (p_curLv < 14)
                {
                    result = 2;
                }
                else if (p_curLv < 28)
                {
                    result = 3;
                }
                else if (p_curLv < 44)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                }
                break;
            case 60:
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 6)
                {
                    result = 1;
                }
                else if (p_curLv < 14)
                {
                    result = 2;
                }
                else if (p_curLv < 31)
                {
                    result = 3;
                }
                else if (p_curLv < 51)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                } 
                break;
        }
        return result;
        
    }
    
    
    /// <summary>
    /// 根据坦克等级获取子弹,1-5
    /// </summary>
    /// <returns>坦克的模型ID</returns>
    static int GetIndex_ZiDan(int p_maxLv, int p_curLv)
    {
        // Also defaults to 1 for any cap other than 30, 40, 50 or 60.
        int result = 1;
        
        // Bullet thresholds sit below the model ones. Variant 1 is below level 4 and variant 2
        // below 12; variants 3 and 4 end at 20/28 for cap 30, 22/34 for 40, 24/40 for 50 and 26/46
        // for 60. Example: maxLv 40 at curLv 20 passes <22 and gives bullet 3, while curLv 34
        // falls through to 5.
        switch (p_maxLv)
        {
            case 30:
                // Level 0 yields bullet 5, which also makes IsDoubleZiDan true for a level-0 tank.
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 4)
                {
                    result = 1;
                }
                else if (p_curLv < 12)
                {
                    result = 2;
                }
                else if (p_curLv < 20)
                {
                    result = 3;
                }
                else if (p_curLv < 28)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                }                
                break;
            case 40:
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 4)
                {
                    result = 1;
                }
                else if (p_curLv < 12)
                {
                    result = 2;
                }
                else if (p_curLv < 22)
                {
                    result = 3;
                }
                else if (p_curLv < 34)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                }
                break;
            case 50:
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 4)
                {
                    result = 1;
                }
                else if (p_curLv < 12)
                {
                    result = 2;
                }
                else if (p_curLv < 24)
                {
                    result = 3;
                }
                else if (p_curLv < 40)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                }
                break;
            case 60:
                if (p_curLv == 0)
                {
                    result = 5;
                }
                else if (p_curLv < 4)
                {
                    result = 1;
                }
                else if (p_curLv < 12)
                {
                    result = 2;
                }
                else if (p_curLv < 26)
                {
                    result = 3;
                }
                else if (p_curLv < 46)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                } 
                break;
        }
        return result;
    }

    /// <summary>
    /// 获取一星级或者六星级的坦克
    /// </summary>
    public static string GetTankModel(TankKind p_tank, int p_starLv)
    {
        string modelName = string.Empty;
        // maxStarLv is needed in both branches below. It caps p_starLv, and it is the only index
        // used when the tank's level is 0.
        Tank _tankInfo = God.Instance.tankM.GetTankInfo(p_tank);
        // A requested star is used only when the tank has a positive curLv and p_starLv is below
        // maxStarLv; otherwise maxStarLv decides. Example: with maxStarLv 5, star 3 on a levelled
        // tank gives variant 3, while star 7 or a level-0 tank gives variant 5. GetTankModelPath
        // covers indices 1–5 only, so p_starLv 0 or a maxStarLv above 5 returns an empty path.
        if (God.Instance.tankM.GetTankInfo(p_tank).curLv > 0 && p_starLv < _tankInfo.maxStarLv)
        {
            //1. 已经解锁，并且调用成6星的
            modelName = RaceSystem.GetTankModelPath(p_tank, p_starLv);
        }
        else
        {
            //2. 未解锁
            modelName = RaceSystem.GetTankModelPath(p_tank, _tankInfo.maxStarLv);
        }
        return modelName;
    }
    
    /// <summary>
    /// 获取子弹
    /// </summary>
    /// <returns></returns>
    public static string GetPaoDan(TankKind p_tank)
    {
        string result = string.Empty;
        // Passes the tank's stored curLv, so the bullet matches its current progress.
        result = GetPaoDan(p_tank, God.Instance.tankM.GetTankInfo(p_tank).curLv);
        return result;
    }

    /// <summary>
    /// 获取子弹
    /// </summary>
    /// <returns></returns>
    public static string GetPaoDan(TankKind p_tank, int p_lv)
    {
        string result = string.Empty;
        // maxLv selects which threshold table GetIndex_ZiDan uses, and p_lv supplies the level. A
        // caller can therefore ask about a level other than the stored curLv.
        Tank _tankInfo = God.Instance.tankM.GetTankInfo(p_tank);
        // Example: HeJinDT with maxLv 60 at p_lv 30 fails <26 and passes <46, so index 4 gives
        // ziDan_HeJin_04.
        result = GetZiDan(p_tank, GetIndex_ZiDan(_tankInfo.maxLv, p_lv));
        return result;
    }
 	
    /// <summary>
    /// 是否双炮弹
    /// </summary>
    /// <returns></returns>
    public static bool IsDoubleZiDan()
    {
        // Equivalent to the two-argument overload for the selected tank at its stored curLv.
        return IsDoubleZiDan(God.Instance.tankM.curSelectTank, God.Instance.tankM.GetTankInfo(God.Instance.tankM.curSelectTank).curLv);
    }
    
    /// <summary>
    /// 是否双炮弹
    /// </summary>
    /// <returns></returns>
    public static bool IsDoubleZiDan(TankKind p_tank, int p_lv)
    {
        // false is kept for any kind the switch does not list.
        bool result = false;
        
        // Each case compares the resolved bullet path with that kind's fifth bullet constant. The
        // result is true exactly when GetIndex_ZiDan yields 5: at level 0, or at or above the last
        // threshold (28 for cap 30, 46 for cap 60). A cap other than 30–60 in steps of 10 always
        // gives variant 1, so the result is false.
        switch (p_tank)
        {
            case TankKind.NaMiTK:
                // C# == on strings compares contents, so the match holds however GetZiDan's
                // returned string instance was obtained.
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_NaMi_05)
                {
                    result = true;
                }
                
                break;
            
            case TankKind.ShengHuaZZ:
                
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_ZhiZhu_05)
                {
                    result = true;
                }
                break;
            
            case TankKind.HunDunZZ:
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_DaZhiZhu_05)
                {
                    result = true;
                }
                break;
            
            case TankKind.HuanYingJG:
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_HuanYing_05)
                {
                    result = true;
                }
                break;
            
            case TankKind.JiDongZS:
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_GaoDa_05)
                {
                    result = true;
                }
                break;
            
            case TankKind.HeJinDT:
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_HeJin_05)
                {
                    result = true;
                }
                break;
            
            case TankKind.HunDunFY:
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_FeiJi_05)
                {
                    result = true;
                }
                break;
            
            case TankKind.GangTieYX:
                if (GetPaoDan(p_tank, p_lv) == path_ziDan_GangTieXia_05)
                {
                    result = true;
                }
                break;

            
        }
 	    
        return result;
    }
    #endregion 静态成员方法
}
