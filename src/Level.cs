/*
 * Scene-level holder for the player fish, the fish parent, the per-stage border objects and the
 * level cameras. It subscribes to GameManager.gameStage for its lifetime, and on each stage change
 * it activates only the border at that stage's index.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 地图类，掌控整个关卡的所有元素
/// </summary>
public class Level : MonoBehaviour
{
    //实例对象
    private static Level instance;
    public static Level _instance
    {
        get
        {
            if (instance == null)
            {
                // Searched once and then cached. If no Level exists in the scene, this returns
                // null and the search repeats on the next access.
                instance = FindObjectOfType<Level>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 试玩的玩家
    /// </summary>
    public Fish player;

    /// <summary>
    /// fishprent
    /// </summary>
    public Transform fishParent;

    //关卡中每个stage的边界
    public GameObject[] stageBorders;

    // 当前关卡信息
    [HideInInspector]
    public LevelData levelData;

    private void Awake()
    {
        GameManager.gameStage += GameStage;
    }

    private void OnDestroy()
    {
        GameManager.gameStage -= GameStage;
    }
    //通过GameManager的gameStageEvent 进行事件中心监听
    public void GameStage(int stage)
    {
        for (int i = 0; i < stageBorders.Length; i++)
        {
            // For example, stage 1 with three borders enables only index 1. A stage outside the
            // array's range turns every border off.
            stageBorders[i].SetActive(i == stage);
        }
    }


    public Camera[] LevelCamera;
}
