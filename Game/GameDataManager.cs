/*
 * Holds one GameData object stamped with the device identifier and stores it as serialized XML in
 * a file, placed under the project's data path in the editor and under the persistent data path in
 * a player.
 */
using UnityEngine;

public class GameDataManager : MonoBehaviour {
	public static GameDataManager Instance;
	public GameData gameData;

	private string dataFileName = "tankyWarData.dat";
	private XmlSaver xs = new XmlSaver();

	public void Awake(){
		Instance = this;
		gameData = new GameData();
		// Set before Load, because a loaded file replaces gameData only when its stored key equals
		// this one. Files saved on another device are ignored and the fresh defaults stay.
		gameData.key = SystemInfo.deviceUniqueIdentifier;
		Load ();
	}

	public void Save(){
		string saveFile = GetDataPath() + "/" + dataFileName;
		
		string aXMLString = xs.SerializeObject(gameData, typeof(GameData));
		xs.CreateXML(saveFile, aXMLString);
	}

	public void Load(){
		string saveFile = GetDataPath() + "/" + dataFileName;

		if(xs.hasFile(saveFile)){
			string oXMLIn = xs.LoadXML(saveFile);
			GameData gd = xs.DeserializeObject(oXMLIn, typeof(GameData)) as GameData;
			if(gd.key == gameData.key){
				gameData = gd;
			}
		} else{
			if(gameData != null){
				Save();
			}
		}
	}
	
	private static string GetDataPath()
	{
		if (Application.isEditor)
		{
			return Application.dataPath;
		}
		else
		{
			return Application.persistentDataPath;
		}
	}
}
