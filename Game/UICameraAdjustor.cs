using UnityEngine;

/// <summary>
/// Enlarges the orthographic size only when the screen is narrower than the 960x640 reference.
/// </summary>
public class UICameraAdjustor : MonoBehaviour {


	float device_width;
	float device_height;


	float standard_width = 960;
	float standard_height = 640;

	public Camera m_camera;

	// Use this for initialization
	void Awake () {
		device_width = Screen.width;
		device_height = Screen.height;
		SetCameraSize();
	}

	/// <summary>
	/// Sets the size of the camera by the screen aspect ratio.
	/// </summary>
	private void SetCameraSize()
	{

		float k=0;
		float xk1 = standard_width/standard_height;
		float xk2 = device_width/device_height;
		if(xk2 < xk1)
		{
			// Example: 960x640 is 1.5 and 1024x768 is 1.333, so k = 1.125. Wider screens keep the
			// camera's set size.
			k = xk1 / xk2;
			m_camera.orthographicSize = k;
		}
	}

}
