/*
 * Swaps between a box and a tieBox object. Start shows only the one that originalState names, or
 * neither for none. PropsManager calls OpenTieBox and later CloseTieBox for its timed effect.
 */
using UnityEngine;

public class PropTieQiao : MonoBehaviour
{
    public GameObject tieBox;
    public GameObject box;

    public State originalState = State.muBox;
    public enum State
    {
        none,
        muBox,
        tieBox
    }
    void Start()
    {
        switch(originalState)
        {
            case State.muBox:tieBox.SetActive(false);break;
            case State.tieBox:box.SetActive(false);break;
            case State.none:tieBox.SetActive(false);box.SetActive(false);break;
        }
    }

    public void OpenTieBox()
    {
        box.SetActive(false);
        tieBox.SetActive(true);
    }

    public void CloseTieBox()
    {
        tieBox.SetActive(false);
        box.SetActive(true);
    }
}
