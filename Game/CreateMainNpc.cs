/*
 * On start, spawns the PVP rival's main NPC at this object's position and adds a PVP_MainNpc
 * component to it.
 */
using UnityEngine;

public class CreateMainNpc : MonoBehaviour {
	// Use this for initialization
	void Start () {
		CreatePVP_MainNpc(transform.position);
	}	
	
	
	
	public void CreatePVP_MainNpc(Vector3 initPoint){
		TankKind tank = God.Instance.pvpInfo.pvpRival.tank.kind;
		Tank rivalTankInfo = God.Instance.tankM.GetTankInfo(tank);
		GameObject obj = Instantiate(GameManager.Instance.mainNpc,initPoint,Quaternion.identity) as GameObject;
		obj.AddComponent<PVP_MainNpc>();
	}
	
		//正式用
	public string GetCannonsDisplayId(TankKind _tank)
	{
		// Builds a display id by appending the current cannon's color value, capped at 2, to the
		// tank kind number; a Null color gives suffix 0. Example: kind 3 with color value 5 gives
		// "32".
		if(ModelEquip.Instance.CurrentCannon().colorValue!=EnumData.ColorValue.Null)
			return ((int)_tank)+""+Mathf.Min(((int)ModelEquip.Instance.CurrentCannon().colorValue),2).ToString();
		else return  ((int)_tank)+"0";
	}
}
