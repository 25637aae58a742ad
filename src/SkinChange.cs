/*
 * Offers one randomly chosen locked skin for ad-based trial and unlock, then hands control to the
 * task view. Entering picks the skin, scales the panel in and reveals the skip button after a
 * delay. Each watched reward ad equips the skin and adds to a per-skin counter in PlayerPrefs, and
 * the fifth view unlocks it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TJ.ADS;
using UnityEngine;
using UnityEngine.UI;

public class SkinChange : ViewBase
{
    public GameObject skinChangePanel;
    public GameObject panelRoot;
    public GameObject[] skins;
    int CurrentSkin;
    public Text ADNum;
    public GameObject JumpBtn;
    int WatchedAdNum;
    void Start()
    {

    }
    void Update()
    {
        // Pressing M rerolls the offered skin.
        if (Input.GetKeyUp(KeyCode.M))
        {
            ChangeSkin();
        }
    }
    public override void Enter()
    {
        base.Enter();
        PanelEnter();
    }
    public override void Exit()
    {
        base.Exit();
        PnaelExit();
    }
    public void PanelEnter()
    {
        ChangeSkin();
        panelRoot.transform.localScale = Vector3.zero;
        // The skip button appears about 1.2 s after entry: 0.2 s of scaling plus the coroutine's 1
        // s wait. StartCoroutine takes the method name as a string, so renaming JumpBtnshow breaks
        // it without a compile error.
        panelRoot.transform.DOScale(Vector3.one, 0.2f).OnComplete(() => {
            StartCoroutine("JumpBtnshow");
        });
        JumpBtn.SetActive(false);
    }
    IEnumerator JumpBtnshow()
    {
        yield return new WaitForSeconds(1f);
        JumpBtn.SetActive(true);
    }
    public void PnaelExit()
    {
        JumpBtn.SetActive(false);
        skinChangePanel.SetActive(false);
        panelRoot.transform.localScale = Vector3.zero;
        ViewManager.Instance.SwitchView(ViewType.Task);
    }
    public void JumpBtnClick()
    {
        TGAnalyzeEventHelp.AnalyzeEvent("skinchargeout");
        PnaelExit();
    }
    public void ChangeSkin()
    {
        // Random.Range with ints excludes the upper bound, so any locked skin can be picked; at
        // least one locked skin is required or the list lookup fails.
        int index = Random.Range(0, DataMgr.Instance.GetLockedSkins().Count);
        CurrentSkin = DataMgr.Instance.GetLockedSkins()[index];
        for (int i = 0; i < skins.Length; i++)
        {
            if (i == CurrentSkin)
            {
                skins[i].SetActive(true);
            }
            else
            {
                skins[i].SetActive(false);
            }
        }
        Debug.Log("当前皮肤" + CurrentSkin);

        // The key, "ADSkionNum" plus the skin index, is shared with SkinView, so ads watched in
        // either place count toward the same skin.
        WatchedAdNum = PlayerPrefs.GetInt("ADSkionNum" + CurrentSkin);
        ADNum.text = "(" + WatchedAdNum + "/5)";
    }
    public void UseSkin()
    {
        Debug.Log("当前皮肤" + CurrentSkin);
        // The panel exits right after the ad is requested, without waiting for this callback.
        TJADHelp.ShowIncentWithoutShowNormal(ok=> {
            if (ok)
            {
                TGAnalyzeEventHelp.AnalyzeEvent("adskin");
                Debug.Log(CurrentSkin);
                DataMgr.Instance.CurSkinIndex = CurrentSkin;
                WatchedAdNum++;
                PlayerPrefs.SetInt("ADSkionNum" + CurrentSkin, WatchedAdNum);
                Debug.Log(DataMgr.Instance.CurSkinIndex);
                if (WatchedAdNum >= 5)
                {
                    DataMgr.Instance.UnlockSkin(CurrentSkin);
                }
            }
            else
            {
                HintMgr.Instance.ShowToast("暂无视频广告");
            }
        });
        PnaelExit();
    }
}
