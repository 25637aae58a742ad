/*
 * Holds the fish, level and task lists together as one serialized asset, so they can be edited as
 * data and loaded by DataMgr.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据，DataMgr 从 Resources/Asset/DataAsset 加载
/// </summary>
public class DataAsset : ScriptableObject
{
    public List<FishData> fishDataList = new List<FishData>();
    public List<LevelData> levelDataList = new List<LevelData>();
    public List<TaskData> taskDataList = new List<TaskData>();
}
