/*
 * A breakable object listed in GameManager.Enemys while it is enabled. A straight or BaoLie bullet
 * plays its animation and pulses its scale to 1.5. The object is disabled after 0.2 s, which also
 * removes it from the list.
 */
using UnityEngine;

public class PropWeiHaoXiang : MonoBehaviour {

	public Animation mAnimation;
    void Start()
    {
        GameManager.Instance.Enemys.Add(transform);
    }
    void OnDisable()
    {
        GameManager.Instance.Enemys.Remove(transform);
    }

	void OnTriggerEnter(Collider _other)
	{
		if(_other.CompareTag("BulletStraight") || _other.CompareTag("BulletBaoLie"))
		{
			Open();
		}
	}
	
	public void Open()
	{
		mAnimation.Play();
		iTween.ScaleTo(mAnimation.gameObject, iTween.Hash("scale", new Vector3 (1.5f, 1.5f, 1.5f), "time", 0.1f, "looptype", iTween.LoopType.pingPong));
		Invoke("Hide", 0.2f);
	}
	
	void Hide()
	{
		gameObject.SetActive(false);	
	}
}
