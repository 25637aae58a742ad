/*
 * Runs one level round through a singleton that is created on first use. GameStart clears the
 * level and spawns one fish for each non-player FishData, picks the current level's data, resets
 * the player's length and skin, and raises start and stage 0. While playing, each EatFish hides
 * and counts the fish, grows the player, spawns a replacement of the same type, raises a stage
 * when a new one is crossed, and ends the round at the goal weight. SetLevelGoal must be called
 * before any fish is eaten, because the stage and end checks divide by and compare with
 * goalData.weight. GameOver stops the counting and removes the level's fish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡流程：开始、吃鱼成长、阶段、到达目标结束
/// </summary>
public class GameManager
{
    public static event Action<E_GameState> gameEvent;
    public static event Action<int> gameStage;
    private static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    private GoalData goalData;
    private float levelTime;
    //本关吃掉的鱼
    private List<Fish> eatFishList = new List<Fish>();
    //关卡是否进行中
    private bool isPlaying;
    private int curStage;

    public void SetLevelGoal(GoalData data)
    {
        goalData = data;
    }

    public GoalData GetGoalData()
    {
        return goalData;
    }

    public void SetGameTime(float time)
    {
        levelTime = time;
    }

    public float GetLevelTime()
    {
        return levelTime;
    }

    public List<Fish> GetEatFish()
    {
        return eatFishList;
    }

    public void GameStart()
    {
        Level level = Level._instance;
        ClearFish(level);
        foreach (FishData data in DataMgr.Instance.fishDataList)
        {
            if (data.type != FishType.Player)
            {
                CreateFish(data, level.fishParent);
            }
        }
        level.levelData = DataMgr.Instance.levelDataList[DataMgr.Instance.CurrentLevel];
        eatFishList.Clear();

        //玩家的初始长度，以及试用的皮肤（没有则用商店里选的皮肤）
        level.player.length = DataMgr.Instance.GetFishDataByType(level.player.type).length;
        int skin = DataMgr.Instance.CurSkinIndex != 0 ? DataMgr.Instance.CurSkinIndex : DataMgr.Instance.SkinViewSkinIndex;
        level.player.ShowSkin(skin);

        isPlaying = true;
        curStage = 0;
        if (gameEvent != null)
        {
            gameEvent(E_GameState.start);
        }
        if (gameStage != null)
        {
            gameStage(0);
        }
        GetGameView().SetLength(level.player.length);
    }

    /// <summary>
    /// 玩家吃掉一条鱼：计数、任务、成长、补一条同种的鱼、阶段和结束
    /// </summary>
    public void EatFish(Fish fish)
    {
        if (!isPlaying)
        {
            return;
        }
        Level level = Level._instance;
        fish.gameObject.SetActive(false);
        eatFishList.Add(fish);
        // Fishlist is indexed by the enum value of the type. The counts build up here and
        // TaskManager reads them to report task progress and rewards.
        gamedata.Instance.Fishlist[(int)fish.type]++;
        TaskManager.Instance.EatFish(fish.type);

        FishData data = DataMgr.Instance.GetFishDataByType(fish.type);
        level.player.length += data.grow;
        GetGameView().SetLength(level.player.length);
        // The replacement keeps the number of fish of each type steady. The eaten fish stays
        // inactive under fishParent until the next ClearFish.
        CreateFish(data, level.fishParent);

        //N 个边界时，长度超过目标的 k/N 进入第 k 阶段
        int borders = level.stageBorders.Length;
        // Example: with 3 borders and a goal weight of 10, a length of 7 gives (int)(0.7 * 3) = 2,
        // which is stage 2. A length of 10 or more gives 3, which Min caps at 2. A stage is raised
        // only when it is higher than the current one, so stages never go back.
        int stage = Math.Min((int)(level.player.length / goalData.weight * borders), borders - 1);
        if (stage > curStage)
        {
            curStage = stage;
            if (gameStage != null)
            {
                gameStage(stage);
            }
        }

        if (level.player.length >= goalData.weight)
        {
            // This is cleared before the finish event, so any EatFish that arrives later returns
            // at once instead of counting again.
            isPlaying = false;
            if (gameEvent != null)
            {
                gameEvent(E_GameState.finish);
            }
            ViewManager.Instance.SwitchView(ViewType.End);
        }
    }

    /// <summary>
    /// 中途退出关卡：移除本关的鱼，之后吃鱼不再计数
    /// </summary>
    public void GameOver()
    {
        isPlaying = false;
        ClearFish(Level._instance);
    }

    private void ClearFish(Level level)
    {
        // Counts down from the last child, so the indices still to be visited do not shift while
        // each child is destroyed.
        for (int i = level.fishParent.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(level.fishParent.GetChild(i).gameObject);
        }
    }

    private void CreateFish(FishData data, Transform parent)
    {
        GameObject fishObject = new GameObject(data.type.ToString());
        fishObject.transform.SetParent(parent);
        Fish fish = fishObject.AddComponent<Fish>();
        fish.type = data.type;
        fish.length = data.length;
        fishObject.AddComponent<Collider2D>();
    }

    private GameView GetGameView()
    {
        // The cast relies on ViewManager's gameView field holding the GameView that MainScene puts
        // there.
        return (GameView)ViewManager.Instance.gameView;
    }
}
