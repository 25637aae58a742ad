/*
 * Pause popup that freezes the game by setting Time.timeScale to 0 on Enter and restores it to 1
 * on Exit. Continue just exits.
 */
using UnityEngine;
using UnityEngine.UI;


public class PauseView : ViewBase
{
    public override void Enter()
    {
        base.Enter();
        TJADHelp.ShowDownBanner();
        TJADHelp.ShowNormal();
        TGAnalyzeEventHelp.AnalyzeEvent("stopshow");
        Time.timeScale = 0f;
    }

    public override void Exit()
    {
        base.Exit();
        TJADHelp.RemoveBanner();
        Time.timeScale = 1f;
    }

    public void ContinueBtnClick()
    {
        Exit();
    }

    public void HomeBtnClick()
    {
        // Home records the level as finished, resets the skin to 0, tears down the repeating
        // banner timer if present, and then leaves the level.
        TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel + 1));
        DataMgr.Instance.CurSkinIndex = 0;

        if (TimerManager.IsHaveTimer("showDownBanner"))
        {
            TimerManager.Destroy("showDownBanner");
            TJADHelp.RemoveBanner();
        }
        // Exit runs before GameOver, so the time scale is back to 1 when the game is ended.
        Exit();
        GameManager.Instance.GameOver();
        ViewManager.Instance.SwitchView(ViewType.Start);
    }
}
