/*
 * Plays a warning intro. On enable it pauses gameplay and puts two marks at their start points,
 * and Update then slides them toward each other until either one reaches its target. At that point
 * both marks snap to their targets, the warning clip plays, the warning object starts blinking
 * every hideCd seconds, and Hide is scheduled for half the clip's length later. Hide disables this
 * object, sets BossAppear and resumes play unless the pause menu is open.
 */
using UnityEngine;

public class UIWarning : MonoBehaviour
{
    public AudioClip warnClip;
    public GameObject warning;
    public float moveSpeed = 2f;
    public Transform leftMark;
    public Transform rightMark;
    public Transform leftMarkTargetPoint;
    public Transform rightMarkTargetPoint;
    public Transform leftMarkStartPoint;
    public Transform rightMarkStartPoint;
    public float hideCd = 0.5f;
    public bool move;
    public bool hide;
    private float hideTimer;



    void OnEnable()
    {
        leftMark.position = leftMarkStartPoint.position;
        rightMark.position = rightMarkStartPoint.position;
        // Gameplay stays paused while the marks move and the warning blinks; only Hide switches it
        // back.
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
        move = true;
        hide = false;
    }

	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (move)
        {
            leftMark.Translate(Vector3.right * moveSpeed * Time.deltaTime);
            rightMark.Translate(Vector3.left * moveSpeed * Time.deltaTime);
            // Either mark reaching its target ends the slide, so if the two distances differ, the
            // slower mark jumps straight to its target on the next lines.
            if (leftMark.position.x >= leftMarkTargetPoint.position.x || rightMark.position.x <= rightMarkTargetPoint.position.x)
            {
                leftMark.position = leftMarkTargetPoint.position;
                rightMark.position = rightMarkTargetPoint.position;
                move = false;
                hide = true;
                AudioManager.Instance.Play(warnClip, transform.parent, false).Play();
                // Invoke finds Hide by its name as a string. Example: a 3 second clip hides the
                // panel 1.5 seconds after the marks meet.
                Invoke("Hide", warnClip.length / 2);
            }
        }
        if (hide)
        {
            hideTimer += Time.deltaTime;
            // Each time hideCd elapses the warning flips between shown and hidden, so with 0.5 it
            // blinks on alternate half-seconds until Hide disables the object.
            if (hideTimer >= hideCd)
            {
                hideTimer = 0;
                if (warning.activeSelf)
                {
                    NGUITools.SetActive(warning, false);
                }
                else
                {
                    NGUITools.SetActive(warning, true);
                }
            }
        }
    }

    void Hide()
    {
        NGUITools.SetActive(gameObject, false);
        Global.Instance.BossAppear = true;
        // While the pause menu is up the game stays paused, so closing the warning does not resume
        // play underneath that menu.
        if (!PublicUIManager.Instance.PauseGUI.activeSelf)
        {
            GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
        }
    }
}
