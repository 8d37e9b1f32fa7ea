/*
 * Quit confirmation: while the dialog is shown the tanks object is hidden. Yes exits the
 * application, and No deactivates the dialog, which shows the tanks again through OnDisable.
 */
using UnityEngine;

public class UIQuit : MonoBehaviour
{
    public GameObject tanks;

    public GameObject buttonYes;
    public GameObject buttonNo;

    void Awake()
    {
        UIEventListener.Get(buttonYes).onClick = OnYes;
        UIEventListener.Get(buttonNo).onClick = OnNo;
    }

    void OnEnable()
    {
        tanks.SetActive(false);
    }

    void OnDisable()
    {
        tanks.SetActive(true);
    }

    void OnYes(GameObject _button)
    {
        Application.Quit();
    }

    void OnNo(GameObject _button)
    {
        gameObject.SetActive(false);
    }

}
