using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HintMgr : MonoBehaviour
{
    public static HintMgr Instance;
    public CanvasGroup toastCanvasGroup;
    public Text toastText;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }
    public void ShowToast(string msg)
    {
        // This stops the toast's own tweens, so each new toast restarts both fades from the current
        // alpha.
        DOTween.Kill(toastCanvasGroup); //回归初始状态 

        toastText.text = msg;
        toastCanvasGroup.gameObject.SetActive(true);

        DOTween.To(
            () => toastCanvasGroup.alpha,  (float x) => toastCanvasGroup.alpha = x, 1f,
            0.5f
        ).SetTarget(toastCanvasGroup);
        // Fade-out starts 3 seconds after the call and takes 0.5 seconds, so the toast is hidden
        // about 3.5 seconds after it was requested.
        DOTween.To(() => toastCanvasGroup.alpha, (float x) => toastCanvasGroup.alpha= x, 0f, 0.5f)
           .SetDelay(3.0f).SetTarget(toastCanvasGroup)
           .OnComplete(() => toastCanvasGroup.gameObject.SetActive(false));
    }
   
}
