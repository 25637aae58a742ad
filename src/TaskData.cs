/*
 * One task: eat fishNum fish of fishType to earn rewardNum coins, shown with a description and an
 * icon.
 */
using System;
using UnityEngine;

[Serializable]
public class TaskData
{
    //要吃的鱼
    public FishType fishType;
    public int fishNum;
    public int rewardNum;
    public string des;
    public Sprite iconSprite;
}
