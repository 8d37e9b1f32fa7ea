/*
 * Tutorial arrow marker kept as a single instance that survives scene loads. It starts hidden, and
 * callers reveal and place it through Show and SetPosition.
 */
using UnityEngine;

public class TeachArrowScr : MonoBehaviour
{
    public GameObject[] target;
    public GameObject arrow;
    public GameObject circul;

    private static TeachArrowScr instance;
    public static TeachArrowScr Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);

        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }


    public void SetPosition(Vector3 pos)
    {
        gameObject.transform.localPosition = pos;
        // The arrow child is reset to a fixed offset under the marker each time it is placed.
        arrow.transform.localPosition = new Vector3(0, -19, 0);       
    }

    void Update()
    {
    }

}
