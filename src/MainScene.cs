/*
 * Load runs by itself once the first scene has loaded. It creates five inactive roots, fills the
 * Canvas with a ViewManager, every view and the toast HintMgr, builds the level, and then adds FPS
 * and gamecontroller before switching the roots on. Each view is made by View<T> under the
 * ViewManager, stored in the manager's matching field, and given child labels and buttons through
 * Label and Btn. Arrays are sized from DataMgr's level list and from TaskManager.TaskCount, so
 * they stay in step with the data. The Prefabs root is never switched on, so skin prefabs built
 * under it never show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 主场景：在代码中搭建编辑器场景里的各界面、关卡和管理器。
/// 公有字段填入以字段命名的子物体（数组加序号），按钮绑定各自的回调。
/// 根物体先隐藏，全部填好后再显示，所以 Awake 运行时字段已就绪，和场景加载时一样。
/// </summary>
public static class MainScene
{
    [RuntimeInitializeOnLoadMethod]
    private static void Load()
    {
        // While a root is inactive, AddComponent on it or its children runs neither Awake nor
        // OnEnable. Those run later, in the order of the SetActive calls at the end, with the
        // canvas first.
        GameObject canvas = Node(null, "Canvas", false);
        GameObject levelRoot = Node(null, "Level", false);
        GameObject fps = Node(null, "FPS", false);
        GameObject controller = Node(null, "gamecontroller", false);
        //预制体不在场景中显示
        GameObject prefabs = Node(null, "Prefabs", false);

        BuildViews(canvas.transform, prefabs.transform);
        HintMgr hint = canvas.AddComponent<HintMgr>();
        hint.toastCanvasGroup = Add<CanvasGroup>(canvas.transform, "toastCanvasGroup", false);
        // The toast starts fully transparent, so nothing shows until a hint is given.
        hint.toastCanvasGroup.alpha = 0;
        hint.toastText = Label(hint.toastCanvasGroup.transform, "toastText");
        BuildLevel(levelRoot);
        fps.AddComponent<FPS>();
        controller.AddComponent<gamecontroller>();

        canvas.SetActive(true);
        levelRoot.SetActive(true);
        fps.SetActive(true);
        controller.SetActive(true);
    }

    private static void BuildViews(Transform canvas, Transform prefabs)
    {
        // The ViewManager itself is active, while each view made under it starts inactive.
        ViewManager vm = Add<ViewManager>(canvas, "ViewManager");

        StartView start = View<StartView>(vm, "startView", ViewAniType.Normal);
        vm.startView = start;
        start.GoldText = Label(start.transform, "GoldText");
        Btn(start.transform, "Start", start.StartBtnClick, "开始游戏");
        Btn(start.transform, "Setting", start.SettingBtnClick, "设置");
        Btn(start.transform, "Skin", start.SkinBtnClick, "皮肤");

        LevelView level = View<LevelView>(vm, "levelView", ViewAniType.Normal);
        vm.levelView = level;
        // DataMgr is read during the build, so its level list must already be loaded. One button
        // is made per level: Level0, Level1 and so on, each labelled with its 1-based number.
        List<LevelData> levels = DataMgr.Instance.levelDataList;
        level.Level = new Button[levels.Count];
        for (int i = 0; i < levels.Count; i++)
        {
            // The index is copied on each pass because a for loop's variable is shared by all
            // closures. Without the copy, every button would pass levels.Count.
            int index = i;
            level.Level[i] = Btn(level.transform, "Level" + i, () => level.StartBtnClick(index), "第" + (i + 1) + "关");
        }
        Btn(level.transform, "Back", vm.BackView, "返回");

        TaskView task = View<TaskView>(vm, "taskView", ViewAniType.Normal);
        vm.taskView = task;
        task.taskCenters = new Transform[TaskManager.TaskCount];
        task.taskPanels = new TaskPanel[TaskManager.TaskCount];
        for (int i = 0; i < TaskManager.TaskCount; i++)
        {
            // Each task panel sits under its own taskCenters node, so the two arrays match index
            // for index.
            task.taskCenters[i] = Node(task.transform, "taskCenters" + i).transform;
            TaskPanel panel = Add<TaskPanel>(task.taskCenters[i], "taskPanels" + i);
            panel.taskInfoText = Label(panel.transform, "taskInfoText");
            panel.taskRewardText = Label(panel.transform, "taskRewardText");
            panel.targetImage = Add<Image>(panel.transform, "targetImage");
            task.taskPanels[i] = panel;
        }
        Btn(task.transform, "Start", task.StartGame, "开始");

        GameView game = View<GameView>(vm, "gameView", ViewAniType.Normal);
        vm.gameView = game;
        game.timeText = Label(game.transform, "timeText");
        game.curLengthText = Label(game.transform, "curLengthText");
        game.progress = Add<Image>(game.transform, "progress");
        Btn(game.transform, "Pause", game.PauseBtnClick, "暂停");
        GameTask gameTask = Add<GameTask>(game.transform, "GameTask");
        gameTask.images = new Image[TaskManager.TaskCount];
        gameTask.texts = new Text[TaskManager.TaskCount];
        gameTask.getSprites = new GameObject[TaskManager.TaskCount];
        for (int i = 0; i < TaskManager.TaskCount; i++)
        {
            gameTask.images[i] = Add<Image>(gameTask.transform, "images" + i);
            gameTask.texts[i] = Label(gameTask.transform, "texts" + i);
            // The getSprites markers start hidden, one per task slot.
            gameTask.getSprites[i] = Node(gameTask.transform, "getSprites" + i, false);
        }

        // Alpha views such as pause get a CanvasGroup from View<T>, and Normal views do not.
        PauseView pause = View<PauseView>(vm, "pauseView", ViewAniType.Alpha);
        vm.pauseView = pause;
        Btn(pause.transform, "Continue", pause.ContinueBtnClick, "继续");
        Btn(pause.transform, "Home", pause.HomeBtnClick, "主页");

        EndView end = View<EndView>(vm, "endView", ViewAniType.Normal);
        vm.endView = end;
        end.curTimeText = Label(end.transform, "curTimeText");
        end.stars = Nodes(end.transform, "stars", 3);
        end.eatNumText = Label(end.transform, "eatNumText");
        end.rewardNumText = Label(end.transform, "rewardNumText");
        // The watch-ad button sits under its own ADController node, so the end view can hide or
        // show the button through that node.
        end.ADController = Node(end.transform, "ADController");
        Btn(end.ADController.transform, "WatchAd", end.WatchAdBtnClick, "看广告三倍领取");
        Btn(end.transform, "Back", end.BackBtnClick, "领取");

        SettingView setting = View<SettingView>(vm, "settingView", ViewAniType.Alpha);
        vm.settingView = setting;
        setting.soundDot = Nodes(setting.transform, "soundDot", 2);
        setting.musicDot = Nodes(setting.transform, "musicDot", 2);
        setting.Input = Add<InputField>(setting.transform, "Input");
        Btn(setting.transform, "Sound", setting.SwitchSoundBtnClick, "音效");
        Btn(setting.transform, "Music", setting.SwitchMusicBtnClick, "音乐");
        Btn(setting.transform, "AddCoin", setting.AddCoinBtnClick, "金币");
        Btn(setting.transform, "Exchange", setting.ExchangeGift, "兑换");
        Btn(setting.transform, "Close", vm.HideView, "关闭");

        BuildSkinView(vm, prefabs);

        GoldView gold = View<GoldView>(vm, "goldView", ViewAniType.Alpha);
        vm.goldView = gold;
        GameObject coin = Node(gold.transform, "coin");
        // CoinShow reads the Text on its own object when it is enabled, so both components have to
        // be on the same node.
        coin.AddComponent<Text>();
        coin.AddComponent<CoinShow>();
        Btn(gold.transform, "WatchAd", gold.WatchAdBtnClick, "看广告得450金币");
        Btn(gold.transform, "Close", vm.HideView, "关闭");

        SkinChange change = View<SkinChange>(vm, "changeSkinView", ViewAniType.Alpha);
        vm.changeSkinView = change;
        //面板就是弹窗本身：PnaelExit 关闭它，下次 Enter 再打开
        change.skinChangePanel = change.gameObject;
        change.panelRoot = Node(change.transform, "panelRoot");
        // The six skin nodes sit under panelRoot.
        change.skins = Nodes(change.panelRoot.transform, "skins", 6);
        change.ADNum = Label(change.panelRoot.transform, "ADNum");
        Btn(change.panelRoot.transform, "Use", change.UseSkin, "看广告试用");
        // Only the button's GameObject is kept, which is enough to show or hide it.
        change.JumpBtn = Btn(change.panelRoot.transform, "JumpBtn", change.JumpBtnClick, "跳过").gameObject;
    }

    //皮肤 0-5 各一页，最后一页是“敬请期待”
    private static void BuildSkinView(ViewManager vm, Transform prefabs)
    {
        SkinView skin = View<SkinView>(vm, "skinView", ViewAniType.Normal);
        vm.skinView = skin;
        // Both arrays are indexed by page. Page 0 (the default skin) and page 6 (the coming-soon
        // page) cost nothing. Example: page 3 costs 1000 coins or 4 ads.
        skin.skinPrices = new int[] { 0, 500, 800, 1000, 1500, 2000, 0 };
        skin.SkinUseADNum = new int[] { 0, 3, 3, 4, 4, 5, 0 };
        skin.Gold = Label(skin.transform, "Gold");
        skin.pageView = Add<PageView>(skin.transform, "pageView");
        // The skin nodes are built under the inactive Prefabs root, so they never show where they
        // are.
        skin.skins = Nodes(prefabs, "skins", 7);
        skin.locks = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            GameObject page = Node(skin.pageView.transform, "page" + i);
            // Only pages 1 to 5 get a lock, so locks[0] and locks[6] stay null.
            if (i >= 1 && i <= 5)
            {
                skin.locks[i] = Node(page.transform, "locks" + i);
            }
        }
        skin.skinParent = Node(skin.transform, "skinParent").transform;
        skin.leftArrowBtn = Btn(skin.transform, "leftArrowBtn", skin.LeftBtnClick, "<").gameObject;
        skin.rightArrowBtn = Btn(skin.transform, "rightArrowBtn", skin.RightBtnClick, ">").gameObject;
        // The order matters: index 0 is buy, 1 choose, 2 in use, 3 coming soon and 4 ad. The
        // in-use button has no listener.
        skin.buttons = new GameObject[]
        {
            Btn(skin.transform, "buttons0", skin.BuyBtnClick, "购买").gameObject,
            Btn(skin.transform, "buttons1", skin.ChooseBtnClick, "选择").gameObject,
            Btn(skin.transform, "buttons2", null, "使用中").gameObject,
            Btn(skin.transform, "buttons3", skin.QiDaiBtnClick, "敬请期待").gameObject,
            Btn(skin.transform, "buttons4", skin.ADButtonClick, "看广告").gameObject,
        };
        // The price and ad-count labels are children of buttons[0] and buttons[4].
        skin.buySkinPriceText = Label(skin.buttons[0].transform, "buySkinPriceText");
        skin.AdNumPrice = Label(skin.buttons[4].transform, "AdNumPrice");
        Btn(skin.transform, "Back", skin.BackBtnClick, "返回");
    }

    //关卡：玩家的鱼（每个皮肤一个子物体）、鱼的父物体、各阶段边界和相机
    private static void BuildLevel(GameObject root)
    {
        Level level = root.AddComponent<Level>();
        // The player fish gets a Collider2D so that overlapping another fish reaches
        // Fish.OnTriggerEnter2D.
        level.player = Add<Fish>(root.transform, "player");
        level.player.gameObject.AddComponent<Collider2D>();
        level.player.type = FishType.Player;
        // The starting length comes from the Player entry in DataMgr's fish data, so that entry
        // must exist when the level is built.
        level.player.length = DataMgr.Instance.GetFishDataByType(FishType.Player).length;
        // Six skins are made, and ShowSkin(0) leaves only skins0 active.
        level.player.skins = Nodes(level.player.transform, "skins", 6);
        level.player.ShowSkin(0);
        level.fishParent = Node(root.transform, "fishParent").transform;
        // Three stage borders are made, so GameManager's stage index runs from 0 to 2.
        level.stageBorders = Nodes(root.transform, "stageBorders", 3);
        level.GameStage(0);
        level.LevelCamera = new Camera[] { Add<Camera>(root.transform, "LevelCamera0") };
    }

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    private static GameObject Node(Transform parent, string name, bool active = true)
    {
        GameObject node = new GameObject(name);
        node.transform.SetParent(parent);
        node.SetActive(active);
        return node;
    }

    private static GameObject[] Nodes(Transform parent, string name, int count)
    {
        GameObject[] nodes = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            nodes[i] = Node(parent, name + i);
        }
        return nodes;
    }

    private static T Add<T>(Transform parent, string name, bool active = true) where T : Component, new()
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    private static Text Label(Transform parent, string name)
    {
        return Add<Text>(parent, name);
    }

    /// <summary>
    /// The label is a Text on the button's own object, not on a child. A null click adds no
    /// listener.
    /// </summary>
    private static Button Btn(Transform parent, string name, UnityAction click, string label)
    {
        Button button = Add<Button>(parent, name);
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        button.gameObject.AddComponent<Text>().text = label;
        return button;
    }

    //界面初始隐藏，弹出层带 CanvasGroup 渐显渐隐
    private static T View<T>(ViewManager vm, string name, ViewAniType aniType) where T : ViewBase, new()
    {
        GameObject view = Node(vm.transform, name, false);
        if (aniType == ViewAniType.Alpha)
        {
            view.AddComponent<CanvasGroup>();
        }
        // aniType is set while the view is still inactive, so the view's Awake, which runs once
        // its root is switched on, already sees the value.
        T component = view.AddComponent<T>();
        component.aniType = aniType;
        return component;
    }
}
