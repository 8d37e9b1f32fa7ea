/*
 * Shows dialogue lines with a portrait, a typewriter-revealed label and an optional voice clip,
 * either for a level's start or end (talkindex -1) or for a teaching sequence read from level 0's
 * table at row talkindex. SetKind or SetKind_teach pick the mode and activate the object, OnEnable
 * slides the frames in, and DelayAni shows the first line; each click then goes through OnClick
 * and TalkClick to advance. UpdateTalk draws a line and DisplaySayLabel raises talkCount 0.1 s
 * later, so talkCount holds the index of the next line to fetch. When the lines run out, TalkFin
 * hides the panel and a second later either shows the game GUI or reports a win.
 */
using UnityEngine;

public class UISay : MonoBehaviour {
	private static UISay instance;
	
	public UIPlayTween mPlayTweenUp;
	public UIPlayTween mPlayTweenDown;
	
	public UISprite roleOfLeft;
	public UISprite roleOfRight;
	public GameObject window;
	public UILabel talk;
	
	
	private int talkCount;
	
	private TypewriterEffect effectCompont;
	private AudioSource talkSound;
	
	
	public enum KindOfSay
	{
		Start,End
		
	}
        /// <summary>
        /// Text x positions: leftPoint is used while the right portrait shows and rightPoint while
        /// the left portrait shows, so the label sits beside the visible speaker.
        /// </summary>
        private float leftPoint = -390;
        private float rightPoint = -90;
	private KindOfSay currentKind;
	/// <summary>
	/// -1 selects level dialogue; any other value is a teaching row, and TalkClick routes on it.
	/// </summary>
	private int talkindex = -1;
	private string temp_roleName = string.Empty;
	public static UISay Instance
	{
		get
		{
			return instance;
		}
	}
	
	public void SetKind(KindOfSay _kind)
	{
           
             // Resetting to -1 makes DelayAni and TalkClick read the level's own talk table
             // instead of a teaching row.
             talkindex = -1;
            
            currentKind = _kind;
            gameObject.SetActive(true);
        } 
	
         public void SetKind_teach(int t_talkindex)
        {
          
            // Teaching talks pause the game state first; level talks started by SetKind do not.
            GameingDataSystem.Instance.SetGameingState(GameingDataSystem.GameingState.Pauseing);
            currentKind = KindOfSay.Start;
            talkindex = t_talkindex;
            gameObject.SetActive(true);
     
            talkCount = 0;
            // The teaching line is drawn here with talkCount 0; DelayAni returns early in this
            // mode, so the line is not drawn twice.
            LevelData.Say temp_say=SysTable.GetLevelTalk(0,talkindex,talkCount);
           
            UpdateTalk(temp_say);
            TKTeachLvSrc.Instance.TalkStart(talkindex, talkCount);

            // Only when no level is loaded (curLevelIndex -1) are the tween frames' sprites
            // switched: row 0 or below hides them, and later rows show them.
            if(God.Instance.levelDataM.curLevelIndex==-1)
            {

                if (talkindex <=0)
                {
                    mPlayTweenUp.GetComponent<UISprite>().enabled = false;
                    mPlayTweenDown.GetComponent<UISprite>().enabled = false;
                }
                else
                {
                    mPlayTweenUp.GetComponent<UISprite>().enabled = true;
                    mPlayTweenDown.GetComponent<UISprite>().enabled = true;
                }
            }
        }
	
	void Awake ()
	{
		instance = this;
	}
	void OnEnable ()
	{

		mPlayTweenUp.Play(true);  
		mPlayTweenDown.Play(true);  
		window.SetActive(false);
		// With lines to show, the window opens at once; with none, DelayAni runs after 1 s and in
		// level mode goes straight to TalkFin.
		if(SysTable.GetLevelTalkCount(God.Instance.levelDataM.curLevelIndex,(int)currentKind)>0)
                {
		    DelayAni();
                }
		else
		{
		    Invoke("DelayAni",1);
                if(God.Instance.levelDataM.curLevelIndex==-1)
                {
                    mPlayTweenUp.GetComponent<UISprite>().enabled = false;
                    mPlayTweenDown.GetComponent<UISprite>().enabled = false;
                }
			
		}
	
		
	}

