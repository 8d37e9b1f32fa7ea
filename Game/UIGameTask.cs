/*
 * Shows the current level's name and task text on a panel that pauses play until it is clicked.
 * For the first ordinary level the panel is skipped at once. Clicking resets the game timer,
 * resumes play and destroys the panel.
 */
using UnityEngine;
using System.Collections;

public class UIGameTask : MonoBehaviour {

	private Transform _transform;
	private UILabel _levelTitle;
	private UILabel _taskItro;
	private Collider _collider;

	IEnumerator Start () {
		if (God.Instance.levelDataM.curKind == LevelKind.puTongLevel && God.Instance.levelDataM.curLevelIndex == 0) {
			OnClick();
		} else {
			GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
			_transform = transform;
			_collider = _transform.GetComponent<Collider>();
			_levelTitle = _transform.FindChild("levelName").GetComponent<UILabel>();
			_taskItro = _transform.FindChild("taskItro").GetComponent<UILabel>();

			LevelInfo t_info = God.Instance.levelDataM.GetLevelInfo(); 
			_levelTitle.text = t_info.name;
			_taskItro.text = God.Instance.levelDataM.GetMapInfo().taskIntro;
			// The collider stays off for half a second, so a click landing as the panel appears
			// cannot dismiss it.
			_collider.enabled = false;
			yield return new WaitForSeconds(0.5f);
			_collider.enabled = true;
		}
	}

	void OnClick() {
		GameingDataSystem.Instance.gameTime = 0;
		GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
		UIMananger.Instance.DestroyUI(gameObject);
	}
}
