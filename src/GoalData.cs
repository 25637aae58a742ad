/*
 * Plain data for one level goal: its index, its star time thresholds and a target weight.
 */
using UnityEngine;

public class GoalData
{
    public int levelIndex;
    public float[] goalTimes;
    public float weight;
}
