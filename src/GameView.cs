/*
 * In-game HUD. Enter shows a bottom banner and registers the repeating "showDownBanner" timer that
 * EndView and PauseView later destroy. Between the start and finish game events, Update adds frame
 * time to a counter and displays it. On finish, the total is passed to GameManager.SetGameTime.
 * The length bar fills against a target that GoalPanel sets from the level goal.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 游戏页面
/// </summary>
public class GameView : ViewBase
{
    // 进度条代表的最大长度
    private float targetLength = 1f;
    //当前最大长度
    private float curLength = 0;

    public Image progress;
    public Text curLengthText;

    //游戏时间
    private float timeCount = 0;
    public Text timeText;

    //是否开始游戏
    private bool isStart = false;
    //是否暂停
    private bool isPause = false;
    public GameObject joyStick;


    public override void Enter()
    {
        TJADHelp.ShowDownBanner();
        // The timer name is what the other views check and destroy. 30 is the repeat interval
        // passed to TimerManager.
        TimerManager.AddTimerRepeat("showDownBanner", 30, args => { 
            TJADHelp.ShowDownBanner();
        });
        base.Enter();
    }

    public override void Exit()
    {
        base.Exit();
    }

    private void Awake()
    {
        
        // Subscribed in Awake and released in OnDestroy, so the view hears game events even while
        // it is not the visible view.
        GameManager.gameEvent += GameEvent;
    }

    private void OnDestroy()
    {
        GameManager.gameEvent -= GameEvent;
    }
    public void PauseBtnClick()
    {
        ViewManager.Instance.ShowPopView(ViewType.Pause);
    }


    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            isStart = true;
            isPause = false;
            timeCount = 0f;
           
        }
        else if (state == E_GameState.finish)
        {
            isStart = false;
            isPause = false;
            // The time is handed over before the counter is reset, or GameManager would receive 0.
            GameManager.Instance.SetGameTime(timeCount);
            timeCount = 0f;
            
        }
    }

    public void SetTargetLength(float value)
    {
        targetLength = value;
    }

    public void SetLength(float value)
    {
        curLength = value;
        // The fill is a ratio, e.g. target 2 and value 0.5 give 0.25 and the text "0.50厘米". A
        // target of 0 makes the ratio infinite or NaN.
        progress.fillAmount = value / targetLength;
        curLengthText.text = curLength.ToString("0.00") + "厘米";
    }


    private void Update()
    {
        if (isStart && ! isPause)
        {
            // Time.deltaTime is scaled, so the clock stops while PauseView holds timeScale at 0.
            timeCount += Time.deltaTime;
            timeText.text = Util.formatTimeFull(timeCount);
        }
    }

}
