/*
 * Decides whether ads and payment may be shown. On Android or iPhone, ads are allowed when
 * TJAds.tags contains the channel tag. If the tags are non-empty but lack it, the result follows
 * TJCfg.adOpen, and with no tags at all the answer is false. Every other platform, including the
 * editor, gets true. Payment is allowed for exactly one channel value.
 */
using UnityEngine;

public class TJCfgHelp : MonoBehaviour
{

    public static bool TJCfgCanShowAD()
    {
        {
            Debug.Log("TJCfg" + TJCfg.adOpen);

            Debug.Log("TJAds.tags count" + TJAds.tags.Count);
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer:
                    {
                        if (TJAds.tags.Contains(TJAds.Tag.channel))
                        {
                            Debug.Log("-----------------Tag.channel----------------------");
                            return true;
                        }
                        else if (TJAds.tags.Count >= 1 && !TJAds.tags.Contains(TJAds.Tag.channel))
                        {
                            Debug.Log("------Tag.no.channel-tags.Count >= 1---------------");
                            if (TJCfg.adOpen)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }

                        }
                        else
                        {
                            if (TJAds.tags.Count <= 0)
                            {
                                Debug.Log("------------------tags.Count<=0-------------------");
                                return false;
                            }

                        }
                        return false;
                    }
                // Desktop and editor runs always allow ads, so ad-gated UI such as EndView's
                // ADController is shown there.
                default:
                    return true;


            }

        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public static bool TJCfgCanShowPay()
    {
        // Only this channel value returns true; every other channel returns false.
        if (TJApp.channel.Equals("huawei"))
        {
            return true;
        }
        return false;
    }


    // Update is called once per frame
    void Update()
    {

    }
}
