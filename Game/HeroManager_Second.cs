/*
 * Singleton for secondary heroes; it builds a cannon display id from the tank number and the
 * current cannon's color.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroManager_Second : MonoBehaviour
{
	static HeroManager_Second instance;
    private GameObject heroObj;
    public GameObject Hero_Second_Skill;
    public List<Hero_Second> Hero_Seconds = new List<Hero_Second>();

    public static HeroManager_Second Instance
    {
        get { return instance; }
    }
	void Awake () {
		instance = this;
	}

    public string GetCannonsDisplayId(TankKind _tank)
    {
        // Appends the color value capped at 2, or 0, to the tank number: tank 3 with color 5 gives
        // "32".
        if (ModelEquip.Instance.CurrentCannon().colorValue != 0)
            return (int)_tank + Mathf.Min((int)ModelEquip.Instance.CurrentCannon().colorValue, 2).ToString();
        else
            return (int)_tank + "0";
    }

    public void InitHero_Second(Vector3 initPoint,bool p_isHelp)
    {
    }
    public void InitHero_Second(Vector3 initPoint, TankKind p_tank)
    {
    }
    /// <summary>
    /// 玩家与好友pvp使用
    /// </summary>
    public void InitPVPNpc_Second()
    {
    }
}
