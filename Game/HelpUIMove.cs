/*
 * Shows a horizontally sliding help panel with five pages, numbered 0 to 4. Swipes and the
 * left/right handlers change the current page index and move the target position by 1000 units per
 * page. Update then slides the panel toward that target each frame. PointReset marks the current
 * page's dot as selected and hides whichever arrow leads past the first or last page. The page
 * index and target position are kept when the object is disabled, so re-enabling it shows the page
 * where the user left off.
 */
using UnityEngine;

public class HelpUIMove : MonoBehaviour {
	
	public GameObject arrowLeft;
	public GameObject arrowRight;
	
	public UISprite point01;
	public UISprite point02;
	public UISprite point03;
	public UISprite point04;
	public UISprite point05;
	
	/// <summary>
	/// Set by the first drag event of a gesture and cleared on press or release, so each swipe
	/// turns at most one page.
	/// </summary>
	private bool isTouch;
	private Transform myTransform;
	/// <summary>
	/// Panel local position the slide moves toward; page n sits at x = -1000 * n when the panel
	/// starts at x = 0.
	/// </summary>
	private Vector3 targetPoint=Vector3.zero;
	
	/// <summary>
	/// Current page index; RightMove and LeftMove keep it between 0 and 4.
	/// </summary>
	private int curLevelAltas;
	
	#region vatious method about frame
	void Awake() {
		myTransform=transform;
	}
	
	void OnEnable() {
		// Returns before touching any sprite while Global.Instance is null.
		if(Global.Instance==null)return;
		PointReset();
		
		switch(curLevelAltas) {
		case 0:
			point01.spriteName="point_selecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_unselecte";
			break;
		case 1:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_selecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_unselecte";
			break;
		case 2:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_selecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_unselecte";
			break;
		case 3:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_selecte";
			point05.spriteName="point_unselecte";
			break;
		case 4:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_selecte";
			break;
		}
		
		point01.MakePixelPerfect();
		point02.MakePixelPerfect();
		point03.MakePixelPerfect();
		point04.MakePixelPerfect();
		point05.MakePixelPerfect();
		
	}

	void Start () {

	}
	#endregion

	
	//touch and drag the TouchShow
	void OnDrag(Vector2 _delta){
		
		// Dragging right (positive x) goes to the previous page and dragging left goes to the next
		// one. A delta between -0.5 and 0.5 still sets isTouch, so that gesture turns no page.
		if(isTouch==false){
			if(_delta.x>0.5f){
				if(curLevelAltas!=0){
					LeftMove();
				}
			}
			else if(_delta.x<-0.5f){
				RightMove();
			}
			isTouch=true;
		}

	}
	
	void OnPress(bool pressed){
		// Runs on both press and release, so the next gesture can turn a page again.
		isTouch=false;
	}
	
	void Update () {
		// Each frame covers 5*deltaTime of the remaining gap, easing out; at 60 fps that is about
		// 8% per frame. Movement stops once the panel is within 1 unit of the target.
		if(Vector3.Distance(myTransform.localPosition,targetPoint)>1){  
			myTransform.localPosition=Vector3.Lerp(myTransform.localPosition,targetPoint, 5*Time.deltaTime);
		}
	}
	
	void OnLeft() 
	{
		LeftMove();
	}
	
	void OnRight()
	{
		RightMove();
	}

	void RightMove()
	{
		if(curLevelAltas!=4)
		{
			curLevelAltas++;
			// Example: from page 0 with target x = 0, two right moves give page 2 and target x =
			// -2000.
			targetPoint=new Vector3(targetPoint.x-1000,targetPoint.y,targetPoint.z);
			PointReset();
		}
	}
	
	void LeftMove()
	{
		if(curLevelAltas!=0)
		{
			curLevelAltas--;
			targetPoint=new Vector3(targetPoint.x+1000,targetPoint.y,targetPoint.z);
			PointReset();
		}
	}
	
	#region update the point of ui
	void PointReset(){
		// Both arrows are shown first, then only the end pages hide one: page 0 hides the left
		// arrow and page 4 hides the right arrow.
		arrowLeft.SetActive(true);
		arrowRight.SetActive(true);
		
		switch(curLevelAltas)
		{
		case 0:
			point01.spriteName="point_selecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_unselecte";
			arrowLeft.SetActive(false);
			break;
		case 1:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_selecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_unselecte";
			break;
		case 2:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_selecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_unselecte";
			break;
		case 3:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_selecte";
			point05.spriteName="point_unselecte";
			break;
		case 4:
			point01.spriteName="point_unselecte";
			point02.spriteName="point_unselecte";
			point03.spriteName="point_unselecte";
			point04.spriteName="point_unselecte";
			point05.spriteName="point_selecte";
			arrowRight.SetActive(false);
			break;
		}
		

		point01.MakePixelPerfect();
		point02.MakePixelPerfect();
		point03.MakePixelPerfect();
		point04.MakePixelPerfect();
		point05.MakePixelPerfect();
	}
	#endregion

}
