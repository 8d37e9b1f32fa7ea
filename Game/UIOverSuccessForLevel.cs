/*
 * Shows the level-win panel with the star rating, the goal labels and icons for the rewards in
 * UIOver.Instance.dropList. Awake looks up the star sprites, goal labels and reward grid by child
 * name, so those children must exist under this object. Each time the panel is enabled it hides
 * the stars, fills the goal texts in level mode, and starts two coroutines that run side by side.
 * StarShow lights the stars by the same rule as the settlement, and Clearing rebuilds the reward
 * icons and then shows the continue button.
 */
using UnityEngine;
using System.Collections;

public class UIOverSuccessForLevel : MonoBehaviour
{
	public GameObject objOfGold;
	public GameObject objOfStarLevel;
	public GameObject objOfReward;
	public UIPlayTween objOfButton;

	public UILabel gold;
	public UILabel boundCount;

	public GameObject buttonContinue;

	private Transform _transform;

	private LevelInfo _lvInfo;

	private GameObject _star01, _star02, _star03;
	private UILabel _labPrefect02, _labPrefect03;
	
	private int goldAmount;

	private GameObject _boundList;
	private UIGrid _gridList;

	void Awake ()
	{
		_transform = transform;

		_star01 = _transform.FindChild("SpriteStar01").gameObject;
		_star02 = _transform.FindChild("SpriteStar02").gameObject;
		_star03 = _transform.FindChild("SpriteStar03").gameObject;
		_labPrefect02 = _transform.FindChild("prefect02").GetComponent<UILabel>();
		_labPrefect03 = _transform.FindChild("prefect03").GetComponent<UILabel>();
		
		_boundList = _transform.FindChild("material").gameObject;
		_gridList = _boundList.GetComponent<UIGrid>();

		UIEventListener.Get(buttonContinue).onClick = OnContinueCallback;

	}

	void OnEnable ()
	{
		objOfButton.gameObject.SetActive(false);

		objOfGold.SetActive(false);
		objOfStarLevel.SetActive(false);
		objOfReward.SetActive(false);

		if (God.Instance.levelDataM.IsLevelMode)
		{
			_lvInfo = God.Instance.levelDataM.GetLevelInfo();

			_labPrefect02.text = "" + _lvInfo.prefectTime + "秒内过关";
			_labPrefect03.text = "HP剩余" + _lvInfo.prefectHp + "%以上";
		}

		_star01.SetActive(false);
		_star02.SetActive(false);
		_star03.SetActive(false);

		StartCoroutine("StarShow");
		
		StartCoroutine(Clearing());
	}

	IEnumerator StarShow ()
	{
		if (God.Instance.levelDataM.IsLevelMode)
		{
			// Both goal labels start in the unmet color with their tick sprite hidden. Each met
			// goal turns white and shows its tick before any star after the first appears.
			_labPrefect02.color = new Color(0.21960784f, 0.6627451f, 0.84313726f);
			_labPrefect03.color = new Color(0.21960784f, 0.6627451f, 0.84313726f);

			_labPrefect02.transform.FindChild("Sprite").gameObject.SetActive(false);
			_labPrefect03.transform.FindChild("Sprite").gameObject.SetActive(false);

			// The first star always shows. The second shows after 0.2 seconds if either goal is
			// met, and the third after 0.4 seconds if both are, which matches the starLv sent by
			// UIOver.
			_star01.SetActive(true);
			
			if (GameingDataSystem.Instance.gameTime <= _lvInfo.prefectTime)
			{
				_labPrefect02.transform.FindChild("Sprite").gameObject.SetActive(true);
				_labPrefect02.color = Color.white;
			}

			if (HeroManager.Instance.mainHero.Hp > HeroManager.Instance.mainHero.maxHp * (_lvInfo.prefectHp / 100f))
			{
				_labPrefect03.transform.FindChild("Sprite").gameObject.SetActive(true);
				_labPrefect03.color = Color.white;
			}

			yield return new WaitForSeconds(0.2f);

			if (GameingDataSystem.Instance.gameTime <= _lvInfo.prefectTime || 
			    HeroManager.Instance.mainHero.Hp > HeroManager.Instance.mainHero.maxHp * (_lvInfo.prefectHp / 100f))
			{
				_star02.SetActive(true);
			}
			
			yield return new WaitForSeconds(0.2f);
			
			if (GameingDataSystem.Instance.gameTime <= _lvInfo.prefectTime &&
			    HeroManager.Instance.mainHero.Hp > HeroManager.Instance.mainHero.maxHp * (_lvInfo.prefectHp / 100f))
			{
				_star03.SetActive(true);
			}
		}
	}

	IEnumerator Clearing ()
	{
		// Destroy takes effect at the end of the frame, so this loop can step through indexes
		// while the old icons are still children. The 0.5-second wait lets them disappear before
		// new icons are added and the grid is repositioned.
		for (int i = 0; i < _boundList.transform.childCount; i ++)
		{
			Destroy(_boundList.transform.GetChild(i).gameObject);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		for (int i = 0; i < UIOver.Instance.dropList.Count; i ++)
		{
			GameObject t_obj = NGUITools.AddChild(_boundList, Resources.Load("GUI/ico") as GameObject);
			// Each icon takes its sprite from goodsInfoList by the drop id, shows the drop count,
			// and gets prompt info for that id.
			t_obj.GetComponent<UISprite>().spriteName = God.Instance.goodsInfoM.goodsInfoList[UIOver.Instance.dropList[i].id].icoName;
			t_obj.transform.FindChild("count").GetComponent<UILabel>().text = UIOver.Instance.dropList[i].count.ToString();
			UISpritePromptInfo.Get(t_obj).SetInfo(UIOver.Instance.dropList[i].id, 0);
		}
		
		_gridList.Reposition();

		// The continue button appears only after every icon has been built and laid out.
		objOfButton.gameObject.SetActive(true);
	}

	void OnContinueCallback (GameObject _button)
	{
		NGUITools.SetActive(PublicUIManager.Instance.OverGUI, false);
		
		GameManager.Instance.GameExit();
	}
}
