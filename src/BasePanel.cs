/*
 * Base class for panels: OnEnter shows the panel's object and OnExit hides it, and subclasses may
 * override both and read the args passed in.
 */
using UnityEngine;

/// <summary>
/// 面板基类
/// </summary>
public class BasePanel : MonoBehaviour
{
    public virtual void OnEnter(params object[] args)
    {
        gameObject.SetActive(true);
    }

    public virtual void OnExit()
    {
        gameObject.SetActive(false);
    }
}
