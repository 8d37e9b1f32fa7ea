/*
 * Places a sphere trigger of radius buildRange on buildRangeCollider and shows the hidden
 * buildTarget when an object tagged "Hero" enters it. Leaving the range changes nothing.
 */
using UnityEngine;

public class BuildCreater : MonoBehaviour
{
   
   public GameObject buildTarget;
  public  GameObject buildRangeCollider;
    public float buildTime;
    public float HideTime;
    private float buildRange = 3;
	// Use this for initialization
	void Start () {
		// The prefab's own collider radius is replaced here, so buildRange (3) is the radius
		// actually used.
		buildRangeCollider.GetComponent<SphereCollider>().radius = buildRange;
		MEventListener.Get(buildRangeCollider).mTriggerEnter += EnterBuildRange;
		MEventListener.Get(buildRangeCollider).mTriggerExit += ExitBuildRange;
		buildTarget.SetActive(false);
	}

	private void EnterBuildRange(Collider p_collider)
	{
		if (p_collider.CompareTag("Hero")) {
			buildTarget.SetActive(true);
		}
	}
	private void ExitBuildRange(Collider p_collider)
	{
		if (p_collider.CompareTag("Hero")) {
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
