/*
 * Settings for one level, serialized inside DataAsset's level list.
 */
using System;

[Serializable]
public class LevelData
{
    public int ID;
    //过关需要达到的长度
    public float goal;
}
