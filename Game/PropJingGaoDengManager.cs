/*
 * Gathers the PropJingGaoDeng of each direct child. When any watched activeIf object is disabled,
 * it unsubscribes from and disables all watched objects, then opens every light, so this happens
 * once.
 */
using UnityEngine;
using System.Collections.Generic;
public class PropJingGaoDengManager : MonoBehaviour {

    public GameObject[] activeIf;
    public  List<PropJingGaoDeng> deng;
	// Use this for initialization
	void Awake () {
        for (int i = 0; i < transform.childCount; i++)
        {
            deng.Add(transform.GetChild(i).GetComponent<PropJingGaoDeng>());
        }
        for (int i = 0; i < activeIf.Length; i++)
        {
            MEventListener.Get(activeIf[i]).mDisable += OnActiveCallback;
        }
	}
    private void OnActiveCallback()
    {
        for (int i = 0; i < activeIf.Length; i++)
        {
            MEventListener.Get(activeIf[i]).mDisable -= OnActiveCallback;
            activeIf[i].SetActive(false);
        }
        for (int i = 0; i < deng.Count; i++)
        {
            deng[i].Open();
        }
    }
}