   public void CanHide()
    {
    
    } 
	
	private void DelayAni()
	{
		window.SetActive(true);
          
        // In teaching mode SetKind_teach has already shown the first line.
        if(talkindex!=-1)return ;
      
		talkCount = 0;
		if(talkCount < SysTable.GetLevelTalkCount(God.Instance.levelDataM.curLevelIndex,(int)currentKind))
		{
			LevelData.Say _say = SysTable.GetLevelTalk(God.Instance.levelDataM.curLevelIndex,(int)currentKind,talkCount);
			UpdateTalk(_say);
		}
		else
		{
			TalkFin();	
		}
	}
	private void HideSay()
	{
		gameObject.SetActive(false);
	}
	private void HideDelay()
	{
		mPlayTweenUp.Play(false);  
		mPlayTweenDown.Play(false);  
		window.SetActive(false);
		Invoke("HideSay",1);
	}
	//点击
	void OnClick ()
	{
        // Clicks are ignored at these teaching points: rows 6 and 11 once two lines have been
        // shown, and all of row 8. Only a direct TalkClick call moves on from there.
        if(talkindex==6&&talkCount==2)
        {
          return;
        }
        if(talkindex==8)
        {
          return;
        }
        if(talkindex==11&&talkCount==2)
        {
           return;
        }
        
		// A click while the text is still typing completes it instead of advancing.
		if(effectCompont.isActive)
		{
			effectCompont.Finish();
			return ;
		}
		TalkClick();
	}
	
        public void TalkClick()
        {
            // Each advance puts the window at a fixed y of -228 and keeps its x.
            window.transform.localPosition = new Vector3(window.transform.localPosition.x, -228, 0f);
		// Stops the previous line's voice, so clips never overlap.
		if (talkSound != null)
		{			
			talkSound.Stop();
			talkSound = null;
		}
            if(talkindex!=-1)
            {
                // TKTeachLvSrc decides for each row and line: false shows line talkCount of the
                // row, and true ends the teaching step and hides the panel.
                if (!TKTeachLvSrc.Instance.TalkFunc(talkindex, talkCount))
                {
                    LevelData.Say temp_say = SysTable.GetLevelTalk(0, talkindex, talkCount);
                    UpdateTalk(temp_say); 
                }
                else
                {
                    HideDelay();
                    return;
                }
            }
            
		else if(talkCount<SysTable.GetLevelTalkCount(God.Instance.levelDataM.curLevelIndex,(int)currentKind))
		{
			if(effectCompont.isActive)
			{
				effectCompont.Finish();
				return ;
			}
			LevelData.Say _say=SysTable.GetLevelTalk(God.Instance.levelDataM.curLevelIndex,(int)currentKind,talkCount);
			
			UpdateTalk(_say);
		}
		else
		{
			// At level 0 the talk ends even while the last line is still typing; on other levels
			// the first click only completes the typing.
			if(God.Instance.levelDataM.curLevelIndex == 0)
			{
				
			}
			else
			{
				if(effectCompont.isActive)
				{
					effectCompont.Finish();
					return ;
				}
			}
			TalkFin();
		}
	}

	private void InvokeStart(){
		PublicUIManager.Instance.GameGUI.SetActive(true);
	}

	private void InvokeEnd(){
		GameManager.Instance.GameOverCutGUI(EnumData.OverKind.Win);
	}

	private void TalkFin()
	{
		// The IsInvoking guards stop repeated clicks during the 1 s hide from queuing the
		// follow-up twice.
		if(currentKind == KindOfSay.Start){
			if(IsInvoking("InvokeStart") == false){
				Invoke("InvokeStart",1);
				HideDelay();
			}
		}
		else{
			if(IsInvoking("InvokeEnd") == false){
				Invoke("InvokeEnd",1);
				HideDelay();
			}
		}

	}
	
