/*
 * Toggle button for either background music or sound effects, as set by audioKind. OnEnable and
 * Start set the sprite from the matching Global flag. OnClick reads the current sprite name to
 * decide the new state, so the sprite and the flag must stay in step.
 */
using UnityEngine;

public class MusicSet : MonoBehaviour 
{
	public enum AudioKind
	{
		Music,
		Sound
	}
	
	public UISprite bg;		//背景精灵
	public AudioKind audioKind;
	// Use this for initialization
	
	void OnEnable()
	{
		// Without Global the sprite keeps whatever name it already had.
		if(Global.Instance==null)
		{
			return;
		}
		switch(audioKind)
		{
		case AudioKind.Music:
			if(Global.Instance.Music)
			{
				bg.spriteName="button_setting_up";
			}
			else
			{
				bg.spriteName="button_setting_down";
			}
			break;
		case AudioKind.Sound:
			if(Global.Instance.Sound)
			{
				bg.spriteName="button1_setting_up";
			}
			else
			{
				bg.spriteName="button1_setting_down";
			}
			break;
		}
	}
	void Start () 
	{
		if(Global.Instance==null)
		{
			return;
		}
		switch(audioKind)
		{
		case AudioKind.Music:
			if(Global.Instance.Music)
			{
				bg.spriteName="button_setting_up";
			}
			else
			{
				bg.spriteName="button_setting_down";
			}
			break;
		case AudioKind.Sound:
			if(Global.Instance.Sound)
			{
				bg.spriteName="button1_setting_up";
			}
			else
			{
				bg.spriteName="button1_setting_down";
			}
			break;
		}
	}
	
	// Update is called once per frame

	void Update () 
	{
	}
	
	void OnClick()
	{
		if(audioKind==AudioKind.Music)
		{
			// The sprite name stands for the current state, with "up" meaning on. A click on "up"
			// turns music off and stops the AudioManager's source; any other name turns music on
			// and plays that source.
			if(this.bg.spriteName=="button_setting_up")
			{
				bg.spriteName="button_setting_down";
				Global.Instance.Music=false;
				AudioManager.Instance.GetComponent<AudioSource>().Stop();
			}
			else
			{
				bg.spriteName="button_setting_up";
				Global.Instance.Music=true;
				AudioManager.Instance.GetComponent<AudioSource>().Play();
			}
		}
		else if(audioKind==AudioKind.Sound)
		{
			// Sound only flips the Global flag; no audio source is touched here.
			if(this.bg.spriteName=="button1_setting_up")
			{
				bg.spriteName="button1_setting_down";
				Global.Instance.Sound=false;
			}
			else
			{
				bg.spriteName="button1_setting_up";
				Global.Instance.Sound=true;
			}
		}
	}
}
