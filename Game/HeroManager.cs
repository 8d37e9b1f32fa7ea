/*
 * Singleton that spawns and replaces the player's hero and switches scene materials for a special
 * skill. InitHero reads the selected tank's stats and places a new hero at initPoint. Starting or
 * ending a transformation records the hero's position, destroys it, changes the selected tank and
 * respawns after 0.1 seconds. SetLianJISkill hides the game UI, pauses and moves all listed
 * materials to a diffuse shader; ResetLianJISkill undoes this and also runs when the manager is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; a later instance overwrites it.
	/// </summary>
	static HeroManager instance;
    public Transform initPoint;
    private GameObject heroObj;
    public Hero mainHero;
    public List<Hero> heroList;

    /// <summary>
    /// Shaders cached on the first SetLianJISkill call and used by ResetModelShader to restore the
    /// materials.
    /// </summary>
    Shader toonShader;
    Shader diffShader;
    Shader transShader;
    Shader unitShader;

    public static HeroManager Instance
    {
        get { return instance; }
    }
	
	void Awake () {
		instance = this;
	}

    /// <summary>
    /// 变身调用
    /// </summary>
    /// <param name="p_tank"></param>
    public void BianShen(TankKind p_tank)
    {
        BianShen(p_tank, false);
    }

    /// <summary>
    /// 游戏中变身调用
    /// </summary>
    /// <param name="p_tank"></param>
    /// <param name="p_maxlv">true：满级满星变身，false：玩家当前等级变身</param>
    public void BianShen(TankKind p_tank,bool p_maxlv)
    {        
        ResetInitPoint();
        Destroy(Instance.mainHero.gameObject);
        // Remembers the tank in use so BianShenEnd, called from Hero when health runs out, can
        // restore it.
        GameingDataSystem.Instance.bianShenTank = God.Instance.tankM.curSelectTank;
        God.Instance.tankM.curSelectTank = p_tank;
        NGUITools.AddChild(PublicUIManager.Instance.gameObject, Resources.Load("GUI/Panel_BianShen") as GameObject);
        if (!p_maxlv)
        {
            // The delay lets the destroyed hero finish being destroyed, so mainHero compares equal
            // to null and InitHero adopts the new one.
            Invoke("BianShenInit", 0.1f);
        }
        else
        {
            Invoke("BianShenMaxInit", 0.1f);
        }
    }

    /// <summary>
    /// 变身结束
    /// </summary>
    /// <param name="p_tank"></param>
    public void BianShenEnd(TankKind p_tank)
    {
        ResetInitPoint();
        Destroy(Instance.mainHero.gameObject);
        GameingDataSystem.Instance.bianShenTank = TankKind.Null;
        God.Instance.tankM.curSelectTank = p_tank;
        Invoke("BianShenInit", 0.1f);
    }

    void BianShenInit()
    {
        InitHero();
    }
    void BianShenMaxInit()
    {
        InitHero(true);
    }

    public void InitData()
    {
       	Instantiate(Resources.Load("Objects/TargetEnemyEffect"), new Vector3(0, 0, 0), Quaternion.identity);
	    Instantiate(Resources.Load("Objects/TargetPointEffect"), new Vector3(0, 0, 0), Quaternion.identity);
        InitHero();
    }

    public void ResetInitPoint()
    {
        // Respawns happen at the current hero's position.
        initPoint.position = Instance.mainHero.transform.position; 
    }

    /// <summary>
    /// 复活调用
    /// </summary>
    public void ReviveHero()
    {
        GameManager.Instance.SuperTank = true;
        InitHero();
    }

    public GameObject InitHero()
    {
        return InitHero(false);
    }

    /// <summary>
    /// 生成Hero
    /// </summary>
    /// <param name="p_maxLv">true:满血满级，false:玩家当前等级</param>
    public GameObject InitHero(bool p_maxLv)
    {
        Tank _tank=God.Instance.tankM.GetTankInfo(God.Instance.tankM.curSelectTank);
        int curLv = _tank.curLv;
        int curStar = _tank.curStar;

        // Normal spawns use the player's stats; max-level spawns use the tank's own stats at its
        // max level and star.
        int tempHp = God.Instance.user.hp;
        int tempAtk = God.Instance.user.atk;

        if (p_maxLv)
        {
            curLv = _tank.maxLv;
            curStar = _tank.maxStarLv;
            tempHp = _tank.GetHp(curLv, curStar);
            tempAtk = _tank.GetATK(curLv, curStar);
        }
        print("t_curLv<<" + curLv);
        heroObj = (GameObject)Instantiate(GameManager.Instance.naMiPrefab, initPoint.position, initPoint.rotation);
        heroObj.GetComponent<Biont>().Init(God.Instance.tankM.GetTankInfo(),
            tempHp,
            tempAtk,
            God.Instance.tankM.GetTankInfo().moveSpeed,
            God.Instance.tankM.GetTankInfo().fireCd,
            God.Instance.tankM.GetTankInfo().skillInfo,
            God.Instance.tankM.GetTankInfo().bishaInfo,
            God.Instance.tankM.GetTankInfo().bullet_normal.SetSourceAndModelId(EnumData.BulletSource.friendly, God.Instance.tankM.GetTankInfo().getProperty(curLv, curStar).bulletModelId, false),
            God.Instance.tankM.GetTankInfo().bullet_skill.SetSourceAndModelId(EnumData.BulletSource.friendly, God.Instance.tankM.GetTankInfo().getProperty(curLv, curStar).bulletModelId_skill, true));
        
        heroObj.layer = 11;
        // mainHero changes only once the previous hero is gone, and weather is attached only then.
        if (mainHero == null)
        {
            SetWeather(heroObj);
            mainHero = heroObj.GetComponent<Hero>();
        }

        return mainHero.gameObject;
    }

    public void SetWeather(GameObject p_obj)
    {
        GameObject _weatherEffect = null;
        // Other weather types attach nothing.
        switch (GameManager.Instance.mWeather)
        {
            case WeatherType.FallingLeaves:
                _weatherEffect = GameManager.Instance.effect_FallingLeaves;
                break;
            case WeatherType.rain:
                _weatherEffect = GameManager.Instance.effect_Rain;
                break;
            case WeatherType.snow:
                _weatherEffect = GameManager.Instance.effect_snow;
                break;
            case WeatherType.sandstorm:
                _weatherEffect = GameManager.Instance.effect_sandstorm;
                break;
        }
        if(_weatherEffect!=null)
        {
            GameObject temp =(GameObject)GameObject.Instantiate(_weatherEffect);
            temp.transform.parent = p_obj.transform;
            temp.transform.localPosition=new Vector3(0,0,0);
        }
    }

    public void SetLianJISkill()
    {
        UIGame.Instance.transform.GetComponent<UIPanel>().alpha = 0f;
        GameingDataSystem.Instance.mLianJIing = true;

        // Shaders are looked up once; diffShader being null marks the cache as empty.
        if (diffShader == null)
        {
            toonShader = Shader.Find("Toon/Basic Outline");
            diffShader = Shader.Find("Diffuse");
            transShader = Shader.Find("Unlit/Transparent Colored");
            unitShader = Shader.Find("Unlit/Texture");
        }

        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
        for (int i = 0; i < GameManager.Instance.ToonMaterials.Length; i++)
        {
            GameManager.Instance.ToonMaterials[i].shader = diffShader;
        }
        for (int i = 0; i < GameManager.Instance.TransfrMaterials.Length; i++)
        {
            GameManager.Instance.TransfrMaterials[i].shader = diffShader;
        }
        for (int i = 0; i < GameManager.Instance.UnitMaterials.Length; i++)
        {
            GameManager.Instance.UnitMaterials[i].shader = diffShader;
        }
    }

    public void ResetLianJISkill()
    {
        // Acts only after SetLianJISkill has run, so the shader cache is filled by then.
        if (GameingDataSystem.Instance.mLianJIing)
        {
            UIGame.Instance.transform.GetComponent<UIPanel>().alpha = 1f;
            UIGame.Instance.lianJIUI.SetActive(false);
            GameingDataSystem.Instance.mLianJIing = false;
            // Does not resume a game that ended in the meantime.
            if (GameingDataSystem.Instance.mGameingState != GameingDataSystem.GameingState.Overing)
            {
                GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
            }

            ResetModelShader();
        }
    }

    void ResetModelShader()
    {
        for (int i = 0; i < GameManager.Instance.ToonMaterials.Length; i++)
        {
            GameManager.Instance.ToonMaterials[i].shader = toonShader;
        }
        for (int i = 0; i < GameManager.Instance.TransfrMaterials.Length; i++)
        {
            GameManager.Instance.TransfrMaterials[i].shader = transShader;
        }
        for (int i = 0; i < GameManager.Instance.UnitMaterials.Length; i++)
        {
            GameManager.Instance.UnitMaterials[i].shader = unitShader;
        }
    }

    void OnDestroy()
    {
        // Restores materials and UI if the manager goes away while the skill is active.
        ResetLianJISkill();
    }
}
