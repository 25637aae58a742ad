/*
 * A scene-wide singleton maps each ViewType to an inspector-assigned ViewBase and moves between
 * them by calling Exit on the outgoing view and Enter on the incoming one. Full screens and pop-up
 * layers are tracked apart, each keeping only one previous entry. The map is filled in Start, so
 * calling SwitchView or ShowPopView earlier finds no key and throws KeyNotFoundException.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ViewManager : MonoBehaviour
{
    //各界面
    public ViewBase startView;
    public ViewBase levelView;
    public ViewBase gameView;
    public ViewBase pauseView;
    public ViewBase endView;
    public ViewBase settingView;
    public ViewBase skinView;
    public ViewBase taskView;
    public ViewBase goldView;
    public ViewBase changeSkinView;
    
    //存储界面的字典
    Dictionary<ViewType, ViewBase> viewDic = new Dictionary<ViewType, ViewBase>();
    //当前界面及之前界面
    private ViewBase curView;
    private ViewBase preView;
    //弹出层
    private ViewBase curPopView;
    private ViewBase prePopView;


    public static ViewManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        //将各个界面的枚举和实例化对象对应，保存到viewDic字典中
        viewDic.Add(ViewType.Start, startView);
        viewDic.Add(ViewType.Level, levelView);
        viewDic.Add(ViewType.Game, gameView);
        viewDic.Add(ViewType.Pause, pauseView);
        viewDic.Add(ViewType.End, endView);
        viewDic.Add(ViewType.Setting, settingView);
        viewDic.Add(ViewType.Skin, skinView);
        viewDic.Add(ViewType.Task, taskView);
        viewDic.Add(ViewType.Gold, goldView);
        viewDic.Add(ViewType.ChangeSkin, changeSkinView);
        //初始化界面状态
        SwitchView(ViewType.Start);
    }

    //返回当前界面脚本
    public ViewBase GetCurView()
    {
        return curView;
    }

    /// <summary>
    /// 切换界面并返回此界面脚本的方法
    /// </summary>
    /// <param name="viewType">界面类型枚举</param>
    public ViewBase SwitchView(ViewType viewType)
    {
        // Overwritten on every switch, so only one step of history is kept.
        preView = curView;
        if (preView != null)
        {
            preView.Exit();
        }
        
        // A type never added in Start throws here; an unassigned field yields null and Enter
        // throws.
        curView = viewDic[viewType];
        curView.Enter();
        return curView;
    }

    //回退到上一个界面
    public void BackView()
    {
        //如果之前有界面，在退出当前界面后，将当前界面设置为原先的界面，并进入
        if(preView != null)
        {
            // Swapping rather than clearing makes repeated calls toggle: from Level back to Start,
            // then back again to Level.
            ViewBase leftView = curView;
            curView.Exit();
            curView = preView;
            preView = leftView;
            curView.Enter();
        }
    }

    //显示弹出层并返回弹出层脚本的方法
    public ViewBase ShowPopView(ViewType viewType)
    {
        // Exit is not called on the previous pop-up here.
        prePopView = curPopView;
        curPopView = viewDic[viewType];
        curPopView.Enter();
        return curPopView;
    }

    //退出当前弹出层界面，回到进入此界面前的弹出层界面
    public void HideView()
    {
        // Throws if no pop-up was ever shown.
        curPopView.Exit();
        curPopView = prePopView;
    }

}
