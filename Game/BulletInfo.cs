/*
 * Carries the settings for one bullet. Both constructors go through Init to set the kind, the
 * model, flame and bomb ids, speed, row and column counts, range and attack coefficient. The Set
 * methods then change the source, model, attack and target on the same object. Each setter returns
 * the same instance, so calls can be chained, for example new
 * BulletInfo(...).SetSource(s).SetAtk(5).
 */
using UnityEngine;
using System.Collections.Generic;


public class BulletInfo {
    public EnumData.BulletSource source;
    /// <summary>
    /// The "0" default lasts only until Init runs, because both constructors overwrite modelId.
    /// </summary>
    public string modelId = "0";
    public BulletKind kind;
    public float moveSpeed;
    public string flameId = "0";
    public string bombId = "0";
    public int row = 1;
    public int column = 1;
    public float atkRange = 0;
    public int atk = 1;
    public float atkCoefficient = 1.0f;
    public float hpTime = 0;
    public Transform atkTarget;//目标攻击对象

    public bool isSkillBullet;
    public bool isBiSha;
    /// <summary>
    /// Each instance gets its own empty dictionary, and nothing in this class fills it.
    /// </summary>
    public Dictionary<SkillType, SkillData> equipSkills = new Dictionary<SkillType, SkillData>();

    public BulletInfo(BulletKind p_kind,  string p_flameId, string p_bombId, float p_moveSpeed, int p_row, int p_colunm,float p_atkRange, float p_atkCoefficient)
    {
        // This constructor passes string.Empty as the model id, so bullets built this way have an
        // empty modelId rather than "0".
        Init(p_kind, string.Empty, p_flameId, p_bombId, p_moveSpeed, p_row, p_colunm, p_atkRange, p_atkCoefficient);
    }
    public BulletInfo(BulletKind p_kind,string p_modelId, string p_flameId, string p_bombId, float p_moveSpeed, int p_row, int p_colunm, float p_atkRange, float p_atkCoefficient)
    {
        Init(p_kind, p_modelId, p_flameId, p_bombId, p_moveSpeed, p_row, p_colunm, p_atkRange, p_atkCoefficient);
    }
    void Init(BulletKind p_kind,string p_modelId, string p_flameId, string p_bombId, float p_moveSpeed, int p_row, int p_colunm,float p_atkRange, float p_atkCoefficient)
    {
        this.kind = p_kind;
        this.modelId = p_modelId;
        this.flameId = p_flameId;
        this.bombId = p_bombId;
        this.moveSpeed = p_moveSpeed;
        this.row = p_row;
        this.column = p_colunm;
        this.atkRange = p_atkRange;
        this.atkCoefficient = p_atkCoefficient;
    }

    public BulletInfo SetSource(EnumData.BulletSource p_source)
    {
        this.source = p_source;
        return this;
    }
    /// <summary>
    /// 重新绑定设置子弹模型ID，子弹攻击来源对象。
    /// </summary>
    /// <param name="p_source"> 子弹的攻击来源对象</param>
    /// <param name="p_modelId">子弹模型ID</param>
    public BulletInfo SetSourceAndModelId(EnumData.BulletSource p_source,string p_modelId,bool p_skillBullet)
    {
        // The skill flag is written on every call, so passing false clears a flag set earlier.
        isSkillBullet = p_skillBullet;
        this.source = p_source;
        this.modelId = p_modelId;
        return this;
    }
    public BulletInfo SetAtk(int p_atk)
    {
        this.atk = p_atk;
        // Clears any target left by an earlier SetAtkAndTarget, so a reused BulletInfo no longer
        // points at that Transform.
        this.atkTarget = null;
        return this;
    }
    /// <summary>
    /// 设置子弹攻击力，和攻击的目标对象。
    /// </summary>
    /// <param name="p_atk">攻击力</param>
    /// <param name="p_target">攻击目标的对象</param>
    public BulletInfo SetAtkAndTarget(int p_atk, Transform p_target)
    {
        this.atk = p_atk;
        this.atkTarget = p_target;
        return this;
    }


}
