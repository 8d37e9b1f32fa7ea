/*
 * Moves the bullet along its own forward axis at the inherited speed every frame once the object
 * is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(StraightBulletManager))]
public class BaoLie_Bullet : Bullet {
	public GameObject bullet;
	public Transform bulletPoint01;
	public Transform bulletPoint02;
	public Transform bulletPoint03;
	public Transform bulletPoint04;

	private bool move = false;

	private Transform myTransform;

	void Awake() {
		myTransform = transform;
	}

	void OnEnable() {
		if (myTransform == null) {
			myTransform = transform;
		}

		// Enabling starts movement, so a reused bullet moves again after being re-enabled.
		move = true;
	}

	// Update is called once per frame
	void Update () {
		if (move) {
			// Translate uses local space by default, and deltaTime makes speed units per second.
			myTransform.Translate (Vector3.forward * speed * Time.deltaTime);
		}
	}
}
