/*
 * Coin reward screen. The button adds AddCoinNum (450 unless changed in the Inspector) to CoinNum
 * after a successful rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;


public class GoldView : ViewBase
{
	public int AddCoinNum = 450;

	private CoinShow coin;
	public override void Enter()
	{
		base.Enter();
        TGAnalyzeEventHelp.AnalyzeEvent("goldshow");
	}

	public override void Exit()
	{
		base.Exit();
	}


	public void WatchAdBtnClick()
	{
		// In the Windows editor the coins are added directly without an ad.
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			DataMgr.Instance.CoinNum += AddCoinNum;
		}
		else
		{
			TJADHelp.ShowIncent(success => {
				if (success)
				{
					TGAnalyzeEventHelp.AnalyzeEvent("ADgold");
					DataMgr.Instance.CoinNum += AddCoinNum;
				}
				else
				{
					HintMgr.Instance.ShowToast("暂无视频广告");
				}
			});
		}

	}
}
