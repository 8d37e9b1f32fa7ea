/*
 * Drives spawning for every NpcInitPoint that registers here. Every initCD seconds it makes up to
 * initTop random picks among the points. A started point is asked to release a tank while
 * currentCount is below maxTop. Points with empty pools are removed, and the coroutine ends when
 * none remain. On material levels with a nonzero waveCount, the first successful release shows a
 * wave prompt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcInitPointManager : MonoBehaviour {
	public float initCD = 1f;
	public int maxTop = 5;//场上 最大死掉 数量
	public int initTop = 3;//一轮 随机出生 数量

    public int waveCount;//刷新的什么 开启ui
    [HideInInspector]
    public int currentCount;
	
	[HideInInspector]
	public List<NpcInitPoint> npcInitPoints = new List<NpcInitPoint>();//存储所有的 发射器
	
	private void Start () {
		StartCoroutine ("RefreshNpc");
	}
	
	private IEnumerator RefreshNpc () {
		bool t_loop = true;
		while (t_loop) {
			yield return new WaitForSeconds (initCD);

			int temp = 0;
			// Picks repeat at random, so one point may be asked twice in a round. The second ask
			// usually returns false because its earlier tank is still pending.
			for (int i = 0; i < Mathf.Min(initTop, npcInitPoints.Count); i++) {
				if (currentCount < maxTop && GameingDataSystem.Instance.mGameingState == GameingDataSystem.GameingState.Gameing) {
					temp = Random.Range (0, npcInitPoints.Count);
					if (npcInitPoints[temp].IsIng() == true) {//判断是否已经启动 ，防止重复开启
                        if (npcInitPoints[temp].MRefreshNpc() && !t_prompt && waveCount!=0 && God.Instance.levelDataM.IsMaterialLevel)
						{
                            t_prompt = true;
							StartPrompt();
						}
						if(npcInitPoints[temp].IsNull() == true){
							npcInitPoints.RemoveAt(temp);
						}
					}
				}
			}

			if (npcInitPoints.Count <= 0) {//所有的 npcInit 都释放完 退出
				t_loop = false;
			}
		}
	}

    /// <summary>
    /// Set on the first prompt, so this manager shows the wave prompt only once.
    /// </summary>
    private bool t_prompt = false;
    private void StartPrompt()
    {
        UIGame.Instance.infiniteUI.SetActive(true);
        GameingDataSystem.Instance.AddWaveCount();
        UIInfiniteStartPrompt.Instance.SetDisplay("第" + GameingDataSystem.Instance.mWaveCount + "波来袭！");
        Invoke("HidePrompt",2f);
    }

    void HidePrompt()
    {
        UIInfiniteStartPrompt.Instance.gameObject.SetActive(false);
    }

}
