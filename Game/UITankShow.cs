using UnityEngine;

public class UITankShow : MonoBehaviour {
    public float mySpeed = 10.0f;
    void OnEnable() {

    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Degrees per second about the local up axis, scaled by frame time so the spin rate does
        // not depend on frame rate.
        transform.Rotate(Vector3.up * mySpeed * Time.deltaTime);
	}
}
