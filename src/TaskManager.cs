/*
 * A singleton created on first use that holds the current level's tasks. CreateTask copies
 * DataMgr's task list and draws up to three of them with no repeats. EatFish raises taskEvent for
 * each task of the eaten type, passing gamedata's running count and the target. GetTaskCoinReward
 * adds up the rewards of the tasks whose count has reached their target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡任务：每关随机三个不同的任务
/// </summary>
public class TaskManager
{
    //任务序号，当前数量，需要数量
    public static event Action<int, int, int> taskEvent;
    private static TaskManager instance;
    public static TaskManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TaskManager();
            }
            return instance;
        }
    }

    public const int TaskCount = 3;
    private List<TaskData> curTasks = new List<TaskData>();

    public void CreateTask()
    {
        List<TaskData> pool = new List<TaskData>(DataMgr.Instance.taskDataList);
        curTasks.Clear();
        // If the data has fewer than three tasks, all of them are taken, in random order. An empty
        // list leaves no tasks.
        while (curTasks.Count < TaskCount && pool.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, pool.Count);
            curTasks.Add(pool[index]);
            pool.RemoveAt(index);
        }
    }

    public List<TaskData> GetTask()
    {
        return curTasks;
    }

    /// <summary>
    /// 吃掉一条鱼后通知要吃这种鱼的任务
    /// </summary>
    public void EatFish(FishType type)
    {
        for (int i = 0; i < curTasks.Count; i++)
        {
            if (curTasks[i].fishType == type && taskEvent != null)
            {
                taskEvent(i, gamedata.Instance.Fishlist[(int)type], curTasks[i].fishNum);
            }
        }
    }

    /// <summary>
    /// 本关完成的任务的奖励之和
    /// </summary>
    public int GetTaskCoinReward()
    {
        int reward = 0;
        foreach (TaskData task in curTasks)
        {
            // Example: a task needs 5 Small fish and Fishlist[Small] is 6, so its reward counts.
            // At 4 it would not.
            if (gamedata.Instance.Fishlist[(int)task.fishType] >= task.fishNum)
            {
                reward += task.rewardNum;
            }
        }
        return reward;
    }
}
