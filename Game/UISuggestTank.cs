/*
 * Holds six tank display objects plus labels and buttons. Each time it is enabled it hides all six
 * tanks, but it does nothing while Global.Instance is still null.
 */
using UnityEngine;

public class UISuggestTank : MonoBehaviour {
	public GameObject naMiTank;
	public GameObject zhiZhuTank;
	public GameObject huanYingTank;
	public GameObject gaoDaTank;
	public GameObject feiJiTank;
	public GameObject gangTieTank;
	public UILabel TuiJianTank;
	public UILabel TuiJianLevel;
	public GameObject buyButton;
	public GameObject buttonContinue;
	
	void Awake()
	{
		BeBuy();
	}
	
	void OnEnable()
	{
		if(Global.Instance==null)
		{
			return;
		}
		naMiTank.SetActive(false);
		zhiZhuTank.SetActive(false);
		huanYingTank.SetActive(false);
		gaoDaTank.SetActive(false);	
		feiJiTank.SetActive(false);	
		gangTieTank.SetActive(false);
	}

	void OnDisable()
	{
		BeBuy();
	}
	
	private void NoneBuy()
	{
	}
	private void BeBuy()
	{
	}
}
