/*
 * Shows a timed intro prompt before a level starts, then hides itself and starts the game.
 * Enabling the object hides every part, sets the label, and starts the Display coroutine, which
 * reveals the background and, for box levels in infinite mode, the box art. After the final wait
 * the coroutine deactivates the object and calls StartGame. SetDisplay is the outside entry point:
 * it sets the text and enables the object, which runs this same sequence.
 */
using UnityEngine;
using System.Collections;

public class UIInfiniteStartPrompt : MonoBehaviour 
{
    private static UIInfiniteStartPrompt instance;
    public static UIInfiniteStartPrompt Instance
    {
        get
        {
            return instance;
        }
    }
    
    [HideInInspector()]
    public UILabel aboutLevel;
    public GameObject passPrompt;
        
    public GameObject bg;
    public GameObject bgOfBox;
    public GameObject box;
    void Awake()
    {
        // A duplicate removes only this component, not its GameObject, and returns so the static
        // stays on the first instance.
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        else
        {
            instance = this;
        }
    }
        
    void OnEnable()
    {
        // Every part is hidden first so that each time the prompt is enabled, it replays the
        // reveal from a blank state.
        passPrompt.SetActive(false);
        
        bg.SetActive(false);
        bgOfBox.SetActive(false);
        box.SetActive(false);
        
        // The coroutine's first step runs at once, so bg is shown before the label is set below.
        StartCoroutine("Display");
        aboutLevel.fontSize = 55;
        // In infinite mode this replaces any title passed to SetDisplay with the level intro,
        // because OnEnable runs inside SetDisplay's SetActive call.
        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            aboutLevel.text = God.Instance.challengeLevelM.levelIntro;
        }
    }
    
    public void SetDisplay( string p_title )
    {
        aboutLevel.text = p_title;
        gameObject.SetActive(true);
    }
    
    /// <summary>
    /// A box level waits 0.5 + 0.2 + 1 = 1.7 seconds before starting the game; any other level
    /// waits 1 second.
    /// </summary>
    private IEnumerator Display()
    {
        bg.SetActive(true);
        if (God.Instance.levelDataM.curKind == LevelKind.infiniteLevel)
        {
            if (God.Instance.challengeLevelM.IsBoxLevel())
            {
                yield return new WaitForSeconds(0.5f);
                bgOfBox.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                box.SetActive(true);
            }
        }
        
        yield return new WaitForSeconds(1f);
        
        // StartGame still runs after the object is deactivated, because the coroutine keeps
        // executing until its next yield and none follows.
        gameObject.SetActive(false);
        GameingDataSystem.Instance.StartGame();
    }
}
