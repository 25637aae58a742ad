/*
 * Level select screen. Enter enables buttons up to the saved MaxLevel and shows a banner. Picking
 * a level records it in DataMgr, zeroes the gamedata fish counters, and then opens the skin popup
 * if skins are still locked and ads are allowed, or otherwise goes straight to the task view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelView : ViewBase
{
	public GoalPanel goalPanel;

	public Button[] Level;
	public override void Enter()
	{
		base.Enter();
		RefreshLevel();
		TJADHelp.ShowDownBanner();
	}

	public void StartBtnClick(int level)
	{
		DataMgr.Instance.CurrentLevel = level;

		//重置鱼数据
		for (int i = 0; i < gamedata.Instance.Fishlist.Count; i++)
		{
			gamedata.Instance.Fishlist[i] = 0;
		}

		if (DataMgr.Instance.GetLockedSkins().Count > 0 && TJCfgHelp.TJCfgCanShowAD())
		{
			ViewManager.Instance.ShowPopView(ViewType.ChangeSkin);
		}
		else
		{
			ViewManager.Instance.SwitchView(ViewType.Task);
		}

	}

	public void RefreshLevel()
	{
		for (int i = 0; i < Level.Length; i++)
		{
			// MaxLevel 2 enables buttons 0, 1 and 2. With no save, only button 0 is enabled.
			if(i <= PlayerPrefs.GetInt("MaxLevel", 0))
			{
				Level[i].interactable = true;
			}
			else
			{
				Level[i].interactable = false;
			}
		}
	}

	public override void Exit()
	{
		Debug.Log("?????");
		base.Exit();
	}
}
