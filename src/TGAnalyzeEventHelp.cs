/*
 * Static helpers that build a TJGsa.Param with the given name as its id and pass it to the
 * matching TJGsa event or level call. The optional dictionary is attached only when it is
 * non-null, so otherwise Param keeps whatever dic it was created with. The level calls take a name
 * only; callers in this code pass "level" plus the 1-based level number.
 */
using System.Collections.Generic;
using UnityEngine;


public class TGAnalyzeEventHelp : MonoBehaviour
{
    public static void AnalyzeEvent(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        // A null dictionary leaves param.dic untouched rather than overwriting it with null.
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.Event(param);
    }

    public static void AnalyzeEventBegin(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.EventBegin(param);
    }

    public static void AnalyzeEventEnd(string name, Dictionary<string, string> dict = null)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        if (dict != null)
        {
            param.dic = dict;
        }
        TJGsa.EventEnd(param);
    }

    /// <summary>
    /// Same pattern as AnalyzeEvent, but with no extra parameters and routed to TJGsa's level
    /// tracking.
    /// </summary>
    public static void AnalyzeLevelStart(string name)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        TJGsa.LevelStart(param);
    }
    public static void AnalyzeLevelFinish(string name)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        TJGsa.LevelFinish(param);
    }
    public static void AnalyzeLevelFail(string name)
    {
        TJGsa.Param param = new TJGsa.Param();
        param.id = name;
        TJGsa.LevelFail(param);
    }
}
