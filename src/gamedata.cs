/*
 * A singleton created on first use that holds one count per FishType, one slot for each enum
 * value, all starting at 0. GameManager raises a slot each time a fish is eaten, and TaskManager
 * reads the slots.
 */
using System;
using System.Collections.Generic;

public class gamedata
{
    private static gamedata instance;
    public static gamedata Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new gamedata();
            }
            return instance;
        }
    }

    //本关吃掉的每种鱼的数量，下标是 FishType
    public List<int> Fishlist = new List<int>(new int[Enum.GetValues(typeof(FishType)).Length]);
}
