/*
 * A collectible task target. Both GameManager calls use the "target102" key and are skipped when
 * no GameManager exists. A Hero-tagged touch disables the collider, plays the clip and scales the
 * object up. It then reports the object's position and hides it 0.5 s later.
 */
using UnityEngine;

public class PropJingShi : MonoBehaviour {


    public AudioClip aclip;
    private BoxCollider mCollider;
    void Start()
    {
        mCollider = transform.GetComponent<BoxCollider>();
        //! 任务计数
        if (GameManager.Instance)
        {
            GameManager.Instance.SetObjTotalCount("target102");
        }
    }
    void OnTriggerEnter(Collider _other)
    {
        if (_other.CompareTag("Hero"))
        {
            Invoke("Hide", 0.5f);
            mCollider.enabled = false;
            AudioManager.Instance.Play(aclip, transform, false).Play();

            iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.5f);
            //! 任务计数
            if (GameManager.Instance)
            {
                GameManager.Instance.SetObjStatistics("target102", transform.position);
            }
            
        }
    }
    void Hide()
    {
        gameObject.SetActive(false);
    }
}
