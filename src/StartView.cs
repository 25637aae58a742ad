/*
 * Main menu: shows the coin count on entry, keeps the top banner up while open, and routes to the
 * level, skin and settings views.
 */
using TJ.ADS;
using UnityEngine;
using UnityEngine.UI;
public class StartView : ViewBase
{
    public override void Enter()
    {
        // Set before base.Enter so the fade-in starts with the current coin count.
        GoldText.text = DataMgr.Instance.CoinNum.ToString();
        base.Enter();
        TJADHelp.ShowUpBanner();
    }
    public override void Exit()
    {
        base.Exit();
        TJADHelp.RemoveBanner();
    }
    public SkinChange skin;
    public Text GoldText;
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void StartBtnClick()
    {
        for (int i = 0; i < gamedata.Instance.Fishlist.Count; i++)
        {
            // Zeroes every entry rather than clearing the list, so it keeps its length for the
            // next game.
            gamedata.Instance.Fishlist[i]=0;
        }
        ViewManager.Instance.SwitchView(ViewType.Level);
    }
    /// <summary>
    /// 设置按钮回调
    /// </summary>
    public void SettingBtnClick()
    {
        ViewManager.Instance.ShowPopView(ViewType.Setting);
    }
    /// <summary>
    /// 皮肤商店按钮
    /// </summary>
    public void SkinBtnClick()
    {
        ViewManager.Instance.SwitchView(ViewType.Skin);
    }
}
