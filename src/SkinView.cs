/*
 * Runs the skin shop, a pager of skins where the current page decides which single model is shown
 * and which action buttons appear. A skin can be bought with coins, unlocked after a per-skin
 * number of reward ads, or selected once unlocked. The chosen skin index lives in DataMgr, and ad
 * counts live in PlayerPrefs under the same keys SkinChange uses. Swiping, the arrows, Enter and
 * purchases all go through OnPageChange, which hides every button and rebuilds the set each time.
 */
using DG.Tweening;
using TJ.ADS;
using UnityEngine;
using UnityEngine.UI;
public class SkinView : ViewBase
{
    public PageView pageView;
    /// <summary>
    /// skinPrices, skins, locks and SkinUseADNum are all indexed by skin index; skinPrices.Length
    /// also defines the last page.
    /// </summary>
    public int[] skinPrices;
    public GameObject[] skins;
    public GameObject[] locks;
    public Transform skinParent;
    public Text buySkinPriceText;
    public Text AdNumPrice;
    public GameObject[] buttons;
    public GameObject leftArrowBtn;
    public GameObject rightArrowBtn;
    public int[] SkinUseADNum;
    int HasNum;
    int WatchedAdNum;
    public Text Gold;
    /// <summary>
    /// Static and never saved, so it restarts at 1 on each launch.
    /// </summary>
    public static int dailyIn = 1;
    public override void Enter()
    {
        base.Enter();
        TJADHelp.ShowDownBanner();
        // Starting at 1, the first entry reaches 2, shows an interstitial and resets to 0; the
        // next entry only reaches 1, so the interstitial appears on every second visit.
        dailyIn++;
        if (dailyIn >= 2)
        {
            TJADHelp.ShowNormal();
            dailyIn = 0;
        }
        TGAnalyzeEventHelp.AnalyzeEvent("skinshow");
        CloseButton();
        // Opens on the skin last chosen here, then syncs the pager to it.
        OnPageChange(DataMgr.Instance.SkinViewSkinIndex);
        pageView.pageTo(curIndex);
        //检查要不要显示小锁头
        for (int i = 0; i < locks.Length; i++)
        {
            if (locks[i] != null)
            {
                locks[i].SetActive(!DataMgr.Instance.IsSkinUnlock(i));
            }
        }
    }
    public override void Exit()
    {
        base.Exit();
        TJADHelp.RemoveBanner();
    }
    void Start()
    {
        pageView.onChangeEvent.AddListener(OnPageChange);
    }
    public void BackBtnClick()
    {
        ViewManager.Instance.BackView();
    }
    public void ShowSkin(int index)
    {
        if (skinParent.childCount > 0)
        {
            // Destroy is deferred to the end of the frame and only child 0 is removed, so the new
            // instance sits alongside the old one until then.
            Destroy(skinParent.GetChild(0).gameObject);
        }
        Instantiate(skins[index], skinParent);
    }
    /// <summary>
    /// 选择按钮回调
    /// </summary>
    public void ChooseBtnClick()
    {
        if (DataMgr.Instance.IsSkinUnlock(curIndex))
        {
            DataMgr.Instance.SkinViewSkinIndex = curIndex;
            OnPageChange(curIndex);
        }
    }
    public void QiDaiBtnClick()
    {
        HintMgr.Instance.ShowToast("拼命开发中...");
    }
    /// <summary>
    /// 金币购买按钮回调
    /// </summary>
    public void BuyBtnClick()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("goldskinkick");
        if (!DataMgr.Instance.IsSkinUnlock(curIndex))
        {
            // Example: with 500 coins and a price of 300, 200 coins remain and the skin is
            // unlocked and selected; with 200 coins the Gold pop-up opens if ads are allowed,
            // otherwise a toast appears.
            if (DataMgr.Instance.CoinNum >= skinPrices[curIndex])
            {
                TGAnalyzeEventHelp.AnalyzeEvent("skinbuy");
                DataMgr.Instance.CoinNum -= skinPrices[curIndex];
                DataMgr.Instance.UnlockSkin(curIndex);
                DataMgr.Instance.SkinViewSkinIndex = curIndex;
                OnPageChange(curIndex);
                Gold.text = "" + DataMgr.Instance.CoinNum;
                if(locks[curIndex]!=null)
                    locks[curIndex].SetActive(false);
            }
            else
            {
                if (TJCfgHelp.TJCfgCanShowAD())
                {
                    ViewManager.Instance.ShowPopView(ViewType.Gold);
                    TGAnalyzeEventHelp.AnalyzeEvent("goldshow");
                }
                else HintMgr.Instance.ShowToast("金币不足");
            }
        }
    }
    public void ADButtonClick()
    {
        if (!DataMgr.Instance.IsSkinUnlock(curIndex))
        {
            TJADHelp.ShowIncent(ok=> {
                if (ok)
                {
                    TGAnalyzeEventHelp.AnalyzeEvent("adskinget");

                    WatchedAdNum = PlayerPrefs.GetInt("ADSkionNum" + curIndex);
                    WatchedAdNum++;
                    PlayerPrefs.SetInt("ADSkionNum" + curIndex, WatchedAdNum);
                    Debug.Log("已经观看的"+ PlayerPrefs.GetInt("ADSkionNum" + curIndex)+"需要的"+ SkinUseADNum[curIndex]);
                    // With SkinUseADNum set to 3, the stored count goes 0→1→2→3 and the skin
                    // unlocks on the third ad.
                    if (PlayerPrefs.GetInt("ADSkionNum" + curIndex) >= SkinUseADNum[curIndex])
                    {
                        DataMgr.Instance.UnlockSkin(curIndex);
                        DataMgr.Instance.SkinViewSkinIndex = curIndex;
                        if (locks[curIndex] != null)
                        {
                            locks[curIndex].SetActive(false);
                        }
                    }
                    OnPageChange(curIndex);
                }
                else
                {
                    HintMgr.Instance.ShowToast("暂无视频广告");
                }
            });
        }
    }
    /// <summary>
    /// Stays -1 until OnPageChange runs; Enter sets it from SkinViewSkinIndex.
    /// </summary>
    int curIndex = -1;
    public void OnPageChange(int index)
    {
        CloseButton();
        curIndex = index;
        ShowSkin(curIndex);
        FreshArrowBtn();
        // The last page shows button 3 only, whatever its lock state.
        if (index == skinPrices.Length - 1)
        {
            ShowButton(3);
        }
        else
        {
            // A locked skin gets button 0 with the coin price, plus button 4 when ads are allowed;
            // an unlocked skin gets button 1 to select it, or button 2 when it is already
            // selected.
            if (!DataMgr.Instance.IsSkinUnlock(index))
            {
                ShowButton(0);
                if (TJCfgHelp.TJCfgCanShowAD())
                {
                    ShowButton(4);
                }
                buySkinPriceText.text = skinPrices[index].ToString();
                HasNum = PlayerPrefs.GetInt("ADSkionNum" + index, 0);

                AdNumPrice.text = "(" + HasNum + "/" + SkinUseADNum[index] + ")";
            }
            else
            {
                if (DataMgr.Instance.SkinViewSkinIndex != index)
                {
                    ShowButton(1);
                }
                else
                {
                    ShowButton(2);
                }
            }
        }
    }
    private void ShowButton(int index)
    {
        buttons[index].SetActive(true);
    }
    private void CloseButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }
    }
    public void FreshArrowBtn()
    {
        // The arrows hide at the ends, which keeps Left/Right clicks inside
        // 0..skinPrices.Length-1.
        leftArrowBtn.SetActive(curIndex != 0);
        rightArrowBtn.SetActive(!(curIndex == skinPrices.Length - 1));
    }
    public void LeftBtnClick()
    {
        curIndex--;
        OnPageChange(curIndex);
        pageView.pageTo(curIndex);
    }
    public void RightBtnClick()
    {
        curIndex++;
        OnPageChange(curIndex);
        pageView.pageTo(curIndex);
    }
}
