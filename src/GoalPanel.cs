/*
 * Popup shown before a level. SetGoalData must run first: it writes the 1-based level number, the
 * best time and each star threshold, and keeps the goal. StartBtnClick then closes the popup,
 * passes the goal to GameManager, switches to the game view with goal weight as target length, and
 * starts the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalPanel : MonoBehaviour
{
	public Text levelText;
	public Text bestTimeText;
	public Text[] goalTimeTexts;

	public Transform[] stars;

	private GoalData goalData;
	public void ShowPanel()
	{
		gameObject.SetActive(true);
	}

	public void ClosePanel()
	{
		gameObject.SetActive(false);
	}

	public void SetGoalData(GoalData goalData, float bestTime)
	{
		levelText.text = string.Format("第 {0} 关", goalData.levelIndex + 1);
		bestTimeText.text = "最高记录: " + Util.formatTimeFull(bestTime);
		for (int i = 0; i < goalData.goalTimes.Length; i++)
		{
			// Star i shows only if the best time is strictly under threshold i; with the default
			// 3599 s it rarely is.
			stars[i].gameObject.SetActive(bestTime < goalData.goalTimes[i]);
			goalTimeTexts[i].text = Util.formatTimeFull(goalData.goalTimes[i]);
		}

		this.goalData = goalData;
	}

	public void StartBtnClick()
	{
		ClosePanel();
		GameManager.Instance.SetLevelGoal(goalData);
		ViewManager.Instance.SwitchView(ViewType.Game).GetComponent<GameView>().SetTargetLength(goalData.weight);
		GameManager.Instance.GameStart();
		TGAnalyzeEventHelp.AnalyzeEvent("start");

    }
}
