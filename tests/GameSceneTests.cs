/*
 * Drives the GameScene that Program builds through UIHandler's public methods and checks pages,
 * texts, clock, sound and coins, running the player loop in 1/30 s frames to reach timed changes.
 * Each test begins with Scene.Start, which resets the shared statics and runs Main with no input,
 * so the scene has already had 0.5 s (15 frames) before the first assert. Play also closes the
 * task page, the step the later tests need to get the clock running again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests
{
	static UIHandler UI => UIHandler.Instance;

	/// <summary>
	/// Closing the task page is what sets timeScale back to 1 in the tests below.
	/// </summary>
	static void Play(int level)
	{
		Scene.Start("GameScene " + level);
		UI.CloseTaskpopup();
	}

	[Fact]
	public void LevelStartsOnTheTaskPage()
	{
		Scene.Start("GameScene 5");
		Assert.True(UI.obj_Taskpopup.activeSelf);
		Assert.Equal("Shoot the 3 guards on the roof", UI.Tasktext.text);
		Assert.Equal("Mission - 5", UI.Tasknum.text);
		Assert.Equal("Difficulty : Easy", UI.lvldifficult.text);
		// Level 5 offers 9000 coins; RewardBands lists more levels.
		Assert.Equal("9000", UI.lvlreward.text);
		Assert.Equal("Mission: 5", UI._Targetmission.text);
		// LevelData's 3 targets and no hits yet show as "3/0".
		Assert.Equal("3/0", UI._Targetnum.text);
		Assert.Equal(3, GameManager._instance.mi_totalTargetToHit);
		Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
		// The open task page holds the clock at timeScale 0.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("InGame page", Scene.Output.ToString());
		Assert.Contains("_BGSoundsource plays _BGSounds0", Scene.Output.ToString());
		Assert.False(UI.Helpimage.activeSelf);
		Assert.False(UI.Hinttext.activeSelf);
	}

	[Fact]
	public void LevelOneShowsHelpThenTaskPage()
	{
		Scene.Start("GameScene 1");
		Assert.True(UI.Helpimage.activeSelf);
		Assert.False(UI.obj_Taskpopup.activeSelf);
		Assert.False(UI.obj_freebullets.activeSelf);
		// With the 0.5 s that Start already ran, help is still up at 8.0 s and has given way to
		// the task page by 8.6 s.
		PlayerLoop.Run(7.5f);
		Assert.True(UI.Helpimage.activeSelf);
		PlayerLoop.Run(0.6f);
		Assert.False(UI.Helpimage.activeSelf);
		Assert.True(UI.obj_Taskpopup.activeSelf);
	}

	[Fact]
	public void HeadShotOnlyLevelShowsHint()
	{
		Scene.Reset();
		// Built without Main so the flag is set before the first frame runs Awake and Start.
		Program.Build("GameScene");
		Scene.Find<LevelData>().isOnlyHeadSot = true;
		PlayerLoop.Run(0.5f);
		Assert.True(UI.Hinttext.activeSelf);
	}

	[Fact]
	public void ClosingTaskPageResumesAndOffersFreeBullets()
	{
		Play(4);
		Assert.Equal(1, Time.timeScale);
		Assert.False(UI.obj_Taskpopup.activeSelf);
		Assert.True(UI.obj_freebullets.activeSelf);
		// The free-bullet offer goes away between 4.9 and 5.1 s after the task page closes.
		PlayerLoop.Run(4.9f);
		Assert.True(UI.obj_freebullets.activeSelf);
		PlayerLoop.Run(0.2f);
		Assert.False(UI.obj_freebullets.activeSelf);
	}

	[Fact]
	public void PauseStopsClockAndSwitchesSound()
	{
		Play(2);
		UI.ShowPausepage();
		Assert.True(UI.obj_Pause.activeSelf);
		Assert.Equal(0, Time.timeScale);
		UI.OnButtonClick("Sound");
		Assert.Equal(0, StaticVariables.iSoundStatus);
		Assert.Equal(0, AudioListener.volume);
		// With sound off the button offers "Sound On"; the pause page and stopped clock stay as
		// they were.
		Assert.Equal("Sound On", UI.Sound_text.text);
		Assert.True(UI.obj_Pause.activeSelf);
		Assert.Equal(0, Time.timeScale);
		UI.OnButtonClick("Sound");
		Assert.Equal("Sound Off", UI.Sound_text.text);
		Assert.Equal(1, StaticVariables.iSoundStatus);
		UI.ShowPausepage();
		UI.Closepause();
		Assert.False(UI.obj_Pause.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseHomeLoadsMenuAndRetryOpensFailPage()
	{
		Play(2);
		UI.ShowPausepage();
		UI.OnButtonClick("Home");
		Assert.Equal("MenuScene", PlayerLoop.loadedScene);
		Assert.Equal(1, Time.timeScale);
		// Three frames: the load happens at the end of the first, which destroys UIHandler and
		// builds the menu with its ShopHandler.
		PlayerLoop.Run(0.1f);
		Assert.NotNull(Scene.Find<ShopHandler>());
		Assert.Null(Scene.Find<UIHandler>());

		Play(2);
		UI.ShowPausepage();
		UI.OnButtonClick("Retry");
		Assert.False(UI.obj_Pause.activeSelf);
		Assert.True(UI.obj_LF.activeSelf);
	}

	[Fact]
	public void LevelCompleteCountsUpAndUnlocksNextLevel()
	{
		Play(5);
		// Unlocked equals the level played, so the win unlocks level 6;
		// NoUnlockPastLastLevelOrOnReplay covers the other cases.
		StaticVariables.iUnlockLevels = 5;
		UI.OnHeadShot();
		UI.OnHeadShot();
		UI.ShowLevelComplete();
		// The level's 9000 plus 1000 for two headshots are credited at once, while the texts count
		// up over the next 1.6 s.
		Assert.Equal(10000, StaticVariables.iTotalCoins);
		Assert.Contains("score 10000", Scene.Output.ToString());
		Assert.True(UI.obj_LC.activeSelf);
		Assert.Equal("Mission 5 Completed..!!", UI._Mission.text);
		PlayerLoop.Run(1.6f);
		Assert.Equal("9000", UI._LC_LReward.text);
		Assert.Equal("1000", UI._LC_HReward.text);
		Assert.Equal("10000", UI._LC_TReward.text);
		Assert.Equal(1, UI._LCBg.alpha);
		Assert.Equal(eGameState.LevelWin, StaticVariables.mGameState);
		Assert.Equal(6, StaticVariables.iUnlockLevels);

		UI.OnButtonClick("Share");
		Assert.Contains("shared", Scene.Output.ToString());
		UI.OnButtonClick("freecoins");
		Assert.Equal(11000, StaticVariables.iTotalCoins);
		UI.OnButtonClick("Next");
		Assert.Equal("MenuScene", PlayerLoop.loadedScene);
		Assert.True(StaticVariables.isShowGuns);
	}

	[Fact]
	public void LevelFailRunsDownCircleThenCountsUp()
	{
		Play(2);
		StaticVariables.str_DeathReason = "Shot by a guard";
		UI.OnHeadShot();
		UI.ShowLevelFail();
		Assert.True(UI.obj_Prelclfailpage.activeSelf);
		Assert.False(UI.obj_InGameUI.activeSelf);
		PlayerLoop.Run(1 / 30f);
		// One frame after ShowLevelFail the circle has dropped from 1 to 0.996, checked to 4
		// decimals; the fail page then appears between 8.23 and 8.43 s after ShowLevelFail.
		Assert.Equal(0.996f, UI.Colorciecle.fillAmount, 4);
		PlayerLoop.Run(8.2f);
		Assert.False(UI.obj_LF.activeSelf);
		PlayerLoop.Run(0.2f);
		Assert.True(UI.obj_LF.activeSelf);
		Assert.False(UI.obj_Prelclfailpage.activeSelf);
		Assert.Equal("Shot by a guard", UI._LF_Reason.text);
		PlayerLoop.Run(1.6f);
		// One headshot before the fail is worth 100 here; with the level's 360 the total is 460,
		// which is also what the coins rise to.
		Assert.Equal("360", UI._LF_LReward.text);
		Assert.Equal("100", UI._LF_HReward.text);
		Assert.Equal("460", UI._LF_TReward.text);
		Assert.Equal(460, StaticVariables.iTotalCoins);
		Assert.Equal(eGameState.LevelFail, StaticVariables.mGameState);

		UI.OnButtonClick("Retry");
		Assert.Equal("MenuScene", PlayerLoop.loadedScene);
		Assert.True(StaticVariables.isShowGuns);
		StaticVariables.isShowGuns = false;
		// Cleared so the Home assert sees a load of its own.
		PlayerLoop.loadedScene = null;
		UI.OnButtonClick("Home");
		Assert.Equal("MenuScene", PlayerLoop.loadedScene);
		Assert.False(StaticVariables.isShowGuns);
	}

	[Fact]
	public void WatchAndContinueLoadsLoadingScene()
	{
		Play(2);
		UI.ShowLevelFail();
		UI.Watchandcontinue();
		Assert.Contains("rewarded video watched", Scene.Output.ToString());
		Assert.Equal("LoadingScene", PlayerLoop.loadedScene);
	}

	[Fact]
	public void RewardedOffersGiveBulletsAndGunFive()
	{
		Play(4);
		UI.freebullets();
		Assert.True(UI.freebullet);
		Assert.False(UI.obj_freebullets.activeSelf);

		// A skipped video leaves gun five locked and the gift box shown; GetString gives "" for a
		// key never set, so nothing was saved.
		AdManager.instance.videoWatched = false;
		UI.Gun5claim();
		Assert.Equal("10000", StaticVariables.strUnlockedGun);
		Assert.True(UI.obj_giftbox.activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("gun5unlocked"));
		AdManager.instance.videoWatched = true;
		UI.Gun5claim();
		Assert.Equal("10001", StaticVariables.strUnlockedGun);
		Assert.False(UI.obj_giftbox.activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString("gun5unlocked"));
		Assert.Equal("MenuScene", PlayerLoop.loadedScene);
	}

	[Fact]
	public void InPlayHitsHeadShotsAndVisibility()
	{
		Play(2);
		UI.PlayerGetHit(40);
		// A hit of 40 leaves the bar at 0.4 and the blood at 0.6.
		Assert.Equal(0.4f, UI._PlayerHeathProgressBar.fillAmount);
		Assert.Equal(0.6f, BleedBehavior.BloodAmount);

		UI.OnHeadShot();
		var text = UI.obj_headshotText;
		Assert.Equal(0, text.transform.localScale.x);
		// The headshot text grows from scale 0 to 1 within 1.1 s, fades to about half by 3.0 s and
		// out by 4.6 s, ending at y 350.
		PlayerLoop.Run(1.1f);
		Assert.Equal(1, text.transform.localScale.x);
		Assert.Equal(1, text.GetComponent<CanvasGroup>().alpha);
		PlayerLoop.Run(1.9f);
		Assert.Equal(0.5f, text.GetComponent<CanvasGroup>().alpha, 1);
		PlayerLoop.Run(1.6f);
		Assert.Equal(0, text.GetComponent<CanvasGroup>().alpha);
		Assert.Equal(350, text.transform.localPosition.y);

		UI.SetAimPointerVisibility(false);
		Assert.False(UI.img_AimPointer.enabled);
		UI.SetInGameUIVisibility(false);
		Assert.False(UI.obj_InGameUI.activeSelf);
		UI.SetInGameUIVisibility(true);
		Assert.True(UI.obj_InGameUI.activeSelf);
	}

	[Fact]
	public void ButtonsTheStateDoesNotHandleOnlySound()
	{
		Play(2);
		UI.OnButtonClick("Next");
		Assert.Null(PlayerLoop.loadedScene);
		Assert.Contains("plays _ButtonSound once", Scene.Output.ToString());

		// Right after ShowLevelComplete, before any frame, Next and freecoins do nothing: no load,
		// and the coins stay at the 2340 the win credited.
		UI.ShowLevelComplete();
		UI.OnButtonClick("Next");
		UI.OnButtonClick("freecoins");
		Assert.Null(PlayerLoop.loadedScene);
		Assert.Equal(2340, StaticVariables.iTotalCoins);
	}

	[Theory]
	[InlineData(3, 3510)]
	[InlineData(6, 10800)]
	[InlineData(7, 18900)]
	[InlineData(12, 54000)]
	[InlineData(20, 108000)]
	public void RewardBands(int level, int reward)
	{
		Scene.Start("GameScene " + level);
		Assert.Equal("" + reward, UI.lvlreward.text);
	}

	[Fact]
	public void FailScoreIsCappedAt450()
	{
		Play(3);
		UI.Levelfailpage();
		// Level 3 pays 3510 for a win (see RewardBands), yet the fail score shows 450.
		PlayerLoop.Run(1.5f);
		Assert.Equal("450", UI._LF_LReward.text);
	}

	[Theory]
	[InlineData(20, 20)]
	[InlineData(3, 5)]
	public void NoUnlockPastLastLevelOrOnReplay(int level, int unlocked)
	{
		Play(level);
		StaticVariables.iUnlockLevels = unlocked;
		UI.ShowLevelComplete();
		Assert.Equal(unlocked, StaticVariables.iUnlockLevels);
	}
}
