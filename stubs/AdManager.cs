// Stand-in for the ad, share and leaderboard services: it says what it is asked, and a rewarded video is watched to the end unless a test says it is skipped.
using System;
using UnityEngine;

public class AdManager
{
	public static AdManager instance = new AdManager();

	public enum PageType { InGame, PreLF, LF, LC }

	public enum RewardType { Coins }

	public void RunActions(PageType page, int level, int value) => Debug.Log("Ads: actions of the " + page + " page, " + level + ", " + value);

	public void ShowRewardVideo(int amount, RewardType reward)
	{
		Debug.Log("Ads: rewarded video watched, reward " + amount + " " + reward);
		if (reward == RewardType.Coins)
			StaticVariables.iTotalCoins += amount;
	}

	public bool videoWatched = true;

	public void ShowRewardVideoWithCallback(Action<bool> done)
	{
		Debug.Log("Ads: rewarded video " + (videoWatched ? "watched" : "skipped"));
		done(videoWatched);
	}

	public void ShareIT() => Debug.Log("Share: the game is shared");

	public void ShowLCMoreGames() => Debug.Log("Ads: more games shown");

	public void HideLCMoreGames() => Debug.Log("Ads: more games hidden");

	public void SubmitScore(int score) => Debug.Log("Leaderboard: score " + score + " submitted");
}
