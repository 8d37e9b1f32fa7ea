/*
 * Moves target between the up and down child positions, and the box collider is enabled while
 * target is up. With no IfClose objects, target starts up. Otherwise it starts down and rises when
 * any IfClose object is disabled. Open sends it back down.
 */
using UnityEngine;

public class PropWeiQiang : MonoBehaviour {

	public GameObject[] IfClose;
	public Transform target;
	
	private Transform up;
	private Transform down;
	private BoxCollider boxC;
	State curState = State.Close;
	enum State {
		Open,
		Close
	}
	void Awake () {
		up = transform.FindChild("up");
		down = transform.FindChild("down");
		boxC = transform.GetComponent<BoxCollider>();
	}
	void Start()
	{
		if (target == null) {
			return;
		}
		if (IfClose.Length <= 0) {//不依存别人  自启
				curState = State.Close;
				target.position = up.position;
        if (boxC != null)
        {
            boxC.enabled = true;
				}
            } else {//未开启的状态 开启 碰撞区等关掉
				curState = State.Open;	//这里不再重新开关碰撞区
        if (boxC != null)
        {
            boxC.enabled = false;
				}
				target.position = down.position;
				for (int i = 0; i < IfClose.Length; i++) {
            MEventListener.Get(IfClose[i]).mDisable += OnCloseCallback;
        }
	}
	}
	
    private void OnDestroy()
    {
    
    }
    private void OnCloseCallback()
    {
		// Ignored once the game is ending, so objects disabled during the end of the game do not
		// move it.
		if (GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Overing)
			return;
			// Only a down, active object rises, so repeated IfClose disables after the first do
			// nothing.
			if (curState == State.Open && gameObject.activeSelf == true ) {
				curState = State.Close;
        if (boxC != null)
        {
            boxC.enabled = true;
				}
				iTween.MoveTo (target.gameObject, up.position, 1f);
    }
	}
	/// <summary>
	/// Open works only from the Close state. The collider turns off 0.2 s into the 1 s move, not
	/// when the move ends.
	/// </summary>
	public void Open () {
		if (curState == State.Close ) {
			curState = State.Open;
			iTween.MoveTo (target.gameObject, down.position, 1f);
			Invoke("OpenQiang", 0.2f);		
    }
	}
	
	private void OpenQiang()
	{
		if(boxC!=null)
			boxC.enabled = false;
	}	
	
}
