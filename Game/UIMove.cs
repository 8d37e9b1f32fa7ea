/*
 * Keeps left and right button references and a speed, and can translate its own transform by a
 * given step; the Unity hooks, OnLeft and OnRight are empty.
 */
using UnityEngine;


public class UIMove : MonoBehaviour
{
    Transform myTransform;
    public GameObject buttonLeft;
    public GameObject buttonRight;
    public float speed = 5;

    void Awake()
    {
        myTransform = transform;
    }

    void OnEnable()
    {
    }

    void Start()
    {
    }


    void Update()
    {
    }

    void OnLeft()
    {
    }

    void OnRight()
    {
    }

    /// <summary>
    /// RightMove moves along -x and LeftMove along +x; Translate defaults to self space, so the
    /// step follows the object's rotation.
    /// </summary>
    void RightMove(float _speed)
    {
        myTransform.Translate(Vector3.left * _speed);
    }
    void LeftMove(float _speed)
    {
        myTransform.Translate(Vector3.right * _speed);
    }
}
