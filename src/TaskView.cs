/*
 * Task screen shown before a level. Entering creates tasks, fills one panel per task and fans the
 * three task cards out with a rotation tween. The start button builds the level goal from DataMgr,
 * sets it on GameManager, switches to the game view and starts the game.
 */
using DG.Tweening;
using System.Collections.Generic;
using TJ.ADS;
using UnityEngine;
using UnityEngine.UI;
public class TaskView : ViewBase
{
    public TaskPanel[] taskPanels;
    public Transform[] taskCenters;
    public override void Enter()
    {
        base.Enter();
        TJADHelp.ShowDownBanner();
        InitTaskData();
        ShowAni(0);
    }
    public override void Exit()
    {
        base.Exit();
        TJADHelp.RemoveBanner();
    }
    private void InitTaskData()
    {
        TaskManager.Instance.CreateTask();
        List<TaskData> datas = TaskManager.Instance.GetTask();
        for (int i = 0; i < taskPanels.Length; i++)
        {
            // GetTask must return at least taskPanels.Length entries.
            taskPanels[i].SetTaskData(datas[i]);
        }

    }
    /// <summary>
    /// 展示任务动画
    /// 0 是刷出来三个任务  1 是刷出来两个任务
    /// </summary>
    public void ShowAni(int type = 0)
    {
        if (type == 0)
        {
            // Vector3.zero * 9 is still zero, so all three cards reset to upright.
            taskCenters[0].localEulerAngles = Vector3.zero * 9;
            taskCenters[1].localEulerAngles = Vector3.zero * 9;
            taskCenters[2].localEulerAngles = Vector3.zero * 9;
            // After a 0.1 s delay, card 0 tilts to +9° and card 2 to -9° about z, while card 1
            // stays upright.
            taskCenters[0].DORotate(Vector3.forward * 9, 0.5f).SetEase(Ease.OutCirc).SetDelay(0.1f);
            taskCenters[2].DORotate(Vector3.back * 9, 0.5f).SetEase(Ease.OutCirc).SetDelay(0.1f);
        }
        else if (type == 1)
        {
            // Type 1 starts cards 1 and 2 at +9° and swings them to 0° and -9°.
            taskCenters[1].localEulerAngles = Vector3.forward * 9;
            taskCenters[2].localEulerAngles = Vector3.forward * 9;
            taskCenters[1].DORotate(Vector3.zero, 0.5f).SetEase(Ease.OutCirc).SetDelay(0.1f);
            taskCenters[2].DORotate(Vector3.back * 9, 0.8f).SetEase(Ease.OutCirc).SetDelay(0.3f);
        }
    }
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void StartGame()
    {
        GoalData data = new GoalData();
        data.levelIndex = DataMgr.Instance.CurrentLevel;
        data.weight = DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel].goal;
        data.goalTimes = new float[] { 150f, 180f, 300f };
        GameManager.Instance.SetLevelGoal(data);
        ViewManager.Instance.SwitchView(ViewType.Game).GetComponent<GameView>().SetTargetLength(data.weight);
        GameManager.Instance.GameStart();
        // The event name is one-based: CurrentLevel 0 sends "level1".
        TGAnalyzeEventHelp.AnalyzeLevelStart("level" + (DataMgr.Instance.CurrentLevel + 1));
    }
}
