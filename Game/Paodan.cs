/*
 * Start pitches this object 90 degrees and doubles its scale; each frame it moves 5 units per
 * second until its height reaches 0, then removes itself and leaves an explosion effect. Within 1
 * unit of the main hero it takes 10000 HP from the hero each frame.
 */
using UnityEngine;

public class Paodan : MonoBehaviour {
	// Use this for initialization
	void Start () {

        transform.rotation= Quaternion.Euler(new Vector3(90f, 0f, 0f));
        transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position.y <= 0)
        {
            Destroy(this.gameObject);
            Instantiate(Resources.Load("bombEffect/bztx013"), transform.position, Quaternion.identity);
        }
        else
        {
            transform.Translate(transform.up * Time.deltaTime * 5);
        }

        if (HeroManager.Instance.mainHero)
        {
            if (Vector3.Distance(HeroManager.Instance.mainHero.transform.position, transform.position) < 1)
            {
                HeroManager.Instance.mainHero.Hp -= 10000;
            }
        }

	}
}
