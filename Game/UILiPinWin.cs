/*
 * Shows the rewards for a won battle in a row of icon and label slots. SetShow hides every slot,
 * then places each non-zero amount, in diamond, gold and honour order, into the first slot that is
 * still hidden.
 */
using UnityEngine;

/// <summary>
/// 战斗胜利的时候的奖品界面.
/// </summary>
public class UILiPinWin : MonoBehaviour
{
    public UISprite[] Icos;
    public UILabel[] nums;

    /// <summary>
    /// Set in Awake, so it is null until an instance wakes, and the most recently woken instance
    /// takes over.
    /// </summary>
    private static UILiPinWin instance;
    public static UILiPinWin Instance
    {
        get
        {
            return instance;
        }
    }
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	/// <summary>
	/// 显示获得的奖品([钻石][金币][战功])
	/// </summary>
	/// <param name="_dim">钻石.</param>
	/// <param name="_gold">金币.</param>
	/// <param name="_light">战功.</param>
	public void SetShow(int _dim, int _gold, int _light) 
	{
		// nums is indexed alongside Icos, so it must be at least as long as Icos.
		for(int i = 0; i < Icos.Length; i++)
		{
			Icos[i].gameObject.SetActive(false);
			nums[i].gameObject.SetActive(false);
		}
		// Zero amounts take no slot, so (0, 300, 20) puts gold in slot 0 and honour in slot 1.
		// Amounts beyond the number of slots are dropped.
		if(_dim != 0)
		{
			for(int i = 0; i < Icos.Length;i++)
			{
				if(!Icos[i].gameObject.activeSelf)
				{
					Icos[i].spriteName = "resources_diamond";
					Icos[i].MakePixelPerfect();
					nums[i].text = "恭喜您获得       x" + _dim.ToString();
					Icos[i].gameObject.SetActive(true);
					nums[i].gameObject.SetActive(true);
					break;
				}
			}
		}
		if(_gold != 0)
		{
			for(int i = 0; i < Icos.Length;i++)
			{
				if(!Icos[i].gameObject.activeSelf)
				{
					Icos[i].spriteName = "resources_Gold";
					Icos[i].MakePixelPerfect();
					nums[i].text = "恭喜您获得       x" + _gold.ToString();
					Icos[i].gameObject.SetActive(true);
					nums[i].gameObject.SetActive(true);
					break;
				}
			}
		}
		if(_light != 0)
		{
			for(int i = 0; i < Icos.Length;i++)
			{
				if(!Icos[i].gameObject.activeSelf)
				{
					Icos[i].spriteName = "light_small_1";
					Icos[i].MakePixelPerfect();
					nums[i].text = "恭喜您获得       x" + _light.ToString();
					Icos[i].gameObject.SetActive(true);
					nums[i].gameObject.SetActive(true);
					break;
				}
			}
		}
	}
	void Start(){
	}
	void Update () {
	
	}
}
