/*
 * Loads SysTable at startup, then logs the result of a() twice, once by a direct call and once
 * through reflection by method name.
 */
using UnityEngine;

public class InitGameData : MonoBehaviour
{
	
	public int a()
	{
		return 2;
	}
	
	void Start ()
	{
		tools.GameLog (this, "================InitGameData===================");
		SysTable.Load ();

		tools.GameLog (this, "================Init END===================");
		tools.GameLog (this, "  a1 : " + a ());

		var m = this.GetType ().GetMethod ("a");
		if (m != null) {
			int i2 = (int)m.Invoke (this, null);
			tools.GameLog (this, "  a2 : " + i2);
			
		}
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
