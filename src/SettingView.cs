/*
 * Drives a settings panel. It mirrors the sound and music switches held by SoundManger as pairs of
 * on/off dots and toggles them on button clicks. It also redeems gift codes typed into the input
 * field. Entering swaps the top banner for a bottom one, and exiting swaps back. A code is checked
 * by length, prefix and numeric range, then guarded by a per-gift flag kept in PlayerPrefs, so
 * each gift can be claimed once per device however many valid codes exist.
 */
using System;
using TJ.ADS;
using UnityEngine;
using UnityEngine.UI;

public class SettingView : ViewBase
{
    /// <summary>
    /// Index 0 is shown while sound is on and index 1 while it is off; after a refresh exactly one
    /// of the two is active.
    /// </summary>
    public GameObject[] soundDot;
    public GameObject[] musicDot;
    public InputField Input;

    public override void Enter()
    {
        base.Enter();
        TJADHelp.RemoveBanner();
        // The banner is removed and then re-shown at the bottom; Exit reverses this with the top
        // position.
        TJADHelp.ShowDownBanner();
        gameObject.SetActive(true);
        FreshSoundState(false);
        FreshMusicState(false);
    }


    public override void Exit()
    {
        base.Exit();
        TJADHelp.RemoveBanner();
        TJADHelp.ShowUpBanner();
    }
    private void FreshSoundState(bool hasAni = true)
    {
        soundDot[0].SetActive(SoundManger.Instance.IsSoundOpen());
        // Reads back dot 0's own active state, so dot 1 is always its opposite.
        soundDot[1].SetActive(!soundDot[0].activeSelf);
    }

    private void FreshMusicState(bool hasAni = true)
    {
        musicDot[0].SetActive(SoundManger.Instance.IsMusicOpen());
        musicDot[1].SetActive(!musicDot[0].activeSelf);
    }

    /// <summary>
    /// 系统音效开启关闭按钮回调
    /// </summary>
    public void SwitchSoundBtnClick()
    {
        if (SoundManger.Instance.IsSoundOpen())
        {
            SoundManger.Instance.closeSound();
        }
        else
        {
            SoundManger.Instance.openSound();
        }
        // Refreshes after toggling so the dots show the new state read back from SoundManger.
        FreshSoundState();
    }

    /// <summary>
    /// 背景音乐开启关闭按钮回调
    /// </summary>
    public void SwitchMusicBtnClick()
    {
        if (SoundManger.Instance.IsMusicOpen())
        {
            SoundManger.Instance.closeMusic();
        }
        else
        {
            SoundManger.Instance.openMusic();
        }
        FreshMusicState();
    }
    public void AddCoinBtnClick()
    {
        Debug.Log("AddCoinBtnClick");
    }

    /// <summary>
    /// Returns defaultValue for null, empty or non-numeric text; whitespace is trimmed first, so "
    /// 42 " gives 42 and "4a2" gives the default.
    /// </summary>
    public static int IntParse(string value, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(value))
        {
            return defaultValue;
        }
        value = value.Trim();
        if (Int32.TryParse(value, out int result))
        {
            return result;
        }
        return defaultValue;
    }
    public void ExchangeGift()
    {
        Debug.Log("输入的值是：" + Input.text);
        int codeNumber = 0;
        string code = Input.text;
        if (string.IsNullOrEmpty(code))
        {
            HintMgr.Instance.ShowToast("请输入兑换码");
            return;
        }
        // Every prefix is five characters, so a valid code carries four or five digits, e.g.
        // ASBYX0042 (9 characters) or ASBYX12345 (10).
        if (code.Length != 9 && code.Length!=10)
        {
            HintMgr.Instance.ShowToast("输入兑换码错误");
            return;
        }
        if (code.StartsWith("ASBYX"))
        {
            // Replace strips every occurrence of the prefix: ASBYX0042 leaves "0042", which parses
            // as 42, falls in 1..8000 and grants 200 coins. ASBYX12345 parses to 12345, is out of
            // range and drops to the error toast at the end.
            codeNumber = IntParse(code.Replace("ASBYX", ""), 0);
            if (codeNumber >= 1 && codeNumber <= 8000)
            {
                // The flag is per gift, not per code: once any ASBYX code is redeemed, every other
                // ASBYX code is refused.
                if (HasGive_200_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("200金币兑换成功");
                DataMgr.Instance.CoinNum += 200;
                HasGive_200_CoinGift = true;
                return;
            }
        }
        else if (code.StartsWith("BSBYX"))
        {
            codeNumber = IntParse(code.Replace("BSBYX", ""), 0);
            if (codeNumber >= 1 && codeNumber <= 10000)
            {
                if (HasGive_300_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("300金币兑换成功");
                DataMgr.Instance.CoinNum += 300;
                HasGive_300_CoinGift = true;
                return;
            }
        }
        else if (code.StartsWith("CSBYX"))
        {
            codeNumber = IntParse(code.Replace("CSBYX", ""), 0);
            if (codeNumber >= 1 && codeNumber <= 8000)
            {
                if (HasGive_4_HintGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("4个提示兑换成功");
                HasGive_4_HintGift = true;
                return;
            }
        }
        else if (code.StartsWith("DSBYX"))
        {
            codeNumber = IntParse(code.Replace("DSBYX", ""), 0);
            if (codeNumber >= 1 && codeNumber <= 5000)
            {
                if (HasGive_500_CoinGift)
                {
                    HintMgr.Instance.ShowToast("您已兑换过此礼包");
                    return;
                }
                HintMgr.Instance.ShowToast("500金币兑换成功");
                DataMgr.Instance.CoinNum += 500;
                HasGive_500_CoinGift = true;
                return;
            }
        }
        // Reached for an unknown prefix or a number outside its range, including the 0 returned by
        // a failed parse.
        HintMgr.Instance.ShowToast("输入兑换码错误");
    }

    /// <summary>
    /// Stored as the string "True" or "False" under the property's own name; an absent key reads as
    /// false.
    /// </summary>
    public static bool HasGive_200_CoinGift
    {
        get
        {
            return Boolean.Parse(PlayerPrefs.GetString(nameof(HasGive_200_CoinGift), Boolean.FalseString));
        }
        set
        {
            PlayerPrefs.SetString(nameof(HasGive_200_CoinGift), value.ToString());
            Debug.Log(nameof(HasGive_200_CoinGift));
        }
    }
    public static bool HasGive_300_CoinGift
    {
        get
        {
            return Boolean.Parse(PlayerPrefs.GetString(nameof(HasGive_300_CoinGift), Boolean.FalseString));
        }
        set
        {
            PlayerPrefs.SetString(nameof(HasGive_300_CoinGift), value.ToString());
            Debug.Log(nameof(HasGive_300_CoinGift));
        }
    }
    public static bool HasGive_4_HintGift
    {
        get
        {
            return Boolean.Parse(PlayerPrefs.GetString(nameof(HasGive_4_HintGift), Boolean.FalseString));
        }
        set
        {
            PlayerPrefs.SetString(nameof(HasGive_4_HintGift), value.ToString());
            Debug.Log(nameof(HasGive_4_HintGift));
        }
    }
    public static bool HasGive_500_CoinGift
    {
        get
        {
            return Boolean.Parse(PlayerPrefs.GetString(nameof(HasGive_500_CoinGift), Boolean.FalseString));
        }
        set
        {
            PlayerPrefs.SetString(nameof(HasGive_500_CoinGift), value.ToString());
            Debug.Log(nameof(HasGive_500_CoinGift));
        }
    }
}
