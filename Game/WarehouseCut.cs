using UnityEngine;

public class WarehouseCut : MonoBehaviour {
	/// <summary>
	/// Whether a touch started on one of the two side edges.
	/// </summary>
	private bool isTouch = false;//判断是否触摸两侧边界
	private float t_touchInitPosX;//触碰时的点坐标
	private TouchDirection mDirction = TouchDirection.Null;//方向(滑动时用)
	
	private Transform parentTransfrom;
}
