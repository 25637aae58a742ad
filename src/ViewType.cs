/// <summary>
/// 界面类型，ViewManager 以此为键保存各界面
/// </summary>
public enum ViewType
{
    Start,
    Level,
    Game,
    Pause,
    End,
    Setting,
    Skin,
    Task,
    Gold,
    ChangeSkin,
}
