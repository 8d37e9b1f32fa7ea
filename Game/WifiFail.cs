using UnityEngine;

public class WifiFail : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Clears the current level kind before reloading "Main", so the restart does not resume a
		// level.
		God.Instance.levelDataM.curKind = LevelKind.Null;
		Application.LoadLevelAsync("Main");
	}
}
