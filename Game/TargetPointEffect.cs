using UnityEngine;

public class TargetPointEffect : MonoBehaviour {

    static TargetPointEffect instance;
    Transform mTransform;
    GameObject effect;

    public static TargetPointEffect Instance { get { return instance; } }
    void Awake()
    {
        instance = this;

        mTransform = transform;
        effect = mTransform.GetChild(0).gameObject;
        // Assigns the singleton, then hides the marker child; SetPosition turns the child on
        // when a target point is shown.
        effect.SetActive(false);
	}

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="_point"></param>
    public void SetPosition(Vector3 _point)
    {
        if (!effect.activeSelf)
        {
            effect.gameObject.SetActive(true);
        }

        // Keeps the marker's own height; only x and z follow the tapped point.
        mTransform.position = new Vector3(_point.x, mTransform.position.y, _point.z);
    }
}
