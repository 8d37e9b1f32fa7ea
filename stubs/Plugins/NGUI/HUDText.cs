// Stand-in for NGUI's HUD Text add-on (Tasharen Entertainment): HUDRoot (the UI object the floating texts are
// added under), HUDText (floating damage numbers; here it keeps what it is given and draws nothing) and
// UIFollowTarget (keeps a UI object over a target in the world).
using System.Collections.Generic;
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake() { go = gameObject; }
}

public class HUDText : MonoBehaviour
{
	struct Entry { public object obj; public Color color; public float stayDuration; }

	public int fontSize = 20;
	public Color gradientTop = Color.white;
	List<Entry> mList = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		mList.Add(new Entry { obj = obj, color = c, stayDuration = stayDuration });
	}
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera; // kept; no screen projection is made here

	// Each frame the object is put at its target's position.
	void Update()
	{
		if (target != null) transform.position = target.position;
	}
}
