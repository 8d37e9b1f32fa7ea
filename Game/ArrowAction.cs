/*
 * Unity component that only holds two object references and two floats.
 */
using UnityEngine;

public class ArrowAction : MonoBehaviour 
{
	public GameObject arrow;
	public GameObject circul;
	public float m_movescale;
	public float m_basePosy;
}
