/// <summary>
/// 金币数量变化事件，新旧数量由 DataMgr.CheckHasCoinAni 取得
/// </summary>
public delegate void CoinEventHandler();
