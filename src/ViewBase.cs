/*
 * Base for panels: Enter activates the object and Exit deactivates it, with an optional
 * CanvasGroup fade chosen by aniType.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 游戏面板基类
/// </summary>
public class ViewBase : MonoBehaviour
{
    public ViewAniType aniType;
    void Start()
    {

    }

    public virtual void Enter()
    {
        gameObject.SetActive(true);
        if (aniType == ViewAniType.Alpha)
        {
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            // SetUpdate(true) runs the fade on unscaled time, so it still plays when
            // Time.timeScale is 0.
            DOTween.To(() => { return canvasGroup.alpha; }, x => canvasGroup.alpha = x, 1, 0.1f).SetUpdate(true);
        }
    }
    public virtual void Exit()
    {
        if (aniType == ViewAniType.Alpha)
        {
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            // Deactivation waits for the 0.3 s fade; an aniType that is neither Alpha nor Normal
            // leaves the object active.
            DOTween.To(() => { return canvasGroup.alpha; }, x => canvasGroup.alpha = x, 0, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
        else if (aniType == ViewAniType.Normal)
        {
            gameObject.SetActive(false);
        }
    }
}
