/*
 * Notice panel that lists notice entries from the config JSON and shows each entry either as an
 * image or as scrolling text. When the config's updateIndex is newer than the stored
 * NoticeVersion, each entry's picture is downloaded in turn. The downloads are chained through
 * LoadImageFinish_1 to _5; each handler saves a PNG to its ImagePath slot before requesting the
 * next picture. LoadAllImageFinish then builds one button per entry, stores the new version and
 * shows the first entry. Each button is named by its index so that BtItemCallback can find its
 * entry.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UIGongGao : MonoBehaviour {
	
	public GameObject btGo;
	public UITextList fontLabel;
	public GameObject button;
	public Transform parantTransform;
	private int _displayIndex;
	public UITexture textures;
	private LitJson.JsonData gonggaoData;
	private Texture2D newTexture;
	private LitJson.JsonData _gongGaoInfo;
	/// <summary>
	/// Holds up to five local image paths, one per download step; pictures for entries past index 4
	/// are never fetched.
	/// </summary>
	private string[] ImagePath = new string[5];
	void Awake() {
		Debuger.Log (Application.persistentDataPath);
	}
	
	private void BtGoSeeSeeCallback(GameObject p_bt) {
		MenuSceneUIManager.Instance.mainGUI.SetActive(false);
		MenuSceneUIManager.Instance.setGUI.SetActive(false);
		gameObject.SetActive(false);
		UIMananger.Instance.InstantiateUI(GameUI.ActiveCenter).GetComponent<UIActive_TE>().Init(false);
	}
	
	void OnEnable(){	
		OnAffirmCallback(this.gameObject);
	}
	
	private void RefreshInfo() {
		GetNoticeFinish(UserData.Instance.AllConfig);
	}

	private void GetNoticeFinish(LitJson.JsonData _jd){
		_gongGaoInfo = _jd;
		gonggaoData = _jd["data"]["content"];
		// Example: a stored version of 3 and an updateIndex of 4 start the downloads, while an
		// updateIndex of 3 goes straight to building the list from images already saved.
		if(Global.Instance.NoticeVersion < (int)_gongGaoInfo["data"]["updateIndex"]){
			print(_gongGaoInfo["data"]["content"][0]["tankSystem_show_picUrl"].ToString());
			ServerManager.Instance.HTTP_ConnectionServer(_gongGaoInfo["data"]["content"][0]["tankSystem_show_picUrl"].ToString(), LoadImageFinish_1, string.Empty, string.Empty);


		}else {
			LoadAllImageFinish ();
		}
	}
	
	IEnumerator LoadLocalImage(string _path ,UITexture texture)
	{
		string filePath ="file:///" +_path; 
		Debuger.Log("getting local image:" + filePath);
		WWW www = new WWW(filePath);
		yield return www;
		texture.mainTexture = www.texture; 
		texture.MakePixelPerfect();
	}

	void LoadImageFinish_1(Texture _text, string p_path, string p_tag) {
		Debuger.Log("图片01下载成功");
		newTexture = (_text as Texture2D);
		byte[] bytes = newTexture.EncodeToPNG();
		print(ImagePath[0] as string);
		try{
			File.WriteAllBytes(ImagePath[0], bytes);
		}catch(IOException e){ 
			Debuger.Log("SaveImage__"+e);
		}
		
		// Each step requests the next entry's picture only if the content array has that many
		// entries; with 2 entries, the chain ends in LoadImageFinish_2.
		if (_gongGaoInfo["data"]["content"].Count > 1) {
		ServerManager.Instance.HTTP_ConnectionServer(_gongGaoInfo["data"]["content"][1]["tankSystem_show_picUrl"].ToString(), LoadImageFinish_2, string.Empty, string.Empty);
		}else {
			LoadAllImageFinish ();
		}
	}
	void LoadImageFinish_2(Texture _text, string p_path, string p_tag) {
		Debuger.Log("图片02下载成功");
		newTexture = (_text as Texture2D);
		byte[] bytes = newTexture.EncodeToPNG();
		File.WriteAllBytes(ImagePath[1], bytes);
		if (_gongGaoInfo["data"]["content"].Count > 2) {
		ServerManager.Instance.HTTP_ConnectionServer(_gongGaoInfo["data"]["content"][2]["tankSystem_show_picUrl"].ToString(), LoadImageFinish_3, string.Empty, string.Empty);
		}else {
			LoadAllImageFinish ();
		}
	}
	void LoadImageFinish_3(Texture _text, string p_path, string p_tag) {
		Debuger.Log("图片03下载成功");
		newTexture = (_text as Texture2D);
		byte[] bytes = newTexture.EncodeToPNG();
		File.WriteAllBytes(ImagePath[2], bytes);
		if (_gongGaoInfo["data"]["content"].Count > 3) {
		ServerManager.Instance.HTTP_ConnectionServer(_gongGaoInfo["data"]["content"][3]["tankSystem_show_picUrl"].ToString(), LoadImageFinish_4, string.Empty, string.Empty);
		}else {
			LoadAllImageFinish ();
		}
	}
	void LoadImageFinish_4(Texture _text, string p_path, string p_tag) {
		Debuger.Log("图片04下载成功");
		newTexture = (_text as Texture2D);
		byte[] bytes = newTexture.EncodeToPNG();
		File.WriteAllBytes(ImagePath[3], bytes);
		if (_gongGaoInfo["data"]["content"].Count > 4) {
		ServerManager.Instance.HTTP_ConnectionServer(_gongGaoInfo["data"]["content"][4]["tankSystem_show_picUrl"].ToString(), LoadImageFinish_5, string.Empty, string.Empty);
		}else {
			LoadAllImageFinish ();
		}
	}
	void LoadImageFinish_5(Texture _text, string p_path, string p_tag) {		
		Debuger.Log("图片05下载成功");
		newTexture = (_text as Texture2D);
		byte[] bytes = newTexture.EncodeToPNG();
		File.WriteAllBytes(ImagePath[4], bytes);
		LoadAllImageFinish ();
	}
	private void LoadAllImageFinish(){
		// Buttons are added under parantTransform. Its parent must carry a UIScrollView and it
		// must carry a UIGrid itself.
		for(int i =0; i<_gongGaoInfo["data"]["content"].Count;i++){
			GameObject btDifficultNormal = NGUITools.AddChild(parantTransform.gameObject, Resources.Load("GUI/ItemPrefabOfGongGaoButton") as GameObject);
			btDifficultNormal.name = i.ToString();
			btDifficultNormal.transform.FindChild("LabelTitle").GetComponent<UILabel>().text = _gongGaoInfo["data"]["content"][i]["labelTag"].ToString();
			UIEventListener.Get(btDifficultNormal).onClick = BtItemCallback;
		}
		parantTransform.parent.GetComponent<UIScrollView>().ResetPosition();
		parantTransform.GetComponent<UIGrid>().Reposition();
		
		textures.gameObject.SetActive(true);
		
		// The version is stored only here, at the end of the chain, so the downloads run again
		// next time if this point is never reached.
		Global.Instance.NoticeVersion = (int)_gongGaoInfo["data"]["updateIndex"];	
		
		// A showType of "1" shows the entry as an image; any other value shows its text, with the
		// scroll bar reset to the top.
		if (_gongGaoInfo["data"]["content"][0]["showType"].ToString()=="1") {
			StartCoroutine(LoadLocalImage(ImagePath[0],textures));
		}else {
			fontLabel.gameObject.SetActive(true);
			fontLabel.Clear();
			fontLabel.Add(_gongGaoInfo["data"]["content"][0]["tankSystem_show_text"].ToString());
			fontLabel.scrollBar.value = 0;
		}
			button.SetActive(true);
	}
	
	private void BtItemCallback(GameObject p_bt) 
	{
		// The button's name holds the entry index assigned when the list was built.
		int count = int.Parse(p_bt.name);
		textures.gameObject.SetActive(false);
		fontLabel.gameObject.SetActive(false);
		if (_gongGaoInfo["data"]["content"][count]["showType"].ToString()=="1") {
			// An image entry past the five stored paths leaves both views hidden.
			if (count < ImagePath.Length) {
				textures.gameObject.SetActive(true);
				StartCoroutine(LoadLocalImage(ImagePath[count],textures));
			}
		}else {
			fontLabel.gameObject.SetActive(true);
			fontLabel.Clear();
			fontLabel.Add(_gongGaoInfo["data"]["content"][count]["tankSystem_show_text"].ToString());
			fontLabel.scrollBar.value = 0;
		}
	}
	
	private void OnAffirmCallback(GameObject _button) {
		gameObject.SetActive(false);
		MenuSceneUIManager.Instance.mainGUI.SetActive(true);
	}
}
