/*
 * Hides all three variant objects on Awake, then shows one picked at random. Integer Random.Range
 * excludes 3, so 0, 1 and 2 are equally likely, and an unassigned slot leaves nothing shown.
 */
using UnityEngine;

public class PropCut : MonoBehaviour {

    public GameObject kind00;
    public GameObject kind01;
    public GameObject kind02;
	// Use this for initialization
	void Awake () {
        if(kind00)
            kind00.SetActive(false);
        if(kind01)
            kind01.SetActive(false);
        if(kind02)
            kind02.SetActive(false);
        switch (Random.Range(0, 3))
        {
            case 0:
                if(kind00)
                    kind00.SetActive(true);break;
            case 1:
                if(kind01)
                    kind01.SetActive(true);break;
            case 2:
                if(kind02)
                    kind02.SetActive(true);break;
            default:break;
        }

	}
	


}
