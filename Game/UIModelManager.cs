/*
 * Unity component whose Start and Update hooks are empty.
 */
using UnityEngine;


public class UIModelManager : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
