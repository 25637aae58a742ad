/// <summary>
/// 鱼的种类，Player 是玩家的鱼
/// </summary>
public enum FishType
{
    Player,
    Small,
    Middle,
    Big,
    Shark,
}
