/*
 * Runs an action once after a delay in scaled game time, as a coroutine on the given behaviour.
 * Stopping the coroutine, or deactivating that behaviour's object, ends the wait before the action
 * runs.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Talbevel
{
    /// <summary>
    /// 延迟 seconds 秒后执行一次 action，作为 behaviour 的协程运行
    /// </summary>
    public static Coroutine DelayToDo(MonoBehaviour behaviour, float seconds, Action action)
    {
        return behaviour.StartCoroutine(Delay(seconds, action));
    }

    private static IEnumerator Delay(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
