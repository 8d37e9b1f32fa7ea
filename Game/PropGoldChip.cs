/*
 * On touch by a Hero-tagged collider, this disables its collider so it counts once, plays its clip
 * and grows to twice its size. It adds one gold chip to the game data and hides 0.5 s later.
 */
using UnityEngine;


/// <summary>
/// 吃到以后增加金币碎片计数
/// </summary>
public class PropGoldChip : MonoBehaviour {

    public AudioClip aclip;
    private BoxCollider mCollider;
    void Awake()
    {
        mCollider = transform.GetComponent<BoxCollider>();
    }
	void OnTriggerEnter(Collider _other)
    {
        if (_other.CompareTag("Hero"))
        {
            Invoke("Hide", 0.5f);
            mCollider.enabled = false;
            AudioManager.Instance.Play(aclip, transform, false).Play();

            iTween.ScaleTo(gameObject, new Vector3(2, 2, 2), 0.5f);
            GameingDataSystem.Instance.AddGoldChipCount();
        }
	}
    void Hide()
    {
        gameObject.SetActive(false);
    }
}
