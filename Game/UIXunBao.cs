/*
 * Hub screen with two entries and a back button. Awake finds the buttons by child path and wires
 * their click handlers. Each OnEnable shows an alert mark beside an entry when that entry has
 * something free or owned to use. Each button destroys this UI and then opens its own target
 * screen.
 */
using UnityEngine;

public class UIXunBao : MonoBehaviour 
{						
	private Transform mTransform;

	private GameObject btXingJI;

	private GameObject btLottery;

	private GameObject tanHao01;
	private GameObject tanHao02;
	private GameObject btBack;

	void Awake()
	{
		mTransform = transform;
		// These paths must exist under this object, or FindChild returns null and the chained call
		// throws.
		btXingJI = mTransform.FindChild("Item01").FindChild("btJoin").gameObject;
        btLottery = mTransform.FindChild("Item02").FindChild("btJoin").gameObject;
        btBack = mTransform.FindChild("Container_down").FindChild("Image Button_Back").gameObject;

		tanHao01 = btXingJI.transform.parent.FindChild("tanHao").gameObject;
		tanHao02 = btLottery.transform.parent.FindChild("tanHao").gameObject;

		UIEventListener.Get(btXingJI).onClick = BtXingJiCallback;
		UIEventListener.Get(btLottery).onClick = BtLotteryCallback;
		UIEventListener.Get(btBack).onClick = BtBackCallback;
	}

	void OnEnable()
	{
		SystemTeach.Instance.ShowTeach(enGameSceneID.k_scene_duobao,0);
		// Both marks are cleared first, so every enable recomputes them from the current data.
		tanHao01.SetActive(false);
		tanHao02.SetActive(false);
		// The first mark shows when free attempts remain or searchSweep is positive.
		if(SystemXunBao.Instance.freeDuoBaoTimes > 0 || God.Instance.user.searchSweep > 0)
			tanHao01.SetActive(true);
		// The second mark shows when a key is held, or when free lottery tries remain and freeCD
		// is false.
		if(ServerData.Instance.database.keyOfChouJiang > 0 || (UserData.Instance.mLotteryInfo.freeTimes >0 && !UserData.Instance.mLotteryInfo.freeCD))
			tanHao02.SetActive(true);
	}
	
	private void BtXingJiCallback(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(gameObject);
		MenuSceneUIManager.Instance.tanSuoGUI.SetActive(true);
	}

	private void BtLotteryCallback(GameObject p_bt)
	{

		UIMananger.Instance.DestroyUI(gameObject);
		UIMananger.Instance.InstantiateUI(GameUI.Lottery);
	}
	private void BtBackCallback(GameObject p_bt)
	{
		UIMananger.Instance.DestroyUI(gameObject);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}


}
