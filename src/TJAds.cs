/*
 * Static wrapper over TJ.ADS.Api for banners, normal ads and reward ads. Each parameterless
 * overload builds a fresh Param and forwards to the overload that takes one. The show and remove
 * calls also log a warning first. It also reads ad network tags from an Android Java class and
 * keeps a freeAd flag in PlayerPrefs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class TJAds
{
    public enum Place
    {
        LEFT = 0x03,
        RIGHT = 0x05,
        CENTER = 0x11,
        TOP = 0x30,
        BOTTOM = 0x50,
    }

    public class Param : TJ.ADS.Param
    {
        /// <summary>
        /// Hides the base property: read through this type, cbi replaces any value that is not a
        /// CallbackInfo with a new CallbackInfo, so the result is never null.
        /// </summary>
        public new CallbackInfo cbi
        {
            get
            {
                if (!(base.cbi is CallbackInfo))
                    base.cbi = new CallbackInfo();
                return base.cbi as CallbackInfo;
            }
        }

        public new Place place
        {
            // Write-only; the wrapper enum is cast straight to TJ.ADS.Place, so combined flags
            // pass through unchanged.
            set { base.place = (TJ.ADS.Place) value; }
        }
    }

    public enum Tag
    {
        none,
        channel,
        gdt,
        ttad,
    }

   
    public static void ShowBanner()
    {
        // BOTTOM | CENTER is 0x50 | 0x11 = 0x51.
        ShowBanner(new Param {place = Place.BOTTOM | Place.CENTER});
    }

    public static void ShowBanner(Param param)
    {
        Debug.LogWarning("TJAds.ShowBanner");
        TJ.ADS.Api.ShowBanner(param);
    }

    public static void RemoveBanner()
    {
        RemoveBanner(new Param());
    }

    public static void RemoveBanner(Param param)
    {
        Debug.LogWarning("TJAds.RemoveBanner");
        TJ.ADS.Api.RemoveBanner(param);
    }

    public static bool NormalReady()
    {
        return NormalReady(new Param());
    }

    public static bool NormalReady(Param param)
    {
        return TJ.ADS.Api.NormalReady(param);
    }

    public static void ShowNormal()
    {
        ShowNormal(new Param());
    }

    public static void ShowNormal(Param param)
    {
        Debug.LogWarning("TJAds.ShowNormal");
        TJ.ADS.Api.ShowNormal(param);
    }

    public static bool RewardReady()
    {
        return RewardReady(new Param());
    }

    public static bool RewardReady(Param param)
    {
        return TJ.ADS.Api.RewardReady(param);
    }

    public static void ShowReward()
    {
        ShowReward(new Param());
    }

    public static void ShowReward(Param param)
    {
        Debug.LogWarning("TJAds.ShowReward");
        TJ.ADS.Api.ShowReward(param);
    }

    public static List<Tag> tags
    {
        get
        {
            // Each read calls into Java and parses the JSON again; other platforms get an empty
            // list.
            if (Application.platform == RuntimePlatform.Android)
            {
                using var jc = new AndroidJavaClass("tj.ADS.ExApi");
                var json = jc.CallStatic<string>("ADTags");
                Debug.Log("ADTags = " + json);
                return JsonConvert.DeserializeObject<List<Tag>>(json);
            }
            return new List<Tag>();
        }
    }

    public static bool freeAd
    {
        // Defaults to true when never set.
        get { return bool.Parse(PlayerPrefs.GetString("TJAds." + nameof(freeAd), bool.TrueString)); }
        set { PlayerPrefs.SetString("TJAds." + nameof(freeAd), value.ToString()); }
    }
}
