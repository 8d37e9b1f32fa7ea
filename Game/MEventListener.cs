using UnityEngine;

/// <summary>
/// Passes an object's trigger and disable messages to the delegates set on it; Get adds the
/// listener on first use, like UIEventListener.
/// </summary>
public class MEventListener : MonoBehaviour
{
	public delegate void ColliderDelegate(Collider other);
	public delegate void VoidDelegate();

	public ColliderDelegate mTriggerEnter;
	public ColliderDelegate mTriggerExit;
	public VoidDelegate mDisable;

	public static MEventListener Get(GameObject go)
	{
		MEventListener listener = go.GetComponent<MEventListener>();
		if (listener == null) listener = go.AddComponent<MEventListener>();
		return listener;
	}

	void OnTriggerEnter(Collider other)
	{
		if (mTriggerEnter != null) mTriggerEnter(other);
	}

	void OnTriggerExit(Collider other)
	{
		if (mTriggerExit != null) mTriggerExit(other);
	}

	void OnDisable()
	{
		if (mDisable != null) mDisable();
	}
}
