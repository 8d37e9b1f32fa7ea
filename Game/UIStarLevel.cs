/*
 * Shows a star rating on a set of star objects whose GameObject names are zero-based indices
 * parsed as ints. In normal mode earned stars get "Star1" and the rest "Star2". With _hide set,
 * only the earned stars stay active, and they are re-centred 18 units apart.
 */
using UnityEngine;

public class UIStarLevel : MonoBehaviour {
		public GameObject[] stars;
		public bool _hide;
		void OnEnable()
		{
	
		}

		public void SetStarLevel(int _level)
		{
				if(!_hide){
				for (int i=0;i<stars.Length;i++ ) {
					if(int.Parse(stars[i].name) < _level)
					{
						stars[i].GetComponent<UISprite>().spriteName = "Star1";
					}
					else
					{
						stars[i].GetComponent<UISprite>().spriteName = "Star2";
					}
				
				}
			}else{
					for (int i=0;i<stars.Length;i++ ) {
							if(int.Parse(stars[i].name) < _level){
									stars[i].SetActive(true);
									stars[i].GetComponent<UISprite>().spriteName = "star_Level";
									stars[i].GetComponent<UISprite>().MakePixelPerfect();
									if((_level%2)==0)
									{
											// For an even level such as 2, the offset is (2−1)×−9
											// = −9, so the stars sit at −9 and 9. For an odd level
											// such as 3, (3−1)/2×−18 = −18, giving −18, 0 and 18.
											stars[i].transform.localPosition = new Vector3((_level-1)*-9+int.Parse(stars[i].name)*18,0f,0f);
									}else
									{
											stars[i].transform.localPosition = new Vector3((_level-1)/2*-18+int.Parse(stars[i].name)*18,0f,0f);
									}
							}else{
									stars[i].SetActive(false);
							}
					}
			}
		}
}
