/*
 * Serializable settings for one fish type: its starting length and how much eating it grows the
 * player.
 */
using System;

[Serializable]
public class FishData
{
    public FishType type;
    //鱼的长度
    public float length;
    //玩家吃掉这条鱼后增长的长度
    public float grow;
}
