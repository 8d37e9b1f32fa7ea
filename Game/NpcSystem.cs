/*
 * Keeps a single NpcSystem component; a duplicate destroys only itself in Awake.
 */
using UnityEngine;

public class NpcSystem :MonoBehaviour
{
    private static NpcSystem instance;
	public static NpcSystem Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
        if (instance != null && instance != this)
		{
			Destroy(this);
		}
		else
		{
			instance = this;
		}
    }
}
