// Stand-in for NGUI (Tasharen Entertainment): UICamera, which turns touches into messages to the touched
// object. Here nothing is touched by a device: the host delivers a tap with UICamera.Tap.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The object under the touch, null when none.
	public static GameObject hoveredObject;

	// Host call: taps go as a finger would. OnPress(true), OnPress(false) and OnClick are sent by SendMessage
	// to the object's components (its UIEventListener and the scripts' own OnPress/OnClick), with
	// hoveredObject set to go meanwhile. An object that is not active in the hierarchy, or whose collider is
	// switched off, cannot be touched.
	public static void Tap(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled) return;
		UIEventListener.Get(go); // a receiver for every message, as NGUI does not require one
		GameObject previous = hoveredObject;
		hoveredObject = go;
		try
		{
			go.SendMessage("OnPress", true);
			go.SendMessage("OnPress", false);
			go.SendMessage("OnClick", null);
		}
		finally { hoveredObject = previous; }
	}
}
