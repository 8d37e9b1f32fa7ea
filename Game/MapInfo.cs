//地图信息类
public class MapInfo
{
    public string mapIndex;//地图ID
    public string targetType;//任务类型目标
    public int targetTime;
    public int timeResults;
    public string taskIntro;

    /// <summary>
    /// LevelDataM.GetMapInfo finds this record by comparing mapIndex with a level's mapIndex.
    /// </summary>
    public MapInfo(string p_mapIndex, string p_targetType, int p_targetTime, int p_timeResults, string p_taskIntro)
    {
        mapIndex = p_mapIndex;
        targetType = p_targetType;
        targetTime = p_targetTime;
        timeResults = p_timeResults;
        taskIntro = p_taskIntro;
    }
}
