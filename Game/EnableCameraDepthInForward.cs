/*
 * Gives the attached camera a depth texture at start.
 */
using UnityEngine;
[RequireComponent (typeof (Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        Set();
    }

    void Set()
    {
        // Only None is replaced, so any depth mode already set is kept.
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
        {
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
