using UnityEngine;

public class UIGuide : MonoBehaviour {

	/// <summary>
	/// Set in Start, so Instance is null before this object's first Start has run.
	/// </summary>
	static UIGuide instance;

	public static UIGuide Instance{ get { return instance; } }
	public GameObject jiantouForSelectStart;
	public GameObject jiantouForSelectUp;
	public GameObject jiantouForTankUp;
	public GameObject jiantouForRevive;
	public GameObject jiantouForCiBaoTa;	//磁爆塔升级
	public GameObject jiantouForCiBaoTaBuy;	//购买磁爆塔


	// Use this for initialization
	void Start(){
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
