/*
 * Overlay whose widget alpha swings between 0 and 1 while active. Three seconds after each enable,
 * it tries to hide itself.
 */
using UnityEngine;

public class UIHongKuang : MonoBehaviour {
	
	public UIWidget widget;
	public float speed =10;
	void OnEnable () {
		CancelInvoke ();
		Invoke ("HideSelf", 3f);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		widget.alpha -= speed * Time.deltaTime;
		if(widget.alpha <=0) {
			speed = -Mathf.Abs(speed);
		}else if(widget.alpha >=1) {
			speed = Mathf.Abs(speed);
		}
	}

	private void HideSelf() {
		// It stays shown while the main hero is under 30% of max HP; for example, 29 of 100 HP
		// keeps it visible.
		if (HeroManager.Instance.mainHero.Hp < HeroManager.Instance.mainHero.maxHp * 0.3f) {
			return;
		}
		gameObject.SetActive (false);
	}
}
