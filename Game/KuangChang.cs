/*
 * Runs a station the hero works by standing in rangeObject's trigger. Entering shows a progress
 * bar and plays Working; leaving hides the bar and stops the animation. Update fills the bar over
 * time seconds of play. At full it hides the site, plays EndWork and reports target101 to
 * GameManager.
 */
using UnityEngine;

public class KuangChang : MonoBehaviour {
    public UISprite bar;
    public GameObject rangeObject;
    public Animation ani;
    public GameObject kuangshi;
    Transform mTransform;
    public Animation aniAngle;

    /*采矿或者制作时间 5s*/
    public float time = 5;
    string working = "Working";
    string EndWork = "EndWork";

    // Use this for initialization
    void Start () {
        bar.fillAmount = 0;
        bar.gameObject.SetActive(false);

        mTransform = transform;

        MEventListener.Get(rangeObject).mTriggerEnter = OnRangeEnter;
        MEventListener.Get(rangeObject).mTriggerExit = OnRangeExit;

        // Plays that clip at one fifth of normal speed.
        aniAngle["Take 001"].speed = 0.2f;

        // Registers the target only when a GameManager exists. The completion report uses the same
        // check.
        if (GameManager.Instance) {
            GameManager.Instance.SetObjTotalCount("target101");
        }
    }

    // Update is called once per frame
    void Update () {
        if (bar.gameObject.activeSelf) {
            if ( GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing )
            {  
                // With time = 5 the bar gains 0.2 per second and fills after 5 s of play. Leaving
                // does not reset fillAmount, so progress resumes when the hero returns.
                bar.fillAmount += (1 / time) * Time.deltaTime;  
  
                if (bar.fillAmount >= 1)  
                {  
                    // With aniAngle's object inactive, both range handlers return early. The bar
                    // can then no longer be shown again through them.
                    aniAngle.gameObject.SetActive(false);  
                    bar.gameObject.SetActive(false);  
                    kuangshi.SetActive(false);  
                    ani.Play(EndWork);

                    if (GameManager.Instance) {
                    	GameManager.Instance.SetObjStatistics("target101", transform.position);
                	}
                }
            }
        }

    }

    void OnRangeEnter(Collider _other)  
    {  
        if (!aniAngle.gameObject.activeSelf)  
        {  
            return;  
        }  
  
        if (_other.CompareTag("Hero"))  
        {  
            bar.gameObject.SetActive(true);  
            ani.Play(working);  
        }  
    }  
  
    void OnRangeExit(Collider _other)  
    {  
        if (!aniAngle.gameObject.activeSelf)  
        {  
            return;  
        }  
  
        if (_other.CompareTag("Hero"))  
        {  
            bar.gameObject.SetActive(false);  
            ani.Stop();  
        }  
    }  
}
