/*
 * Builds a map of level tiles and joins them with dotted paths. shengcheng makes one tile per call
 * and picks its image from a running counter, its column and a cleared flag. It adds a reward icon
 * and a label, names the tile with the counter and stores it in guankajihe. Start links each
 * stored tile to every tile lying exactly 200 units to its right, through lianjie, which lays dots
 * along the line between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Baifang :MonoBehaviour {
	public GameObject guankatupian1;//可打 没有 额外 奖励
	public GameObject guankatupian2;
	public GameObject guankatupian3;
	public GameObject guankatupian101;//额外奖励 可打
	public GameObject guankatupian201;
	public GameObject jinbi;
	public GameObject daoju;
	public GameObject baoxiang;
	public GameObject zhengchang;
	public GameObject lable;
	public GameObject dian;
	public GameObject dian101;
	private float yzhou;
	private GameObject tu;
	private GameObject fujiatu;//生成的附加图
	private GameObject guankalable;//关卡标签
	private List<GameObject> guankajihe;//生成的关卡集合
	private List<GameObject> yzhisame;
	private int i ;
	private int dizeng = 1;
	public GameObject mubiao;
	private int[] yidaID;
	private List<ChallengeLevelInfo> dijiguan;
	private int gang;
	private int t ;
	// Use this for initialization
	void Start () {
		guankajihe = new List<GameObject>();
		yzhisame = new List<GameObject>();
		yidaID = new int [20];
		dijiguan = new List<ChallengeLevelInfo>();
		print ("#######");
		for(int i = 0;i<guankajihe.Count;i++)
		{
			for(int k = 0 ;k<yzhisame.Count;k++)
			{
				 yzhisame .Clear();
			}
			// Tiles linked to this one are those whose local x equals its x plus 200, compared as
			// exact floats.
			yzhou =guankajihe [i].transform.localPosition .x +200;
			for(int k = 0;k<guankajihe.Count ;k++)
			{
				if (guankajihe [k].transform.localPosition .x == yzhou)
				{
					yzhisame .Add (guankajihe [k]);

				}
			}
			for(int k = 0;k<yzhisame .Count ;k++)
			{
					lianjie (guankajihe [i],yzhisame [k]);
			}
		}
		print ("#######");
		print ("#######");
		print ("#######");
		print ("#######");
		print ("#######");
	}
	void lianjie (GameObject a ,GameObject b)
	{
		print (a.name +" "+b.name );
		bool yida = false;
		// A path counts as cleared only when both tile names parse as integers listed in yidaID;
		// int.Parse throws on a non-numeric name.
		for(int i = 0 ;i<yidaID.Length ;i++)
		{
			if (int.Parse(a.name )== yidaID[i])
			{
				for(int k = 0 ;k<yidaID.Length ;k++)
				{
					if (int.Parse(b.name )== yidaID[k])
					{
						yida = true;
					}
				}
			}
		}
		Vector3 direction = a.transform.localPosition  - b.transform.localPosition ;
		// The dot count is the distance floored to whole 50-unit steps, e.g. b at (0,0) and a at
		// (200,0) give 4 dots at x = 50, 100, 150 and 200, the last landing on a.
		int s= (int )(direction .magnitude /50 );
		for(int i = 0 ;i<s;i++)

		{
			Vector3 v33 = b.transform.localPosition +  direction.normalized* 50*(i+1);
			if (yida == true)
			{
				GameObject go = Instantiate(dian) as GameObject;
				
				go.transform.parent = transform;
				go.transform.localPosition = v33;
				go.transform.localScale = Vector3.one;

			}
			else{
				GameObject go = Instantiate(dian101) as GameObject;
				
				go.transform.parent = transform;
				go.transform.localPosition = v33;
				go.transform.localScale = Vector3.one;
			}
		}
	}
	void shengcheng (Vector2 mid ,int bid,int yida)
	{
		int zhandou = 1;
		// The tile made while the counter is 1 gets guankatupian3. Otherwise columns with mid.x =
		// 3, 7, ... use guankatupian201 or 2, and the rest use 101 or 1, taking the first of each
		// pair when yida is 0.
		if (i == zhandou) {
						tu = Instantiate (guankatupian3)as GameObject;
				}else if ((mid.x +1)%4==0)
		{
				if (yida == 0)
					{
						tu = Instantiate (guankatupian201)as GameObject;
					}else 
				{
						tu = Instantiate (guankatupian2)as GameObject;
				}
			
				}else 
		{
				if (yida == 0)
				{
					tu = Instantiate (guankatupian101)as GameObject;
				}else 
				{
					tu = Instantiate (guankatupian1)as GameObject;
				}
				}
	
		// Codes 1, 2 and 5 attach a coin icon, 3 an item and 4 a chest; -1 attaches nothing new.
		switch (bid) {
				
		case -1:
			break;
		case 1:
			fujiatu = Instantiate (jinbi)as GameObject;
			break;
		case 2:
			fujiatu = Instantiate (jinbi)as GameObject;
			break;
		case 3:
			fujiatu = Instantiate (daoju)as GameObject;
			break;
		case 4:
			fujiatu = Instantiate (baoxiang)as GameObject;
			break;
		case 5:
			fujiatu = Instantiate (jinbi)as GameObject;
			break;
		}
		tu.transform.parent =transform ;
		// Columns are 150 units apart and rows 50, so mid (3, 2) places the tile at (50, 100).
		tu.transform.localPosition = new Vector3 (mid.x* 150-400,mid.y*50 ,0);
		tu.transform.localScale =Vector3.one ;
		tu.name = i.ToString ();
		i=i+1;
		fujiatu.transform.parent = tu.transform;
		fujiatu.transform.localPosition =new Vector3(0,-40,0);
		fujiatu.transform.localScale =Vector3.one ;		
		GameObject lable4 = Instantiate 	(lable)as GameObject;
		dijiguan.Clear ();
		gang = 0;
		lable4.transform.parent = tu.transform;
		lable4.transform.localPosition = new Vector3 (0,20,0);
		lable4.transform.localScale = Vector3.one;
		guankajihe.Add(tu);
	
		
	}
}
