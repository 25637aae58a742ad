/*
 * Task HUD that listens to TaskManager and GameManager while enabled. On the game start event it
 * fills slot i with task i's icon and a "0/N" counter. On each task update it shows "cur/total",
 * or once cur reaches total, hides the counter and shows that slot's done marker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTask : MonoBehaviour
{
    public Image[] images;
    public Text[] texts;
    public GameObject[] getSprites;

    private List<TaskData> taskDataTables;

    private void OnEnable()
    {
        // Subscriptions live only between OnEnable and OnDisable, so a disabled HUD ignores task
        // and game events.
        TaskManager.taskEvent += GetFish;
        GameManager.gameEvent += GameEvent;
    }
    private void OnDisable()
    {
        TaskManager.taskEvent -= GetFish;
        GameManager.gameEvent -= GameEvent;
    }
    public void GameEvent(E_GameState state)
    {
        if (state == E_GameState.start)
        {
            InitData();
        }
    }

    private void GetFish(int taskIndex, int cur, int total)
    {
        // For example, 3 of 5 shows "3/5", while 5 of 5 hides the text and reveals the marker.
        if (cur < total)
        {
            texts[taskIndex].text = cur + "/" + total;
        }
        else
        {
            texts[taskIndex].gameObject.SetActive(false);
            getSprites[taskIndex].SetActive(true);
        }
    }

    private void InitData()
    {
        taskDataTables = TaskManager.Instance.GetTask();
        // The images, texts and getSprites arrays need at least as many entries as GetTask
        // returns.
        for (int i = 0; i < taskDataTables.Count; i++)
        {
            images[i].sprite = taskDataTables[i].iconSprite;
            images[i].SetNativeSize();
            texts[i].text = "0/" + taskDataTables[i].fishNum;
            texts[i].gameObject.SetActive(true);
            getSprites[i].SetActive(false);
        }
    }
}
