//AI在程序中对应的类型
public enum AIAKind         //AI的种类A类
{
    aia001,                 //追击玩家AI
    aia002,                 //飞跃后退AI 
    aia003,                 //追击最近玩家AI 

    followHome,             //寻路回家
}

public enum AIBKind {       //AI的种类B类
    aib001, 
    aib002, 
    aib003,
    aib004,
    aib005,
    aib006,

    aib_boss001,            //BOSS1的AI(以枪炮塔为主的AI)
    aib_boss002,            //BOSS2的AI

    aib_boss003,
    aib_boss004,
    /// <summary>
    /// Null takes underlying value 10 here, not 0, so aib007 to aib0010 become 11 to 14.
    /// </summary>
    Null,
    aib007,
    aib008,
    aib009,
    aib0010
}

public enum AIBossKind      //BOSS AI的种类
{
    Null = 0,
    BossAI001 = 1,          //BossAI1
    BossAI002,              //BossAI2
    BossAI003,
    BossAI004,
    BossAI005,
    BossAI006,
    /// <summary>
    /// Explicitly 7, following BossAI006 at 6, so BossAI012 to BossAI014 take 8 to 10.
    /// </summary>
    BossAI011=7,
    BossAI012,
    BossAI013,
    BossAI014
}

public enum AICKind {       //AI的种类C类
    aic001  ,
    aic002
}

public enum AIDKind         //AI的类型D类
{
    /// <summary>
    /// Null is 0, so an unassigned AIDKind field defaults to it.
    /// </summary>
    Null = 0,
    aid001,                 //飞机禁止移动不再看点
}
