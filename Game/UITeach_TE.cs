/*
 * Shows queued, voiced tutorial prompts during gameplay. ShowTeach appends a TeachInfo and starts
 * the UpdateTalk coroutine only when the queue was empty. Each prompt pauses the game, lays out
 * the caption and portrait, plays a voice clip and, after a short delay, lifts the target button
 * or marker object into this panel with a bobbing arrow. A click ends the prompt through EndTeach,
 * which puts the lifted object back, starts the next queued prompt or hides the panel and resumes
 * play, and then calls SystemTeach.ShowNextTeach.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITeach_TE : MonoBehaviour
{
	/// <summary>
	/// Every Awake overwrites this, so Instance refers to the most recently woken component.
	/// </summary>
	private static UITeach_TE instance;

    public UISprite roleOfLeft;
    public UISprite roleOfRight;

    public GameObject SayView;
    public UILabel SayLabel;

    private int talkCount;

    private AudioSource talkSound;

    public GameObject[] Buttons;
    private GameObject thisButton;
    /// <summary>
    /// Marker object lifted into the panel when a prompt has no button, so that the arrow can point
    /// at it.
    /// </summary>
    private GameObject arrowObj;
	public GameObject m_bg;
	/// <summary>
	/// Original parent of the lifted button or marker, used to put it back.
	/// </summary>
	private GameObject m_obj;
	private UISprite m_sprite;
	private int m_depth;
	
	private int m_nowStep;
    public GameObject ciBaoTaTeachButton;
    /// <summary>
    /// Blocks a second end of the same prompt. The first click sets it true, and only the end of
    /// UpdateTalk resets it.
    /// </summary>
    public  bool isClick =false;

    private TeachInfo curTeachInfo;
    public GameObject arrow;
    public GameObject circul;

    /// <summary>
    /// Local x positions for the caption label and y positions for the caption box, chosen by the
    /// prompt's role position and text position.
    /// </summary>
    private float leftPoint = -390;
    private float rightPoint = -90;
    private float upPoint = 35;
    private float centerPoint = -33;
    private float downPoint = -228;
    private float downCenterPoint = -105;

    /// <summary>
    /// Keeps its value between prompts, so a role value not handled in UpdateTalk reuses the
    /// previous sprite name.
    /// </summary>
    private string temp_roleName = string.Empty;
	
	public static UITeach_TE Instance
	{
		get
		{
			return instance;
		} 
	}
	
	void Awake ()
	{		
		instance = this;
        // Clicks on the panel itself go to OnClickCallback.
        UIEventListener.Get(gameObject).onClick = OnClickCallback;
        UIEventListener.Get(ciBaoTaTeachButton).onClick = BtCiBaoTa;
	}
    /// <summary>
    /// Queue of pending prompts. The shown prompt is removed from it only in EndTeach, and
    /// DestoryTeach empties the whole queue.
    /// </summary>
    private List<TeachInfo> teachInfoList = new List<TeachInfo>();
    void BtCiBaoTa(GameObject p_bt)
    {
    }
    /// <summary>
    /// Brings back the tank model container whenever the panel is turned off, in case a prompt had
    /// hidden it.
    /// </summary>
    void OnDisable()
    {
        if (Tank2DModelManager.Instance)
        {
            Tank2DModelManager.Instance.transform.parent.gameObject.SetActive(true);
        }
    }
	
	IEnumerator UpdateTalk(TeachInfo p_info)
	{
        // Every prompt pauses the game. EndTeach resumes play once the queue is empty.
        GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
        if (p_info.hideModel)
        {
            if (Tank2DModelManager.Instance)
            {
                Tank2DModelManager.Instance.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            if (Tank2DModelManager.Instance)
            {
                Tank2DModelManager.Instance.transform.parent.gameObject.SetActive(true);
            }
        }

        transform.GetComponent<UIPanel>().alpha = 1;
        
        curTeachInfo = p_info;

        arrow.SetActive(false);
        circul.SetActive(false);

		m_bg.SetActive(false); 
		if( p_info.bt != null || p_info.btName =="0")
		{
			m_bg.SetActive(true);
		}
		else
		{
			m_bg.SetActive(false);
		}		

        switch (p_info.teachPos)
        {
            case PromptTeachPosition.Up:
                SayView.transform.localPosition = new Vector3(SayView.transform.localPosition.x, upPoint, SayView.transform.localPosition.z);
                break;
            case PromptTeachPosition.Center:
                SayView.transform.localPosition = new Vector3(SayView.transform.localPosition.x, centerPoint, SayView.transform.localPosition.z);
                break;
            case PromptTeachPosition.Down:
                SayView.transform.localPosition = new Vector3(SayView.transform.localPosition.x, downPoint, SayView.transform.localPosition.z);
                break;
            case PromptTeachPosition.CenterDown:
                SayView.transform.localPosition = new Vector3(SayView.transform.localPosition.x, downCenterPoint, SayView.transform.localPosition.z);
                break;
        }
	
        switch (p_info.rolePos)
        {
            // The label goes on the side opposite the portrait: a left portrait puts the text at x
            // -90, and a right portrait puts it at x -390.
            case PromptRolePosition.Left:
                SayLabel.transform.localPosition = new Vector3(rightPoint, SayLabel.transform.localPosition.y, SayLabel.transform.localPosition.z);
                roleOfLeft.gameObject.SetActive(true);
                roleOfRight.gameObject.SetActive(false);
                break;
            case PromptRolePosition.Right:
                SayLabel.transform.localPosition = new Vector3(leftPoint, SayLabel.transform.localPosition.y, SayLabel.transform.localPosition.z);
                roleOfLeft.gameObject.SetActive(false);
                roleOfRight.gameObject.SetActive(true);
                break;
        }

        switch (p_info.role)
        {
            // Null hides both portraits after the switch above may have shown one. The other cases
            // only pick the sprite name.
            case RoleType.Null:
                roleOfLeft.gameObject.SetActive(false);
                roleOfRight.gameObject.SetActive(false);
                break;
            case RoleType.Male1:
                temp_roleName = "boy01";
                break;
            case RoleType.Female1:
                temp_roleName = "gril01";
                break;
            case RoleType.Male2:
                temp_roleName = "boy02";
                break;
            case RoleType.Female2:
                temp_roleName = "gril02";
                break;
            case RoleType.Angela:
                temp_roleName = "girl_Teach";
                break;
            case RoleType.MaKeSi:
                temp_roleName = "boy03";
                break;
            case RoleType.ShanDian:
                temp_roleName = "boy04";
                break;
        }
        if (roleOfLeft.gameObject.activeSelf)
        {
            roleOfLeft.spriteName = temp_roleName;
            roleOfLeft.MakePixelPerfect();
        }
        if (roleOfRight.gameObject.activeSelf)
        {
            roleOfRight.spriteName = temp_roleName;
            roleOfRight.MakePixelPerfect();
        }
        // The voice plays only when the text changes and sound is not "-1", so showing an
        // identical caption again is silent. The previous voice AudioSource is destroyed first so
        // that clips do not overlap.
        if (SayLabel.text != p_info.content && p_info.sound != "-1")
        {
            if (talkSound)
            {
                Destroy(talkSound);
            }
            talkSound = AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/talk/" + p_info.sound), this.transform, 1f, false);
            talkSound.Play();
        }
        // Assigned after the comparison above, so that check sees the previous prompt's text.
        SayLabel.text = p_info.content;

		if(p_info.content == string.Empty)
		{
			SayView.SetActive(false);
		}
		else
		{
			SayView.SetActive(true);
		}

        // isClick keeps the value the previous prompt left until this coroutine finishes. So the
        // click that ended the previous prompt keeps blocking clicks during this delay.
        yield return new WaitForSeconds(0.3f);
        if (p_info.bt != null)
        {
            // Hooks the button so that its own click ends the prompt, then moves it under this
            // panel. pos is read after the move, so the arrow uses panel-local coordinates.
            thisButton = p_info.bt;
            UIEventListener.Get(thisButton).onClick += BtClickCallback;
            m_obj = thisButton.transform.parent.gameObject;
            thisButton.SetActive(false);
            thisButton.transform.parent = gameObject.transform;
            thisButton.SetActive(true);
            Vector3 pos = thisButton.transform.localPosition;
            pos = new Vector3(pos.x, pos.y, 0);
            SetArrowPosition(pos);            
            arrow.SetActive(true);
            circul.SetActive(true);
        }
        else if (p_info.arrowObj != null)
        {
            // Marker target: it is lifted the same way but not hooked, so this prompt ends only
            // through a click on the panel.
            arrowObj = p_info.arrowObj;
            m_obj = arrowObj.transform.parent.gameObject;
            arrowObj.SetActive(false);
            arrowObj.transform.parent = gameObject.transform;
            arrowObj.SetActive(true);
            Vector3 pos = arrowObj.transform.localPosition;
            pos = new Vector3(pos.x, pos.y, 0);
            SetArrowPosition(pos);
            
            arrow.SetActive(true);
            circul.SetActive(true);
        }
        else
        {
            Debuger.Log("No Teach Button!!");
        }
        // Only from here on can a click end this prompt.
        isClick = false;
    }
    /// <summary>
    /// Queues the prompt. If another prompt is already showing, this one waits until EndTeach
    /// reaches it.
    /// </summary>
    public void ShowTeach(TeachInfo p_info)
    {
        teachInfoList.Add(p_info);
        if (teachInfoList.Count <= 1)
        {
            StartCoroutine(UpdateTalk(p_info));
        }
    }
    private void BtClickCallback(GameObject p_bt)
    {
        // Ignores repeated clicks, and ends the prompt only while the panel is active.
        if (isClick)
        {
            return;
        }
        isClick = true;
        if( gameObject.activeSelf)
			EndTeach();
    }
    private void OnClickCallback(GameObject p_bt)
    {
        // A click on the panel ends the prompt only when no button is highlighted or that button
        // has no Collider. So a highlighted button that has a Collider must itself be pressed.
        if (thisButton == null || thisButton.GetComponent<Collider>() == null)
        {
            if (isClick)
            {
                return;
            }
            isClick = true;
            EndTeach();
        }    
    }
    /// <summary>
    /// Hard reset. It unhooks the lifted object and returns it to its original parent, empties the
    /// queue and hides the panel. It neither resumes the game nor calls SystemTeach.
    /// </summary>
    public void DestoryTeach()
    {
        if (thisButton != null)
        {
            UIEventListener.Get(thisButton).onClick -= BtClickCallback;
            thisButton.SetActive(false);
            thisButton.transform.parent = m_obj.transform;
            thisButton.SetActive(true);
            
            thisButton = null;
        }
        else if (arrowObj != null)
        {
            arrowObj.SetActive(false);
            arrowObj.transform.parent = m_obj.transform;
            arrowObj.SetActive(true);
            
            arrowObj = null;
        }
        teachInfoList.Clear();
        gameObject.SetActive(false);
    }
    private void EndTeach()
    {
        if (thisButton != null)
        {
            UIEventListener.Get(thisButton).onClick -= BtClickCallback;

            // The object's active state is kept across the parent change instead of being forced
            // on.
            bool ttt = thisButton.activeSelf;
            thisButton.SetActive(false);
            thisButton.transform.parent = m_obj.transform;
            thisButton.SetActive(ttt);
            thisButton = null;
        }
        else if (arrowObj != null)
        {
            bool ttt = arrowObj.activeSelf;
            arrowObj.SetActive(false);
            arrowObj.transform.parent = m_obj.transform;
            arrowObj.SetActive(ttt);
            arrowObj = null;
        }

        // Stops a pending UpdateTalk, so a prompt still in its delay cannot lift its target after
        // the prompt has ended.
        StopAllCoroutines();
        if (talkSound != null)
        {
            Destroy(talkSound);
        }
        // Removes the finished prompt and starts the next queued one if there is one. Otherwise
        // the panel hides, and play resumes unless the pause menu is open.
        teachInfoList.Remove(curTeachInfo);
        if (teachInfoList.Count > 0)
        {
            StartCoroutine(UpdateTalk(teachInfoList[0]));
        }
        else
        {
            gameObject.SetActive(false);
            if (!PublicUIManager.Instance.PauseGUI.activeSelf)
            {
                GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Gameing);
            }
        }
        // Runs at every end of a prompt, even when another queued prompt has just started.
        SystemTeach.Instance.ShowNextTeach();
    }

    /// <summary>
    /// Puts the circle on the target and the arrow 20 units below it, and restarts the bob with
    /// velocity 1 around a rest height 25 units below the target.
    /// </summary>
    public void SetArrowPosition(Vector3 pos)
    {
       arrow.transform.localPosition = new Vector3(pos.x, pos.y - 20, pos.z);
       circul.transform.localPosition = pos;

       m_movescale = 1;
       m_basePosy = pos.y-25;
    }

    float m_movescale;
    float m_basePosy;
    /// <summary>
    /// Per-frame spring bob with the circle pulsing from the arrow's velocity, skipped while the
    /// arrow is hidden.
    /// </summary>
    void Update()
    {  
        if (!arrow.activeSelf)
        {
            return;
        }
       if (arrow.transform.localPosition.y > m_basePosy)
        {
            m_movescale -= 0.2f;
        }
        else
        {
            m_movescale += 0.2f;
        }
   
        arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + m_movescale, arrow.transform.localPosition.z);
        circul.transform.localScale = new Vector3(arrow.transform.localScale.x + m_movescale * 0.04f, arrow.transform.localScale.x + m_movescale * 0.04f);
    }

     
    
}
