/*
 * Repeating named timers, driven by one hidden MonoBehaviour that is created on the first
 * AddTimerRepeat. Each frame, every timer adds the scaled frame time and fires once its elapsed
 * time reaches its interval, keeping the leftover. A timer repeats until Destroy removes it by
 * name. IsHaveTimer and Destroy do nothing until the first timer has created the instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器，按游戏时间每隔一段时间回调，直到被销毁
/// </summary>
public class TimerManager : MonoBehaviour
{
    private class Timer
    {
        public float interval;
        public float elapsed;
        public Action<object[]> callback;
    }

    private static TimerManager instance;
    private Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

    private static TimerManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("TimerManager").AddComponent<TimerManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 同名的计时器会被替换
    /// </summary>
    public static void AddTimerRepeat(string name, float seconds, Action<object[]> callback)
    {
        Instance.timers[name] = new Timer { interval = seconds, callback = callback };
    }

    public static bool IsHaveTimer(string name)
    {
        return instance != null && instance.timers.ContainsKey(name);
    }

    public static void Destroy(string name)
    {
        if (instance != null)
        {
            instance.timers.Remove(name);
        }
    }

    private void Update()
    {
        // Looping over a copy lets callbacks add or remove timers during the loop. The
        // ContainsValue check skips a timer that was removed earlier in the same frame. A timer
        // fires at most once per frame. Example: with an interval of 1, elapsed 0.98 and a frame
        // of 0.05, elapsed becomes 1.03, the timer fires and keeps 0.03.
        foreach (KeyValuePair<string, Timer> pair in new List<KeyValuePair<string, Timer>>(timers))
        {
            Timer timer = pair.Value;
            timer.elapsed += Time.deltaTime;
            if (timer.elapsed >= timer.interval && timers.ContainsValue(timer))
            {
                timer.elapsed -= timer.interval;
                timer.callback(null);
            }
        }
    }
}
