/*
 * Shows one tank model as a child of this object. SetTank resolves a model id from the tank's
 * properties for a star and level, destroys the previous model, instantiates the new one from
 * Models_Tank with a shadow, and starts its "await" clip. _tank holds the current instance and is
 * shared by OnEnable, SetTank and ClearTank.
 */
using UnityEngine;

public class RaceTank : MonoBehaviour {
    /// <summary>
    /// 让坦克闪亮
    /// </summary>
    [HideInInspector]
    public MeshRenderer[] MeshHong;
	
	public GameObject _tank = null;
	public TankKind tankKind;
	
	public Animation _animation = null;
	private Animation t_ani = null;

    void OnEnable()
    {
        // Replays the "await" clip when the object is re-enabled with a model loaded. The model
        // needs an Animation component, otherwise GetComponent returns null and Play throws.
        if (_tank)
        {
            _tank.GetComponent<Animation>().Play("await");
        }
    }

	
	/// <summary>
	/// 根据坦克等级加载坦克
	/// </summary>
	public void SetTank(TankKind p_tank)
	{
		SetTank(p_tank, God.Instance.tankM.GetTankInfo(p_tank).curStar, God.Instance.tankM.GetTankInfo(p_tank).curLv);
	}
	
	/// <summary>
	/// 根据星级加载坦克
	/// </summary>
	public void SetTank(TankKind p_tank, int p_star, int p_lv)
	{
		tankKind = p_tank;

        // Activating first means OnEnable, if the object was inactive, runs on the previous model
        // before ClearTank destroys it.
        gameObject.SetActive(true);
		ClearTank();
		TankProperty _tankProperty = God.Instance.tankM.GetTankInfo(p_tank).getProperty(p_lv, p_star);
		// The model name comes from the TankProperty for this level and star, not from
		// RaceSystem's paths.
		_tank = GameObject.Instantiate(Resources.Load("Models_Tank/" + _tankProperty.tankModelId), transform.position, Quaternion.identity) as GameObject;
		_animation = _tank.GetComponent<Animation>();
		_animation.Play("await");
		_tank.transform.parent = transform;
		_tank.transform.localPosition = new Vector3(0, 0.1f, 0);
		_tank.transform.localRotation = Quaternion.identity;
		
		//加载阴影
		GameObject _shadow = GameObject.Instantiate(Resources.Load("Models_Tank/shadow"), transform.position, Quaternion.identity) as GameObject;
		// Parented to the tank, so destroying _tank in ClearTank removes the shadow too.
		_shadow.transform.parent = _tank.transform;
		_shadow.transform.localPosition = Vector3.zero;
		_shadow.transform.localRotation = Quaternion.identity;
	}
    public void MoveAnimation()
    {
    }
	
	public void OpenFire()
	{
	}
	
	/// <summary>
	/// 根据坦克等级加载坦克和子弹
	/// </summary>
	public void SetTankAndZiDan(TankKind p_tank)
	{
		SetTankAndZiDan(p_tank, God.Instance.tankM.GetTankInfo(p_tank).curStar, God.Instance.tankM.GetTankInfo(p_tank).curLv);
	}
		
	/// <summary>
	/// 根据星级加载坦克和子弹
	/// </summary>
    public void SetTankAndZiDan(TankKind p_tank, int p_star, int p_lv)
	{
		// SetTank runs first, then SetZiDan receives the same star and level.
		SetTank(p_tank, p_star, p_lv);
		SetZiDan(p_tank, p_star, p_lv);
	}
	
	/// <summary>
	/// 根据星级加载坦克子弹
	/// </summary>
    void SetZiDan(TankKind p_tank, int p_star, int p_lv)
	{
    }

	public void ClearTank()
	{
        if (_tank)
        {
            Object.Destroy(_tank);
        }
	}
}
