//NPC坦克出厂信息
public class NpcInfo
{
    public NpcKind npcKind = NpcKind.None;
    public string npcName = string.Empty;
    public string npcModelId = string.Empty;
    public string tankBzEffectId = string.Empty;
    /// <summary>
    /// Base multipliers. The hpRatio and atkRatio properties scale them up when the player is
    /// weaker than the current level requires.
    /// </summary>
    public float _hpRatio = 1;//血量比例系数
    public float _atkRatio = 1;//攻击比例系数
    public float atkRange;
    public float moveSpeed;
    public float fireCd;
    public BulletInfo bulletInfo;


    /// <summary>
    /// Returns _hpRatio unchanged outside level mode, or when user.fightValue is at least the
    /// level's fighting value. Otherwise it multiplies by 1 plus the shortfall divided by 500: a
    /// shortfall of 1000 gives 1 + 1000 / 500 = 3, tripling the ratio. In level mode,
    /// GetLevelInfo() must find the current level.
    /// </summary>
    public float hpRatio
    {
        get {
            if (God.Instance.levelDataM.IsLevelMode)
            {
                LevelInfo t_levelInfo =  God.Instance.levelDataM.GetLevelInfo();
                if (God.Instance.user.fightValue < t_levelInfo.fighting)
                {
                    return _hpRatio * (1 + (t_levelInfo.fighting - (God.Instance.user.fightValue)) / 500);
                }
                else
                {
                    return _hpRatio;
                }
            }
            else
            {
                return _hpRatio;
            }
        }
    }
    /// <summary>
    /// Applies the same rule as hpRatio to _atkRatio.
    /// </summary>
    public float atkRatio
    {
        get
        {
            if (God.Instance.levelDataM.IsLevelMode)
            {
                LevelInfo t_levelInfo = God.Instance.levelDataM.GetLevelInfo();
                if (God.Instance.user.fightValue < t_levelInfo.fighting)
                {
                    return _atkRatio * (1 + (t_levelInfo.fighting - (God.Instance.user.fightValue)) / 500);
                }
                else
                {
                    return _atkRatio;
                }
            }
            else
            {
                return _atkRatio;
            }
        }
    }

    public NpcInfo(NpcKind p_kind, string p_name, string p_modelId, string p_tankBzEffectId, float p_hpRatio, float p_atkRatio, float p_moveSpeed, float p_fireCd, float p_atkRange, BulletInfo p_bulletInfo)
    {
        this.bulletInfo = p_bulletInfo;
        this.npcKind = p_kind;
        this.npcName = p_name;
        this.npcModelId = p_modelId;
        this.tankBzEffectId = p_tankBzEffectId;
        this._hpRatio = p_hpRatio;
        this._atkRatio = p_atkRatio;
        this.atkRange = p_atkRange;
        this.moveSpeed = p_moveSpeed;
        this.fireCd = p_fireCd;
    }

}
