/*
 * Keeps the most recently awakened instance in a static field for global access and logs banner
 * click and load events to the console.
 */
using UnityEngine;

public class UIBanner : MonoBehaviour
{
	static UIBanner instance;
	
	bool bIsLoaded;
	
	public bool bBannerOn = true;
	
	public static UIBanner Instance
	{
		get{return instance;}
	}
	void Awake()
	{
		instance = this;
	}
	void Start()
	{
	}
	
	public void Show()
	{
	}
	
	public void Hide()
	{
	}
	
	void OnBannerClicked()
	{
		Debug.Log("Clicked!\n");
		
	}
	
	void OnBannerLoaded()
	{
		Debug.Log("Loaded!\n");
	}
}
