/*
 * Looks up NPC configuration by kind and builds the hp and attack values that enemy NPCs get in
 * the current mode. It reads the level data, wave count and challenge data through the God
 * singleton. GetInfo returns the first NpcInfo with a matching kind, or null after logging.
 */
using System.Collections.Generic;
using UnityEngine;

//伟大的属性。。他就是指血量和攻击力。
public class Property
{
    public int hp = 0;
    public int atk = 0;
}


public class NpcM
{
    public List<NpcInfo> npcM = new List<NpcInfo>();

    public NpcInfo GetInfo(NpcKind p_kind)
    {
        NpcInfo t_info = null;
        for (int i = 0; i < npcM.Count; i++)
        {
            if (npcM[i].npcKind == p_kind)
            {
                t_info = npcM[i];
                break;
            }
        }
        if (t_info == null)
        {
            Debug.Log("不存在NPC（" + p_kind + ")的信息。");
        }
        return t_info;

    }

   /// <summary>
   /// The checks are independent ifs, so when more than one applies, the last one wins. If none
   /// applies, hp and atk stay 0.
   /// </summary>
   public Property GetProperty()
    {
        Property t_npcPro = new Property();

        //如果是关卡模式，那么根据配置表的数据填充
        if (God.Instance.levelDataM.IsLevelMode)
        {
            LevelInfo t_levelInfo = God.Instance.levelDataM.GetLevelInfo();
            t_npcPro.hp = t_levelInfo.HP;
            t_npcPro.atk = t_levelInfo.ATK;
        }
        if (God.Instance.levelDataM.IsMaterialLevel)
        { 
          // Example: materialLevelIndex 2 and mWaveCount 3 give level id (2 - 1) * 5 + 1 + 3 = 9,
          // so each wave reads the next level id in order.
          LevelInfo t_levelInfo = God.Instance.levelDataM.GetLevelInfo(God.Instance.levelDataM.curKind, (LevelData.materialLevelIndex - 1) * 5 + 1 + GameingDataSystem.Instance.mWaveCount);
           t_npcPro.hp = t_levelInfo.HP;
           t_npcPro.atk = t_levelInfo.ATK;
        }
        if (God.Instance.levelDataM.curKind == LevelKind.goldLevel)
        {
            LevelInfo t_levelInfo = God.Instance.levelDataM.GetLevelInfo(God.Instance.levelDataM.curKind, LevelData.goldLevelIndex);
            t_npcPro.hp = t_levelInfo.HP;
            t_npcPro.atk = t_levelInfo.ATK;
        }
        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            ChallengeLevelProperty t_challengeLevelProperty = God.Instance.challengeLevelM.GetProperty();
            t_npcPro.hp = t_challengeLevelProperty.HP;
            t_npcPro.atk = t_challengeLevelProperty.ATK;
        }

        return t_npcPro;
    }
}
