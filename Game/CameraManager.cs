/*
 * Sets the follow camera's target, height, distance and rotation damping every frame from
 * GameManager settings and the game state.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public SmoothFollow followCamera;
	
	void Update()
	{
		// In the Windows editor the settings are copied every frame, so values edited on
		// GameManager show at once.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			followCamera.height = GameManager.Instance.cameraHeight;
			followCamera.distance = GameManager.Instance.cameraDistance;
			followCamera.rotationDamping = GameManager.Instance.cameraRotDamping;
		}
		
		//主城boss.
		if( Home.Instance && Home.Instance.Hp <=0 ) {
			followCamera.target = Home.Instance.transform;
		}
		
		if( GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing ) {
			
			if( HeroManager.Instance.mainHero ) {
				followCamera.target = HeroManager.Instance.mainHero.transform;
				followCamera.height = GameManager.Instance.cameraHeight;
				followCamera.distance = GameManager.Instance.cameraDistance;
				followCamera.rotationDamping = GameManager.Instance.cameraRotDamping;
			}
			
		} else {
			if( HeroManager.Instance.mainHero ) {
				// Outside Gameing, mLianJIing raises the camera to height 16. Otherwise height and
				// distance come from GameManager, with rotationDamping forced to 0.
				if( GameingDataSystem.Instance.mLianJIing ) {
					
					if(followCamera.height != 16 ) {
						followCamera.height = 16;
					}
				} else {
					if(followCamera.height != GameManager.Instance.cameraHeight || followCamera.distance != GameManager.Instance.cameraDistance || followCamera.rotationDamping != GameManager.Instance.cameraRotDamping ){
						followCamera.height = GameManager.Instance.cameraHeight;
						followCamera.distance = GameManager.Instance.cameraDistance;
						followCamera.rotationDamping = 0;
					}
				}
			}
			
		}
	}
}
