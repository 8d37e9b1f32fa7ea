using UnityEngine;

public class AlphaSprite : MonoBehaviour
{
 	
	 float count = 0f;
	
	UISprite myUISprite;

 	
	 public float speedFade = 4f;
 	
	 // Use this for initialization
	 void Start ()
	 {
		 myUISprite = GetComponent<UISprite>();

	 }
 	
	 // Update is called once per frame
	 void Update ()
	 {
	
		// At speedFade 4, one full sine cycle takes about 1.57 seconds.
		count += speedFade * Time.deltaTime;
		
		myUISprite.color = new Color(1, 1, 1, Mathf.Sin(count)*1);
	 }

 
 }
