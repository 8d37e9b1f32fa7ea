/*
 * Positions and shows the menu tank model for each screen, and turns the tank camera off while
 * other UI is registered. Each Set method calls EnableTank, moves the tank root and sets the
 * orthographic size to 4. AddUI and RemoveUI track a list of open panels: the camera is switched
 * off when one is added and back on once the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
public class Tank2DModelManager : MonoBehaviour {

	private static Tank2DModelManager instance;
	public static Tank2DModelManager Instance
	{
		get
		{
			return instance;
		}
	}
	public RaceTank[] tankList;
	public GameObject tanks;
	public Camera tankCamera;
	
	List<GameObject> uiList=new List<GameObject>();

    void Awake()
    {
        if ((instance != null) && (instance != this))
        {
            // On a duplicate only this component is destroyed, not its GameObject.
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

	public void PlayUpLevelEffect()
	{
		Instantiate(Resources.Load("Effect_UI/shengji"),tanks.transform.position,tanks.transform.rotation);
	}

    public void EnableTank()
    {
		if( !MenuSceneUIManager.Instance )
			return;
        // The tank stays hidden while the shop or the loading screen is open. The callers'
        // position and camera size are still applied.
        if (MenuSceneUIManager.Instance.shopGUI.activeSelf || Loading.Instance.gameObject.activeSelf)
        {
            return;
        }
        tanks.SetActive(true);

        for (int i = 0; i < tanks.transform.childCount; i++)
        {
            // Resets every child to the root's origin so that the root position set by the Set
            // methods alone places the model.
            tanks.transform.GetChild(i).transform.localPosition = Vector3.zero;
        }
    }

	public void SetTankFactroy()
	{
        EnableTank();
        tanks.transform.localPosition = new Vector3(-2.0f, 0.4f, 0);
		tankCamera.orthographicSize= 4f;
	}
	public void SetTankFactroy02()
	{
        EnableTank();
        tanks.transform.localPosition=new Vector3(-0.8f, 0.4f, 0);
		tankCamera.orthographicSize= 4f;
	}
	public void SetTankOpen()
	{
        EnableTank();
        tanks.transform.localPosition = new Vector3(0f, -1f, 0f);
		tankCamera.orthographicSize= 4f;
	}

    public void SetList()
    {
        EnableTank();
        tanks.transform.localPosition = new Vector3(3.7f, 0f, 0f);
        tankCamera.orthographicSize = 4f;
    }

    public void SetHideTank()
    {
        if (tanks)
        {
            tanks.SetActive(false);
        }
    }

	public void AddUI(GameObject p_ui)
	{
		uiList.Add (p_ui);
		tankCamera.enabled = false;
	}

	public void RemoveUI(GameObject p_ui)
	{
		// Remove takes out one occurrence. Entries whose objects were destroyed compare equal to
		// null in Unity and are pruned on each call, so they cannot keep the camera off.
		uiList.Remove (p_ui);
		for ( int i = uiList.Count - 1; i >= 0; i -- )
		{
			if( uiList[i] == null )
				uiList.RemoveAt(i);
		}
		if( uiList.Count <= 0 )
			tankCamera.enabled = true;
	}
}
