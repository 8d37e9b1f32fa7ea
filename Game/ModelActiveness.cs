/*
 * Holds activity-point data parsed from server JSON. ActivenessInfo is one task with its
 * completions and points per completion, and ActivenessBound is one reward with its type and
 * count. ModelActiveness, reached through Instance, keeps the reward list from InitBounds and the
 * task list and claim counts from Init. From these it works out the point total and whether the
 * next reward threshold is reached.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ActivenessInfo
{
    public string mName = string.Empty;

    public int mTimes;

    public int mTotalTimes;

    public int mActiveVal;

    public ActivenessInfo(JsonData p_jd)
    {
        this.mName = p_jd["name"].ToString();
        this.mTimes = (int)p_jd["times"];
        this.mTotalTimes = (int)p_jd["count"];
        this.mActiveVal = (int)p_jd["activeNum"];
    }
}

public class ActivenessBound
{
    public string boundId = string.Empty;

    public int count;

    public ActivenessBound(JsonData p_jd)
    {
        this.boundId = p_jd["attachType"].ToString();
        this.count = (int)p_jd["attachCount"];
    }
}

public class ModelActiveness : MonoBehaviour
{
    private static ModelActiveness instance;

    public static ModelActiveness Instance
    {
        get
        {
            return ModelActiveness.instance;
        }
    }

    public int mGetTimes;

    public int mTotalGetTimes;

    public List<ActivenessBound> activenessBounds = new List<ActivenessBound>();

    public List<ActivenessInfo> activenessInfos = new List<ActivenessInfo>();

    private void Awake()
    {
        // There is no duplicate check, so the last instance to wake becomes Instance.
        ModelActiveness.instance = this;
    }

    public void InitBounds(JsonData p_jd)
    {
        // Always rebuilds exactly five rewards, in the order activity1 to activity5.
        this.activenessBounds.Clear();
        this.activenessBounds.Add(new ActivenessBound(p_jd["data"]["confData"]["activityCount"]["activity1"]));
        this.activenessBounds.Add(new ActivenessBound(p_jd["data"]["confData"]["activityCount"]["activity2"]));
        this.activenessBounds.Add(new ActivenessBound(p_jd["data"]["confData"]["activityCount"]["activity3"]));
        this.activenessBounds.Add(new ActivenessBound(p_jd["data"]["confData"]["activityCount"]["activity4"]));
        this.activenessBounds.Add(new ActivenessBound(p_jd["data"]["confData"]["activityCount"]["activity5"]));
    }

    public void Init(JsonData p_jd)
    {
        this.mGetTimes = (int)p_jd["data"]["activityTask"]["getTimes"];
        this.mTotalGetTimes = (int)p_jd["data"]["activityTask"]["count"];
        // The task list is cleared and refilled in server order, so Init replaces the tasks rather
        // than merging them.
        this.activenessInfos.Clear();
        for (int i = 0; i < p_jd["data"]["activityTask"]["task"].Count; i++)
        {
            ActivenessInfo item = new ActivenessInfo(p_jd["data"]["activityTask"]["task"][i]);
            this.activenessInfos.Add(item);
        }
    }

    public bool IsActivness()
    {
        // Each claimed reward raises the threshold by 20: with mGetTimes at 2, the total must
        // reach 60.
        return ModelActiveness.Instance.ActiveValue() >= (this.mGetTimes + 1) * 20;
    }

    /// <summary>
    /// Sums completions times points for each task: tasks of 3 x 5 and 2 x 10 give 35.
    /// </summary>
    public int ActiveValue()
    {
        int result = 0;
        for (int i = 0; i < this.activenessInfos.Count; i++)
        {
            result += this.activenessInfos[i].mTimes * this.activenessInfos[i].mActiveVal;
        }
        return result;
    }
}
