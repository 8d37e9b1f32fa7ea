/*
 * Shows the effect object on the main hero's targetEnemy and keeps it there. Each frame it hides
 * the effect when that target is null or inactive, and shows it again once a live target appears.
 */
using UnityEngine;

/// <summary>
/// 怪物身上锁定目标金黄色效果
/// </summary>
public class TargetEnemyEffect : MonoBehaviour {

    public GameObject effect;

	// Use this for initialization
	void Start () {
        effect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

        if (HeroManager.Instance.mainHero == null)
        {
            return;

        }

        if (effect.activeSelf)
        {
            if (HeroManager.Instance.mainHero.targetEnemy == null || !HeroManager.Instance.mainHero.targetEnemy.gameObject.activeSelf)
            {
                effect.SetActive(false);
            }
            else
            {
                effect.transform.position = HeroManager.Instance.mainHero.targetEnemy.position;
            }
        }
        else
        {
            // On the frame it is switched on the effect keeps its old position; the following
            // frame moves it to the target.
            if (HeroManager.Instance.mainHero.targetEnemy != null && HeroManager.Instance.mainHero.targetEnemy.gameObject.activeSelf)
            {
                effect.SetActive(true);
            }
        }	


	}
}
