/*
 * Slides seven logo objects into place in a staggered sequence. Awake pushes each one back 30
 * units on z, and Come starts the coroutine that moves each object to the targetPoints entry at
 * the same index over one second.
 */
using UnityEngine;
using System.Collections;

public class UILogoTank : MonoBehaviour {

    public GameObject[] targetObjects;
    public Transform[] targetPoints;
    void Awake()
    {
        for (int i = 0; i < targetObjects.Length; i++)
        {
            Vector3 p_pos = targetObjects[i].transform.position;
            targetObjects[i].transform.position = new Vector3(p_pos.x, p_pos.y, p_pos.z - 30);
        }
    }
    public void Come()
    {
        StartCoroutine(TankCome());
    }
    /// <summary>
    /// Moves index 2 first, then 1 and 3, then 0 and 4, then 5 and 6, each wave 0.1 seconds after
    /// the one before; both arrays need at least seven entries.
    /// </summary>
    IEnumerator TankCome()
    {
        iTween.MoveTo(targetObjects[2], targetPoints[2].position, 1);
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(targetObjects[1], targetPoints[1].position, 1);
        iTween.MoveTo(targetObjects[3], targetPoints[3].position, 1);
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(targetObjects[0], targetPoints[0].position, 1);
        iTween.MoveTo(targetObjects[4], targetPoints[4].position, 1);
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(targetObjects[5], targetPoints[5].position, 1);
        iTween.MoveTo(targetObjects[6], targetPoints[6].position, 1);
    }
}