	void UpdateTalk(LevelData.Say say)
	{
		// effectCompont is null on the very first line, so the reset runs only from the second
		// line on; the component is added further down.
		if(effectCompont != null)
		{
			talk.text = string.Empty;
			effectCompont.ResetToBeginning();
		}
		
		// The label stays invisible until DisplaySayLabel sets its alpha back to 1 after 0.1 s.
		talk.alpha = 0;
		// Left-side speakers get the left portrait only during a level; with curLevelIndex -1
		// every line uses the right portrait.
		if(say.mPosition == LevelData.SayPosition.Left && God.Instance.levelDataM.curLevelIndex != -1)
		{
			talk.transform.localPosition = new Vector3(rightPoint,talk.transform.localPosition.y,talk.transform.localPosition.z);
			roleOfLeft.gameObject.SetActive(true);
			roleOfRight.gameObject.SetActive(false);
		}
		else
		{
			talk.transform.localPosition = new Vector3(leftPoint,talk.transform.localPosition.y,talk.transform.localPosition.z);
			roleOfLeft.gameObject.SetActive(false);
			roleOfRight.gameObject.SetActive(true);
		}
		
		// Null hides both portraits after the side choice above; the other roles keep the chosen
		// portrait and give it a sprite name.
		switch(say.mSayRole)
		{
		case LevelData.SayRole.Null:
			roleOfLeft.gameObject.SetActive(false);
			roleOfRight.gameObject.SetActive(false);
			break;
		case LevelData.SayRole.Male1:
			temp_roleName = "boy01";
			break;
		case LevelData.SayRole.Female1:
			temp_roleName = "gril01";
			break;
		case LevelData.SayRole.Male2:
			temp_roleName = "boy02";
			break;
		case LevelData.SayRole.Female2:
			temp_roleName = "gril02";
			break;
		case LevelData.SayRole.Angela:
			temp_roleName = "girl_Teach";
			break;
		}
		if(roleOfLeft.gameObject.activeSelf)
		{
				roleOfLeft.spriteName = temp_roleName;
				roleOfLeft.MakePixelPerfect();
		}
		if(roleOfRight.gameObject.activeSelf)
		{
				roleOfRight.spriteName = temp_roleName;
				roleOfRight.MakePixelPerfect();
		}
		
		talk.text = say.sayContent;
	   // An empty line hides the label's parent and the second child of its grandparent, so only
	   // the portrait remains.
	   if(talk.text==string.Empty)
		{
		
		   talk.transform.parent.gameObject.SetActive(false);
		   talk.transform.parent.parent.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
		
		   talk.transform.parent.gameObject.SetActive(true);
		   talk.transform.parent.parent.GetChild(1).gameObject.SetActive(true);
		
		}
		// A soundid of "-1" means the line has no voice; otherwise the clip is loaded from
		// Resources under Audio/talk.
		if(say.soundid != "-1")
		{
			talkSound = AudioManager.Instance.Play((AudioClip)Resources.Load("Audio/talk/"+say.soundid),transform,false);
			talkSound.Play();
		}
		
		if(effectCompont == null)
		{
			talk.gameObject.AddComponent<TypewriterEffect>();
			effectCompont = talk.gameObject.GetComponent<TypewriterEffect>();
			// At 10 characters per second, a 30-character line takes about 3 s to type out.
			effectCompont.charsPerSecond = 10;
			
		}
		
		// A new line cancels a pending HideSay, so a panel that has started hiding stays up. It
		// also restarts DisplaySayLabel, so talkCount grows once per line shown.
		if(IsInvoking("HideSay"))
		{
			CancelInvoke("HideSay");
		}
		if(IsInvoking("DisplaySayLabel"))
		{
			CancelInvoke("DisplaySayLabel");
		}
		Invoke("DisplaySayLabel",0.1f);
		Invoke("CanHide",2);
	}
	
	private void DisplaySayLabel()
	{
		talk.alpha = 1;
		talkCount++;
	}
}
