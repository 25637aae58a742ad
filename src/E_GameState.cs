/// <summary>
/// 游戏状态：关卡开始、到达目标结束
/// </summary>
public enum E_GameState
{
    start,
    finish,
}
