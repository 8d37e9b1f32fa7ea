/*
 * Drives the in-match PVP HUD. Awake caches the two HP bars and the parts of the skill button from
 * named child objects, and wires the button's click handler. It also places the PVP panel under
 * PublicUIManager. The HP methods turn hit points into bar fill and remove this HUD once either
 * side's bar is empty. The skill button opens the skill panel only while the cooldown mask is
 * empty. CDEndCallback plays a sound, shows an effect on the button and adds a flare to the icon.
 */
using UnityEngine;

public class PVPGameing : MonoBehaviour
{
	private Transform mTransform;
	private UISprite hpLeft;
	private UISprite hpRight;
	public TweenScale scaleAnimation;
	
	private GameObject btSkill;
	private UISprite skillIco;
	private UISprite skillMask;
	private UILabel skillTime;
	private bool skilling;
	private float skillTimer;
	
	// Use this for initialization
	void Awake()
	{
		// Each named child must exist. Otherwise FindChild returns null and the GetComponent call
		// that follows throws.
		mTransform = transform;
		
		hpLeft = mTransform.FindChild("HpBarLeft").GetComponent<UISprite>();
		hpRight = mTransform.FindChild("HpBarRight").GetComponent<UISprite>();
		
		btSkill = mTransform.FindChild("btSkill").gameObject;
		skillIco = btSkill.transform.FindChild("Sprite_ico").GetComponent<UISprite>();
		skillMask = btSkill.transform.FindChild("Sprite_mask").GetComponent<UISprite>();
		skillTime = btSkill.transform.FindChild("time").GetComponent<UILabel>();
		
		UIEventListener.Get(btSkill).onClick = BT_SkillCallback;
		
		// The panel is parented to PublicUIManager's object, not this one, so destroying this HUD
		// does not take the panel with it.
		NGUITools.AddChild(PublicUIManager.Instance.gameObject, (GameObject)Resources.Load("GUI/Panel_PVP"));
		
		SetSkillCD();
	}
	
	void OnDestory()
	{
		if(PVP_MainNpc.Instance)
		{
		}
	}
	
	public void EndSkillTime()
	{
		
	}
	
	public void Over()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	private void HeroHP(int p_hp, int p_maxHp)
	{
		// The casts keep the division from truncating. For example, 30 of 120 gives a fill of
		// 0.25, where integer division would give 0.
		hpLeft.fillAmount = (float)p_hp / (float)p_maxHp;
		// The `this` test is false once this Unity object has been destroyed, so a later zero-HP
		// update does not destroy it again.
		if(hpLeft.fillAmount <= 0 && this)
		{
			Destroy(gameObject);
		}
	}
	
	private void EnemyHP(int p_hp, int p_maxHp)
	{
		hpRight.fillAmount = (float)p_hp / (float)p_maxHp;
		if(hpRight.fillAmount <= 0 && this)
		{
			Destroy(gameObject);
		}
	}
	
	void BT_SkillCallback(GameObject p_bt)
	{
		// An empty mask (fill exactly 0) marks the skill as ready. Any leftover fill blocks the
		// click.
		if(skillMask.fillAmount == 0f)
		{
			NGUITools.AddChild(PublicUIManager.Instance.gameObject, (GameObject)Resources.Load("GUI/Panel_Skill"));
			skilling = true;
		}
	}
	
	void CDEndCallback()
	{
		AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/level_up"), transform, false).Play();
		
		GameObject skillShow = (GameObject)Instantiate(Resources.Load("Skill_show"), Vector3.zero, Quaternion.identity);
		// The effect is parented first and then its local position and scale are reset, so it sits
		// centred on the button at the button's scale.
		skillShow.transform.parent = btSkill.transform;
		skillShow.transform.localPosition = Vector3.zero;
		skillShow.transform.localScale = Vector3.one;
		
		TE_NGUI_Flare_Imange.Get(skillIco.gameObject, SkillSystem.Instance.SkillIcoName_back(), SkillSystem.Instance.SkillIcoName_front());
	}
	
	void SkillTimeEnd()
	{
		SetSkillCD();
	}
	
	private void SetSkillCD()
	{
		
	}
}
