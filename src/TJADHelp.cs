/*
 * Static wrappers over TJAds for banners at the top or bottom, banner removal, interstitials and
 * rewarded ads. Each rewarded call registers three callbacks on the Param: the reward callback
 * calls act(true), the no-ad callback calls act(false), and the close callback only restores time.
 * For one channel value, Time.timeScale is set to 0 before the ad and set back to 1 in whichever
 * of those callbacks fires. ShowIncent enables extraAd except for two listed channels, while
 * ShowIncentWithoutShowNormal always disables it.
 */
using System;
using UnityEngine;


public class TJADHelp : MonoBehaviour
{
    /// <summary>
    /// 显示顶部横幅.
    /// </summary>
    public static void ShowUpBanner()
    {
        TJAds.ShowBanner(new TJAds.Param()
        {
            place = TJAds.Place.TOP
        });
    }

    public static void RemoveBanner()
    {
        TJAds.RemoveBanner();
    }

    public static void ShowDownBanner()
    {
        TJAds.ShowBanner(new TJAds.Param()
        {
            place = TJAds.Place.BOTTOM
        });
    }
    /// <summary>
    /// 显示插屏广告
    /// </summary>
    public static void ShowNormal()
    {
        TJAds.ShowNormal(new TJAds.Param());
    }
    /// <summary>
    /// 显示激励广告
    /// </summary> 
    /// <param name="act">发放激励回调.</param>
    public static void ShowIncentWithoutShowNormal(Action<bool> act = null)
    {
        if (TJApp.channel.Equals("vivo"))
        {
            // The game freezes here and is unfrozen in any of the three callbacks below.
            Time.timeScale = 0;
        }
        TJAds.Param param = new TJAds.Param();
        param.extraAd = false;
        // Reward granted: the caller receives true.
        param.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(true);
            }
        });
        // No ad available: the caller receives false, which the views turn into a toast.
        param.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
        {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(false);
            }
        });
        // A plain close calls nothing on act, so a caller gets no result if this is the only
        // callback that fires.
        param.cbi.Add(TJ.DevKit.EventType.关闭, () =>
        {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
        });
        TJAds.ShowReward(param);
    }
    /// <summary>
    /// 显示激励广告
    /// </summary> 
    /// <param name="act">发放激励回调.</param>
    public static void ShowIncent(Action<bool> act = null)
    {
        if (TJApp.channel.Equals("vivo"))
        {
            Time.timeScale = 0;
        }
        TJAds.Param param = new TJAds.Param();

        // extraAd is false for the two channels named here and true for every other channel.
        if (TJApp.channel.Equals("oppo")|| TJApp.channel.Equals("haoyou"))
        {
            param.extraAd = false;
        }
        else
        {
            param.extraAd = true;
        }
        param.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(true);
            }
        });
        param.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
        {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
            if (act != null)
            {
                act(false);
            }
        });
        param.cbi.Add(TJ.DevKit.EventType.关闭, () =>
        {
            if (TJApp.channel.Equals("vivo"))
            {
                Time.timeScale = 1;
            }
        });
        TJAds.ShowReward(param);
    }
}
