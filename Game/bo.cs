/// <summary>
/// パスに沿って往復移動させるクラス
/// </summary>
public class bo : UnityEngine.MonoBehaviour {
    /// <summary>
    /// パス
    /// </summary>
    private UnityEngine.Vector3[] t_paths = new UnityEngine.Vector3[3];
    
    /// <summary>
    /// 最初に実行する関数
    /// </summary>
    private void Start() {
        // Fills the three preallocated path points; their order sets the route, which starts at
        // the first point.
        t_paths[0] = new UnityEngine.Vector3(0.6f, -2.4f, 3.61f);
        t_paths[1] = new UnityEngine.Vector3(-0.2402267f, -2f, 3.329924f);
        t_paths[2] = new UnityEngine.Vector3(-1.2f, -2.4f, 3.01f);
        // The object moves through all three points in one second at constant speed, then travels
        // back along the path, and repeats.
        iTween.MoveTo(gameObject, iTween.Hash("path", t_paths, "time", 1.0f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }

    /// <summary>
    /// ギズモ(開発用)
    /// </summary>
    private void OnDrawGizmos() {
        // Gizmos also draw in edit mode before Start runs, when the array still holds three zero
        // vectors.
        if (0 < t_paths.Length) {
            iTween.DrawPath(t_paths);
        }
    }

    /// <summary>
    /// Update
    /// </summary>
    private void Update() {
    }
}
