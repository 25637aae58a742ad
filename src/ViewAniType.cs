/// <summary>
/// 界面进出动画：Normal 立即显示隐藏，Alpha 通过 CanvasGroup 渐显渐隐
/// </summary>
public enum ViewAniType
{
    Normal,
    Alpha,
}
