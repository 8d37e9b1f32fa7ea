/*
 * Declares the data that describes a level task: a TaskType enum, and a LevelTaskInfo holder for a
 * goal count and an optional time limit.
 */
using UnityEngine;

public class ModelLevelTask : MonoBehaviour
{
    public class LevelTaskInfo
    {
        public ModelLevelTask.TaskType type;
        public int count;
        public int timeLimit;
        public bool limitTimeOver;
        public LevelTaskInfo(ModelLevelTask.TaskType _type, int _count, int _timeLimit, bool _over)
        {
            type = _type;
            count = _count;
            limitTimeOver = _over;
            timeLimit = _timeLimit;
        }

        /// <summary>
        /// Sets timeLimit to 0 and leaves limitTimeOver at its default of false.
        /// </summary>
        public LevelTaskInfo(ModelLevelTask.TaskType _type, int _count)
        {
            type = _type;
            count = _count;
            timeLimit = 0;
        }
    }

    public enum TaskType
    {
        DestroyTank,
        DestoryHuoJianChe,
        DestoryBoss,
        DestoryDiaoBao,
        DestoryBuJiTa,
        DestoryEnemyHome,
        DisarmBombs,
        InstallBombs,
        KaiCaiKuangChang,
        AdhereTime,
        CollectParts
    }
}
