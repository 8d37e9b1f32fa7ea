/*
 * Empty component that requires a StraightBulletManager on its object.
 */
using UnityEngine;
using LitJson;

[RequireComponent(typeof(StraightBulletManager))]
public class Hero_Second : MonoBehaviour {
	public Hero_Second(){}
}
