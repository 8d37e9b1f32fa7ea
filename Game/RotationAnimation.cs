using UnityEngine;

/// <summary>
/// Turns the object about axis at speed degrees a second of game time (AI.cs picks the direction
/// of the turn through the sign of axis).
/// </summary>
public class RotationAnimation : MonoBehaviour
{
	public Vector3 axis = Vector3.up;
	public float speed = 90f;

	void Update()
	{
		transform.Rotate(axis * (speed * Time.deltaTime));
	}
}
