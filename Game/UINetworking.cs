/*
 * A panel that hides the object tagged UIModelCamera while it is enabled and shows it again when
 * disabled. Open and Close toggle the panel, and Awake stores a static instance.
 */
using UnityEngine;


public class UINetworking : MonoBehaviour
{
    static UINetworking instance;

    public static UINetworking Instance
    {
        get
        {
            return instance;
        }
    }


    void Awake()
    {
        instance = this;
    }


    public GameObject tanks;

    void OnEnable()
    {
        // The tagged object is looked up lazily and kept, because FindGameObjectWithTag cannot
        // find it again once it is inactive.
        if (tanks == null)
            tanks = GameObject.FindGameObjectWithTag("UIModelCamera");

        if (tanks)
        {
            tanks.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (tanks == null)
            tanks = GameObject.FindGameObjectWithTag("UIModelCamera");

        if (tanks)
        {
            tanks.SetActive(true);
        }
    }

    public void Open()
    {
        if (gameObject)
        {
            gameObject.SetActive(true);
        }
    }

    public void Close()
    {
        if (gameObject)
        {
            gameObject.SetActive(false);
        }
    }
}
