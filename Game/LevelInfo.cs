/*
 * Holds one level's configured numbers and names. The full constructor also collects the non-"0"
 * drop ids into dropList, while the short constructor sets only id, fighting, golds, scores, atk
 * and hp and leaves everything else at its default. atk and hp are private and exposed read-only
 * through ATK and HP.
 */
using System.Collections.Generic;

//关卡信息
public class LevelInfo
{
    public int levelId;
    public int fighting;
    public int golds;
    public int scores;
    public int prefectTime;
    public int prefectHp;
    public string drop01;
    public string drop02;
    public string drop03;
    public string drop04;
    public string drop05;

    /// <summary>
    /// Neither constructor sets this field; LevelDataM.GetTotalStarCount sums it.
    /// </summary>
    public int passStarLv;
    public int resetMissionTimes;

    public string name = "..";
    public string mapIndex = string.Empty;
    public int expendLight = 1;
    public string drop_first = string.Empty;
    public List<string> dropList = new List<string>();

    private int atk = 10;
    private int hp = 10;

    public LevelInfo(int p_id, int p_fight, int p_golds, int p_scores, int p_atk, int p_hp, string p_levelName, string p_mapIndex, int p_expendLight, int p_prefectTime, int p_prefectHp, string p_drop_first, string p_drop01, string p_drop02, string p_drop03, string p_drop04, string p_drop05)
    {
        this.levelId = p_id;
        this.fighting = p_fight;
        this.golds = p_golds;
        this.scores = p_scores;
        this.atk = p_atk;
        this.hp = p_hp;

        this.name = p_levelName;
        this.mapIndex = p_mapIndex;
        this.expendLight = p_expendLight;
        this.prefectTime = p_prefectTime;
        this.prefectHp = p_prefectHp;
        this.drop_first = p_drop_first;

        this.drop01 = p_drop01;
        this.drop02 = p_drop02;
        this.drop03 = p_drop03;
        this.drop04 = p_drop04;
        this.drop05 = p_drop05;


        // The literal "0" marks an empty drop slot. Example: drops "A", "0", "B", "0", "0" give a
        // dropList of A then B, keeping slot order.
        if (this.drop01 != "0") this.dropList.Add(this.drop01);
        if (this.drop02 != "0") this.dropList.Add(this.drop02);
        if (this.drop03 != "0") this.dropList.Add(this.drop03);
        if (this.drop04 != "0") this.dropList.Add(this.drop04);
        if (this.drop05 != "0") this.dropList.Add(this.drop05);



    }

 



    /// <summary>
    /// With this constructor, dropList stays empty, name stays "..", mapIndex stays empty and
    /// expendLight stays 1.
    /// </summary>
    public LevelInfo(int p_id, int p_fight, int p_golds, int p_scores, int p_atk, int p_hp)
    {
        this.levelId = p_id;
        this.fighting = p_fight;
        this.golds = p_golds;
        this.scores = p_scores;
        this.atk = p_atk;
        this.hp = p_hp;
       

    }



    public int HP//下一波的NPC的HP。
    {
        get {

            return hp;
        }
    }

    public int ATK
    {
        get {

            return atk;
        }
    }
}
