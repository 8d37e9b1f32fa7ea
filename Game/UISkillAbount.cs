/*
 * Singleton info popup that hides the shop's tanks object while enabled; a click restores it and
 * destroys the popup, and mSet fills the label and icon.
 */
using UnityEngine;

public class UISkillAbount : MonoBehaviour {
	
	private static UISkillAbount instance;
	public static UISkillAbount Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void OnEnable()
	{
		UIShop.Instance.tanks.SetActive(false);
	}
	
	void OnClick()
	{
		UIShop.Instance.tanks.SetActive(true);
		Destroy(gameObject);
	}
	
	public UILabel tankAbout;
	public UISprite skillIco;
	
	public void mSet(string p_ico,string p_abount)
	{
		tankAbout.text = p_abount;
		skillIco.spriteName = p_ico;
	}
}
