using UnityEngine;
using System.Timers;
/// <summary>
/// Plain data with no checks; a new instance starts with every field zero.
/// </summary>
public class SkillData
{
    public int suit;                           // 套装技能塔（6级 12级 18级）三套
    public  SkillType type;                      // 技能类型
    public  float pr;                          // 法术触发概率
    public float time;						   // 法术持续时间(绝对数值)
    public  float addval;                  	   // 法术加成效果数值(绝对数值)
};
