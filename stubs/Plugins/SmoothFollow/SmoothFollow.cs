// Stand-in for Unity Standard Assets' SmoothFollow camera script: each frame the camera is put distance behind
// and height above its target, turning toward the target's heading by rotationDamping per second, and looks
// at the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float rotationDamping = 3f;

	void Update()
	{
		if (target == null) return;
		float wanted = target.rotation.eulerAngles.y;
		float current = transform.rotation.eulerAngles.y;
		float delta = ((wanted - current) % 360f + 540f) % 360f - 180f; // shortest turn, -180..180
		float t = rotationDamping * Time.deltaTime;
		float yaw = (current + delta * (t > 1f ? 1f : t)) * Mathf.PI / 180f;
		Vector3 back = new Vector3((float)System.Math.Sin(yaw), 0f, (float)System.Math.Cos(yaw)) * distance;
		Vector3 pos = target.position - back;
		pos.y = target.position.y + height;
		transform.position = pos;
		transform.LookAt(target);
	}
}
