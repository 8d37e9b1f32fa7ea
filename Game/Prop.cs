/*
 * A pickup that, when touched by any collider with a Hero component, applies its kind through
 * PropsManager and then disables itself.
 */
using UnityEngine;


public class Prop : MonoBehaviour {

	public PropKind kind;

	void OnTriggerEnter(Collider _other)
    {
        if (_other.GetComponent<Hero>())
        {
            PropsManager.Instance.PropOpen(kind, _other.GetComponent<Hero>());
            gameObject.SetActive(false);
        }
	}

}
