/*
 * Keeps a Text showing the coin count. It reads DataMgr's count when enabled and listens to
 * DataMgr.coinEvent only while enabled; on each change it shows the second value from
 * CheckHasCoinAni and starts the coin animation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币显示，金币变化时显示新的数量
/// </summary>
public class CoinShow : MonoBehaviour
{
    private Text coinText;

    private void OnEnable()
    {
        coinText = GetComponent<Text>();
        coinText.text = DataMgr.Instance.CoinNum.ToString();
        DataMgr.coinEvent += CoinChange;
    }

    private void OnDisable()
    {
        DataMgr.coinEvent -= CoinChange;
    }

    private void CoinChange()
    {
        int[] coin = DataMgr.Instance.CheckHasCoinAni();
        coinText.text = coin[1].ToString();
        DataMgr.Instance.PlayCoinAni();
    }
}
