/*
 * Result screen shown after a level. Enter resets the current skin to 0, raises MaxLevel so the
 * next level unlocks, shows a bottom banner, fills in the time, eaten count and stars, and
 * computes the coin reward. The back button pays the reward once and returns to Start. A
 * successful rewarded ad pays it three times instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndView : ViewBase
{
	public Text curTimeText;

	public GameObject[] stars;

	public Text eatNumText;
	private List<Fish> fishList;

	public Text rewardNumText;
	private int taskRewardCoinNum;



	public GameObject ADController;
	public void BackBtnClick()
	{
		
			if (TimerManager.IsHaveTimer("showDownBanner"))
			{
				TimerManager.Destroy("showDownBanner");
				TJADHelp.RemoveBanner();
			}
			TGAnalyzeEventHelp.AnalyzeEvent("PTend");
			DataMgr.Instance.CoinNum += taskRewardCoinNum;
			ViewManager.Instance.SwitchView(ViewType.Start);
		
	}

	public override void Enter()
	{
		DataMgr.Instance.CurSkinIndex = 0;
		base.Enter();
		ADController.SetActive(TJCfgHelp.TJCfgCanShowAD());

		
		int level = DataMgr.Instance.CurrentLevel;
		Debug.Log(level);
		// Finishing level L stores L + 1, but only when that is higher than the current value, so
		// replaying earlier levels never lowers it.
		if (level >= PlayerPrefs.GetInt("MaxLevel", 0))
		{
			PlayerPrefs.SetInt("MaxLevel", level + 1);
		}

		TJADHelp.ShowDownBanner();
		// dailyIn starts at 1, so the first entry reaches 2 and shows an interstitial. After the
		// reset to 0 the next entry skips it, so every second result screen shows one.
		dailyIn++;
		if (dailyIn >= 2)
		{
			TJADHelp.ShowNormal();
			dailyIn = 0;
		}
		TGAnalyzeEventHelp.AnalyzeEvent("end");

		curTimeText.text = "时间: " + Util.formatTimeFull(GameManager.Instance.GetLevelTime());
		fishList = GameManager.Instance.GetEatFish();
		eatNumText.text = "累计吞食量: " + fishList.Count;

		for(int i = 0; i < stars.Length; i++)
		{
			// Star i lights only when the level time is strictly below goalTimes[i].
			stars[i].SetActive(GameManager.Instance.GetLevelTime()< GameManager.Instance.GetGoalData().goalTimes[i]);
		}


		// The base reward is 100 plus the task reward, e.g. a task reward of 50 shows "+150", and
		// the ad path pays 450.
		taskRewardCoinNum = 100 + TaskManager.Instance.GetTaskCoinReward();
		rewardNumText.text = "+" + taskRewardCoinNum;
	}

	public override void Exit()
	{
		TGAnalyzeEventHelp.AnalyzeLevelFinish("level" + (DataMgr.Instance.CurrentLevel + 1));
		base.Exit();
		TJADHelp.RemoveBanner();
	}

	public void WatchAdBtnClick()
	{


			TJADHelp.ShowIncent(success => {
				if (success)
				{
					TimerManager.Destroy("showDownBanner");
					TGAnalyzeEventHelp.AnalyzeEvent("ADend");
					DataMgr.Instance.CoinNum += taskRewardCoinNum * 3;
					ViewManager.Instance.SwitchView(ViewType.Start);
				}
				else
				{
					HintMgr.Instance.ShowToast("暂无视频广告");
				}
			});
		
	}


	public static int dailyIn = 1;
}
