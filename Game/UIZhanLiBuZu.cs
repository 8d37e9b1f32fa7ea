/*
 * Prompt panel with three buttons. The first closes it. The second opens the tank screen and hides
 * the prop and level-select screens. The third plays a light animation, and the animation's finish
 * event routes either to the prop screen or, on a normal level with 50 or more material items, to
 * the lackOfCangKu screen.
 */
using UnityEngine;

public class UIZhanLiBuZu : MonoBehaviour
{
    public GameObject buttonFangQi;
    public GameObject buttonQiangHua;
    public GameObject buttonQiangXing;
	
	private LightAnimation _lightAni;


    void Awake()
    {
		_lightAni = base.transform.Find("ani").Find("LightAnimation").GetComponent<LightAnimation>();
		// The finish handler is subscribed only in Awake, so it is added once per instance rather
		// than once per enable.
		_lightAni.animationFinishEvent += OnLightAnimationCallback;
        UIEventListener.Get(buttonFangQi).onClick = OnFangQiCallback;
        UIEventListener.Get(buttonQiangHua).onClick = OnTankFactoryCallback;
        UIEventListener.Get(buttonQiangXing).onClick = OnContiuneCallback;
    }

    void OnEnable()
    {
        SystemTeach.Instance.ShowTeach(TeachStep.LackOfFight, 0);
    }

    void OnFangQiCallback(GameObject _button)
    {
        gameObject.SetActive(false);
    }

    void OnTankFactoryCallback(GameObject _button)
    {
        gameObject.SetActive(false);
		MenuSceneUIManager.Instance.tankGUI.SetActive(true);
		MenuSceneUIManager.Instance.propGUI.SetActive(false);
        MenuSceneUIManager.Instance.levelSelectGUI.SetActive(false);
	}

	void OnContiuneCallback(GameObject _button)
	{
		// With 50 or more material items the animation is skipped and the finish handler is called
		// directly.
		if (ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.CaiLiao).Count >= 50)
		{
			OnLightAnimationCallback();
			return;
		}
		_lightAni.PlayAnimation();
	}

	void OnLightAnimationCallback()
	{
		gameObject.SetActive(false);
		// The warehouse check applies only to puTongLevel; other level kinds always go on to the
		// prop screen.
		if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel && ServerData.Instance.database.warehouse.GetList(EnumData.EquipKind.CaiLiao).Count >= 50)
		{
			MenuSceneUIManager.Instance.lackOfCangKuGUI.SetActive(true);
			return;
		}
		MenuSceneUIManager.Instance.propGUI.SetActive(true);
		MenuSceneUIManager.Instance.tankGUI.SetActive(false);
		MenuSceneUIManager.Instance.levelSelectGUI.SetActive(false);
	}
}
