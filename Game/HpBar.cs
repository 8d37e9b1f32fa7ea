/*
 * Drives a health bar that turns to match the main camera's rotation every frame and fills in
 * proportion to the current hp over the value given to Init.
 */
using UnityEngine;

public class HpBar : MonoBehaviour {
	
	public UISprite hpSprite;
	
	private Transform myTransform;

	
	private float hp;
	private float maxHp;
	
	public bool hide = true;

	void Awake ()
	{
		myTransform = transform;
	}
	
	void OnEnable () {
		if(hide)
		{
			Invoke("Hide", 0.5f);
		}
	}

	public void Init (float _hp)
	{
		hp = _hp;
		maxHp = _hp;
	}
	// Update is called once per frame
	void Update () {
		
		if(myTransform.rotation != Camera.main.transform.rotation)
		{
			myTransform.rotation = Camera.main.transform.rotation;
		}
		
	}
	
	public float HpValue
	{
		get{
			return hp;
		}
		set{
			hp = value;
			// Init must run first so maxHp is set; with maxHp 200, setting 50 gives a fill of
			// 0.25.
			hpSprite.fillAmount = hp / maxHp;
		}
	}
	
	void Hide()
	{
		// Only hides the bar if hp is above half of maxHp by the time the 0.5 s delay ends.
		if(hp > maxHp / 2.0f)
		{
			this.gameObject.SetActive(false);
		}
	}
}
