/*
 * Grows an effect to about double size in place, then flies it toward targetPoint; on arrival it
 * hides itself and spawns a copy of star where it stopped.
 */
using UnityEngine;

public class LightingMove : MonoBehaviour {

	public Transform targetPoint;
	public GameObject star;

	private Transform myTransform;
	private bool move;
	private Vector3 direction = Vector3.zero;
	private float speed = 1.5f;
	private float scaleSpeed = 4;

	void Awake () {
		myTransform = transform;
	}
	
	void OnEnable () {

		// The target is flattened to this object's own z, so the flight and the arrival check stay
		// in one plane.
		direction = new Vector3(targetPoint.position.x,targetPoint.position.y,myTransform.position.z) - myTransform.position;

		myTransform.localScale = new Vector3(1,1,1);
		move = false;
	}

	void Start () {
	
	}

	void Update () {
		if (move)
		{
			myTransform.Translate(direction.normalized * speed * Time.deltaTime);
			if (Vector3.Distance(myTransform.position,new Vector3(targetPoint.position.x,targetPoint.position.y,myTransform.position.z)) < speed * Time.deltaTime)
			{
				NGUITools.SetActive(gameObject, false);
				Instantiate(star, myTransform.position, Quaternion.identity);
			}
		}

		// Scale grows by 4 per second from 1, so x passes 2 after about 0.25 s and the flight
		// starts. After that growth stops, and arrival counts once the remaining distance is under
		// one frame's step.
		if (myTransform.localScale.x <= 2)
		{
			myTransform.localScale += new Vector3(scaleSpeed * Time.deltaTime,scaleSpeed * Time.deltaTime,scaleSpeed * Time.deltaTime);
		}else if (!move)
		{
			move = true;
		}
	}
}
