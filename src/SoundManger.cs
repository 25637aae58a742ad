/*
 * A singleton created on first use that keeps the sound and music switches in PlayerPrefs, as ints
 * under SoundOpen and MusicOpen. A missing key reads as on. Every change is written and saved
 * straight away.
 */
using UnityEngine;

/// <summary>
/// 音效和音乐开关，默认打开，保存在 PlayerPrefs
/// </summary>
public class SoundManger
{
    private static SoundManger instance;
    public static SoundManger Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SoundManger();
            }
            return instance;
        }
    }

    public bool IsSoundOpen()
    {
        // Only a stored 1 counts as on, so any other number reads as off.
        return PlayerPrefs.GetInt("SoundOpen", 1) == 1;
    }

    public bool IsMusicOpen()
    {
        return PlayerPrefs.GetInt("MusicOpen", 1) == 1;
    }

    public void openSound()
    {
        SetState("SoundOpen", 1);
    }

    public void closeSound()
    {
        SetState("SoundOpen", 0);
    }

    public void openMusic()
    {
        SetState("MusicOpen", 1);
    }

    public void closeMusic()
    {
        SetState("MusicOpen", 0);
    }

    private void SetState(string key, int state)
    {
        PlayerPrefs.SetInt(key, state);
        PlayerPrefs.Save();
    }
}
