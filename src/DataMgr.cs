/*
 * Lazily created singleton that copies the fish, level and task records out of a DataAsset
 * resource on first access and wraps PlayerPrefs for saved player state: the guide flag, per-level
 * times, coins, skin unlocks and two skin indices. Writing CoinNum clamps the value at zero,
 * stores the old and new counts for a coin animation, raises coinEvent and then saves.
 * CheckHasCoinAni reads that pair, and PlayCoinAni zeroes it again. CurrentLevel is the only field
 * kept purely in memory.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataMgr
{

    /// <summary>
    /// Raised by the CoinNum setter before the new value is written, so a handler that reads
    /// CoinNum at that moment still gets the previous count.
    /// </summary>
    public static event CoinEventHandler coinEvent;
    private static DataMgr instance;
    public static DataMgr Instance
    {
        get
        {
            if (instance == null)
            {
                // The constructor calls InitData, so the first touch of Instance is what loads the
                // data asset.
                instance = new DataMgr();
            }
            return instance;
        }
    }
    public List<FishData> fishDataList = new List<FishData>();
    public List<LevelData> levelDataList = new List<LevelData>();
    public List<TaskData> taskDataList = new List<TaskData>();

    DataMgr()
    {
        InitData();
    }

    private void InitData()
    {
        // The resource path is "Asset/" followed by the type's name.
        DataAsset data = Resources.Load<DataAsset>("Asset/" + typeof(DataAsset));
        // Items are appended to this object's own lists, so adding to or removing from them leaves
        // the asset's lists unchanged.
        for (int i = 0; i < data.fishDataList.Count; i++)
        {
            fishDataList.Add(data.fishDataList[i]);
        }

        for (int i = 0; i < data.levelDataList.Count; i++)
        {
            levelDataList.Add(data.levelDataList[i]);
        }

        for (int i = 0; i < data.taskDataList.Count; i++)
        {
            taskDataList.Add(data.taskDataList[i]);
        }
    }

    public FishData GetFishDataByType(FishType type)
    {
        // List.Find returns the first match, or the element type's default when nothing matches.
        return Instance.fishDataList.Find((FishData f) => { return f.type == type; });
    }

    public LevelData GetLevelDataById(int id)
    {
        return Instance.levelDataList.Find((LevelData f) => { return f.ID == id; });
    }  

    public bool HasGuide()
    {
        // An absent key reads as 0, so a fresh install reports no guide.
        return (PlayerPrefs.GetInt("HasGuide", 0) == 1);
    }

    public void SetGuide()
    {
        PlayerPrefs.SetInt("HasGuide", 1);
        PlayerPrefs.Save();
    }



    public void SetTimeOfLevel(int index, float time)
    {
        PlayerPrefs.SetFloat("LevelTime" + index, time);
        PlayerPrefs.Save();
    }

    public float GetTimeOfLevel(int index)
    {
        // With no saved time this returns 3599 seconds, which formatTimeFull shows as "59:59.00".
        return PlayerPrefs.GetFloat("LevelTime" + index, 59 * 60f + 59f);
    }



    /// <summary>
    /// Set by LevelView when a level is chosen and read by EndView and PauseView.
    /// </summary>
    public int CurrentLevel;



    /// <summary>
    /// Old and new coin counts from the last CoinNum write, held until PlayCoinAni clears them.
    /// </summary>
    private int oldValueCoin;
    private int newValueCoin;
    public int CoinNum
    {
        get
        {
            return PlayerPrefs.GetInt("CoinNum", 0);
        }
        set
        {
            // Negative results are floored, e.g. 30 coins minus 50 stores 0.
            if (value < 0)
            {
                value = 0;
            }
            // The getter still reads the stored count here, so the old value is captured before it
            // is replaced.
            SetCoinAniData(CoinNum, value);
            if (coinEvent != null)
            {
                coinEvent();
            }

            PlayerPrefs.SetInt("CoinNum", value);
            PlayerPrefs.Save();
        }
    }
    private void SetCoinAniData(int oldData, int newData)
    {
        oldValueCoin = oldData;
        newValueCoin = newData;
    }
    public int[] CheckHasCoinAni()
    {
        return new int[]{ oldValueCoin, newValueCoin };
    }
    public void PlayCoinAni()
    {
        oldValueCoin = 0;
        newValueCoin = 0;
    }

    public List<int> GetLockedSkins()
    {
        List<int> lockedSkins = new List<int>();
        // Only indices 1 to 5 are checked; index 0 is always unlocked and never appears.
        for (int i = 1; i <= 5; i++)
        {
            if (!IsSkinUnlock(i))
            {
                lockedSkins.Add(i);
            }
        }

        return lockedSkins;
    }

    public bool IsSkinUnlock(int index)
    {
        if (index == 0)
        {
            return true;
        }

        // Any index other than 0 counts as unlocked only after UnlockSkin has written 1 for it.
        return PlayerPrefs.GetInt("UnlockSkin_" + index, 0) == 1;
    }

    public void UnlockSkin(int index)
    {
        PlayerPrefs.SetInt("UnlockSkin_" + index, 1);
        PlayerPrefs.Save();
    }

    public int CurSkinIndex
    {
        get
        {
            return PlayerPrefs.GetInt("CurSkinIndex", 0);
        }

        set
        {
            PlayerPrefs.SetInt("CurSkinIndex", value);
            PlayerPrefs.Save();
        }
    }

    public int SkinViewSkinIndex
    {
        get
        {
            return PlayerPrefs.GetInt("viewSkinIndex", 0);
        }

        set
        {
            PlayerPrefs.SetInt("viewSkinIndex", value);
            PlayerPrefs.Save();
        }
    }
}
