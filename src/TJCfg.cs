/*
 * Exposes remote config state from TJ.CFG.Api, an in-memory module on/off table, and typed access
 * to an online parameter string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class TJCfg
{
    public enum ModuleType
    {
        hutui,
        wugan,
        lockscreen,
        gdt,
        yixin,

        taokouling,
    }

    public static string onlineParam;

    public static bool config
    {
        get { return TJ.CFG.Api.synced; }
    }

    public static bool adOpen
    {
        get { return !TJ.CFG.Api.shield; }
    }

    public static float testPrice = 0;
    private static Dictionary<string, string> moduleStates = new Dictionary<string, string>();

    public static bool GetModuleState(ModuleType type)
    {
        return GetModuleState(type.ToString());
    }

    public static bool GetModuleState(string type)
    {
        // Unknown modules count as enabled; only the exact string "off" disables one.
        return moduleStates.ContainsKey(type) ? moduleStates[type] != "off" : true;
    }

    public static void SetModuleState(string type, string state)
    {
        moduleStates[type] = state;
    }

    public static T GetOnlineParam<T>() where T : new()
    {
        if (!string.IsNullOrEmpty(onlineParam))
        {
            try
            {
                var json = new Dictionary<object, object>();

                // onlineParam is a JSON array of key/value objects, flattened into one map and
                // re-read as T: [{"key":"a","value":1}] becomes {"a":1}, and a repeated key keeps
                // its last value.
                var list = JsonConvert.DeserializeObject<IList<IDictionary>>(onlineParam);
                foreach (var t in list)
                {
                    json[t["key"]] = t["value"];
                }

                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(json));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        return new T();
    }

    public static void WaitForData(Action action)
    {
        TJ.CFG.Api.WaitSync(action);
    }
}
