/*
 * Runs the in-game HUD and the end-of-level screens for one play session. Start sets up the level,
 * showing a help image on level 1 or otherwise a task popup that pauses time, then starts music
 * and sets StaticVariables.mGameState to GamePlay. A failure first shows a countdown page drained
 * in Update, then the fail results, while a win goes straight to the complete results. Both award
 * coins from a level score plus headshotCount and animate the numbers with iTween. Only after that
 * do they set the state that OnButtonClick checks, so result buttons stay inert while the counters
 * run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, taken again in OnEnable only when empty, and cleared on disable, so
	/// callers must check it before use.
	/// </summary>
	public static UIHandler Instance;

	public GameObject Helpimage;
	public GameObject Hinttext;

	/// <summary>
	/// Reset to false in Start and set true only after a successful reward video in freebullets.
	/// </summary>
	public bool freebullet;


	public GameObject Freecoinsbuton,Freecoinsbutonlf;


	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	void OnDisable()
	{
		if (Instance)
		{
			Instance = null;
		}
	}

	public GameObject obj_LF,obj_LC, obj_Pause,obj_Taskpopup, obj_Prelclfailpage;

	public GameObject obj_giftbox,obj_freebullets;
	/// <summary>
	/// True while the countdown page is up. Update drains the circle only while it is set, and
	/// Levelfailpage clears it so the timeout fires once.
	/// </summary>
	bool isPreLevelFailShown=false;

	// UI COMMON
	public GameObject obj_headshotText;
	public Image _PlayerHeathProgressBar;
	int levelScore,headshotScore,TotalScore,headshotCount;

	// LC SCREEN

	[Header ("LEVEL COMPLETE")]
	public CanvasGroup _LCBg;
	public Text _LC_LReward,_LC_HReward,_LC_TReward,_Mission,_LC_App;

	[Header ("Game Pause")]
	public CanvasGroup _PAUSEBg;
	public Text Sound_text;

	[Header ("TaskPage")]
	public CanvasGroup _TaskBg;
	public Text Tasktext,Tasknum,lvldifficult,lvlreward, lvlrequied;
	/// <summary>
	/// Coin reward computed by Showtaskpage and paid on level complete. It stays 0 if Showtaskpage
	/// has not run.
	/// </summary>
	int levelreward;


	[Header ("PrelvlfailPage")]
	public Image Colorciecle;

	// LF SCREEN

	[Header ("LEVEL FAIL")]
	public CanvasGroup _LFBg;
	public Text _LF_LReward, _LF_HReward, _LF_TReward, _LF_Reason;

	// IN GAME UI

	[Header ("PLAY AREA")]
	public Text _TargetText;
	public Text _Targetmission,_Targetnum;
	public Image img_AimPointer;
	public GameObject obj_InGameUI;

	void Start()
	{
		print (StaticVariables.iCurrentLevel + "................Lvlvl");
		freebullet = false;

		if (LevelData.Instance.isOnlyHeadSot) {
			
			Hinttext.SetActive (true);
		}
		

		// Level 1 shows help for 8 s before the task page. Invoke runs on scaled time, which is
		// still running because no popup has paused it yet.
		if (StaticVariables.iCurrentLevel != 1) {
			Showtaskpage ();
		} else {
			Helpimage.SetActive (true);
			Invoke ("closehelp", 8f);
		}

		AdManager.instance.RunActions (AdManager.PageType.InGame, 1, 0);
		isPreLevelFailShown = false;
		SetStartData ();
		// With sound on, the music switches to the gameplay track, and Startsound pushes the
		// status through ChangeSoundState so that the volumes are reapplied.
		if (StaticVariables.iSoundStatus == 1) {
			if (SoundsHandler.Instance) {
				SoundsHandler.Instance.OnChangeBGSound (eBGSoundSource.GamePlay);
			}
			Startsound ();
		}
	}
	void closehelp()
	{
		Helpimage.SetActive (false);
		Showtaskpage ();
	}

	void Update()
	{
		if (isPreLevelFailShown)
		{

			// Drains 0.004 per rendered frame, so a full circle empties after 250 frames, about 4
			// s at 60 fps. Update also ignores Time.timeScale. Image clamps fillAmount at 0, so
			// the exact comparison with 0 is reached.
			Colorciecle.fillAmount -= 0.004f;

			if (Colorciecle.fillAmount==0) {

				Levelfailpage ();
			}



		}
	}
		

	#region BUTTON CLICKS
	// WHEN BUTTON CLICK
	public void OnButtonClick(string _btnName)
	{
		// Buttons act only in GamePlay, LevelWin or LevelFail. While the state is None, as it is
		// during the result animations, a press only plays the button sound, which follows every
		// press.
		switch (StaticVariables.mGameState)
		{
		case eGameState.GamePlay:
			{
				
				// Retry during play unpauses time and goes straight to the fail results, so the
				// fail coins are still added.
				if (_btnName == "Retry") {
					Time.timeScale = 1;
					Closepause ();
					Levelfailpage ();
				} else if (_btnName == "Sound") {
					if (SoundsHandler.Instance) {
						SoundsHandler.Instance.ChangeSoundState ();
					}
					checkForSoundButtons ();
				} else if (_btnName == "Home") {
					Time.timeScale = 1;

					OnHome ();
				}


			}
			break;
		case eGameState.LevelWin:
			{
				if(_btnName == "Share")
				{
					AdManager.instance.ShareIT ();
				}
				else
				{
					if (_btnName == "Next") {
						OnNext ();
					
					}
					else if (_btnName == "freecoins") {
						
					print("Free Coins");
						AdManager.instance.ShowRewardVideo(1000, AdManager.RewardType.Coins);
					}
				}



			}
			break;

		case eGameState.LevelFail:
			{
				if (_btnName == "Retry") {
					OnRetry();
				} else if (_btnName == "Home") {
					OnHome ();
				}
				else if (_btnName == "freecoins") {
					AdManager.instance.ShowRewardVideo(1000, AdManager.RewardType.Coins);
				}
			}
			break;


		}
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Button);
		}
	}
	void checkForSoundButtons()
	{
		// The label names the action, so status 0 shows "Sound On".
		if (StaticVariables.iSoundStatus == 0) {
			Sound_text.text = "Sound On";
		} else {
			Sound_text.text = "Sound Off";

		}
	}
	void OnRetry()
	{
		StaticVariables.isShowGuns = true;
		SceneManager.LoadScene ("MenuScene");
	}

	/// <summary>
	/// LoadScene completes on the next frame, so setting isShowGuns after the call still takes
	/// effect before the menu loads.
	/// </summary>
	void OnNext()
	{
		AdManager.instance.HideLCMoreGames ();
		SceneManager.LoadScene ("MenuScene");

		StaticVariables.isShowGuns = true;
	}

	void OnHome()
	{
		SceneManager.LoadScene ("MenuScene");
	}

	#endregion


	#region LEVEL FAIL
	/// <summary>
	/// Sets the state to None so buttons go inert, shows the countdown page and hides the HUD.
	/// Update then calls Levelfailpage when the countdown empties, unless a reward video reloads
	/// the level first.
	/// </summary>
	public void ShowLevelFail()
	{
		StaticVariables.mGameState = eGameState.None;
		obj_Prelclfailpage.SetActive(true);
		isPreLevelFailShown = true;

		SetInGameUIVisibility (false);
		AdManager.instance.RunActions (AdManager.PageType.PreLF, StaticVariables.iCurrentLevel, 0);
	}
	public void Watchandcontinue()
	{
		print ("watch and Continue");
		// Only a successful video reloads LoadingScene. On failure the countdown keeps running.
		AdManager.instance.ShowRewardVideoWithCallback ((bool result) =>{
			if(result)
			{
				SceneManager.LoadScene ("LoadingScene");
			}
		});
	}
	public void Levelfailpage()
	{
		
	

			StaticVariables.mGameState = eGameState.None;
			isPreLevelFailShown = false;
			obj_Prelclfailpage.SetActive (false);
			// Level score is 180 per level, capped at 450, and each headshot adds 100. Level 2
			// gives 360, while level 3 gives 540, which is capped to 450. Level 3 with 2 headshots
			// therefore adds 650 coins.
			levelScore = StaticVariables.iCurrentLevel * 180;
			if (levelScore > 450) {
				levelScore = 450;
			}
			headshotScore = headshotCount * 100;
			TotalScore = levelScore + headshotScore;
			StaticVariables.iTotalCoins += TotalScore;
			AdManager.instance.ShowLCMoreGames ();
			AdManager.instance.RunActions (AdManager.PageType.LF, StaticVariables.iCurrentLevel, 0);
			StartCoroutine (LFAnimation ());
	


	}



	#endregion


	#region LEVEL COMPLETE
	public void ShowLevelComplete()
	{
		StaticVariables.mGameState = eGameState.None;
		// Level score is the levelreward set by Showtaskpage, and headshots pay 500 each here.
		// Level 5 gives 9000, so with 2 headshots it totals 10000, which is added to coins and
		// submitted as the score.
		levelScore = levelreward;
		 headshotScore = headshotCount * 500;
		TotalScore = levelScore + headshotScore;
		StaticVariables.iTotalCoins += TotalScore;
		AdManager.instance.RunActions (AdManager.PageType.LC, StaticVariables.iCurrentLevel, 0);
		AdManager.instance.ShowLCMoreGames ();

		AdManager.instance.SubmitScore(StaticVariables.iTotalCoins);
		StartCoroutine (LCAnimation ());
	}
	#endregion


	#region HEADSHOT

	public void OnHeadShot()
	{
		headshotCount++;
		// Each headshot restarts the popup at (0, -150) with scale 0 and pops it to full size.
		// After 1.5 s it fades the popup out over 3 s while the popup rises.
		obj_headshotText.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -150, 0);
		obj_headshotText.transform.localScale = Vector3.zero;
		obj_headshotText.GetComponent<CanvasGroup> ().alpha = 1;
		iTween.ScaleTo (obj_headshotText, iTween.Hash ("scale", Vector3.one, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
		iTween.ValueTo(
			obj_headshotText,
			iTween.Hash(
				"from",			1f,
				"to",			0f,
				"time",			3f,
				"delay",		1.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", 	"headShotFade",
				"onupdatetarget", gameObject
			)
		);
		// The target y is read after the reset, so it is -150 + 500 = 350. The popup moves there
		// over 3 s, starting 1 s in.
		iTween.MoveTo (obj_headshotText, iTween.Hash ("y", obj_headshotText.GetComponent<RectTransform> ().anchoredPosition.y + 500f, "time", 3f, "delay", 1f, "easetype", iTween.EaseType.linear,"islocal",true));
	}

	void headShotFade(float val)
	{
		obj_headshotText.GetComponent<CanvasGroup> ().alpha = val;
	}
	#endregion

	#region USER_HIT
	public void PlayerGetHit( int health)
	{
		// Health is on a 0 to 100 scale. Dividing by 100f keeps the fraction, so 40 fills 0.4.
		_PlayerHeathProgressBar.fillAmount = health / 100f;
		BleedBehavior.BloodAmount = 0.6f;
	}

	#endregion


	IEnumerator LCAnimation()
	{
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.LevelComplete);
		}

		obj_LC.SetActive (true);

	
		_Mission.text = "Mission "+StaticVariables.iCurrentLevel + " Completed..!!";
		_LC_App.text = "Excellent..!!";

		// Fade and counters are zeroed before the panel animates, so values from an earlier result
		// are not shown.
		UpdateLCFade (0);
		UpdateLCReward (0);
		UpdateLCHeadsotReward (0);
		UpdateLCTotalReward (0);
		{
			// The next level unlocks only when this is the highest unlocked level and more levels
			// remain.
			if (StaticVariables.iCurrentLevel == StaticVariables.iUnlockLevels && StaticVariables.iTotalLevels > StaticVariables.iUnlockLevels)
			{
				StaticVariables.iUnlockLevels++;
			}
		}
		yield return new WaitForSeconds (0f);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0f,
				"to",			1f,
				"time",			.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLCFade",
				"onupdatetarget", gameObject
			)
		);
		// After 0.35 s the three counters start, staggered by 0, 0.25 and 0.5 s, and each runs 0.5
		// s. The last one therefore ends 1.0 s later, inside the 1.1 s wait.
		yield return new WaitForSeconds (.35f);

		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0,
				"to",			levelScore,
				"time",			.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLCReward",
				"onupdatetarget", gameObject
			)
		);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0,
				"to",			headshotScore,
				"time",			.5f,
				"delay",		0.25f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLCHeadsotReward",
				"onupdatetarget", gameObject
			)
		);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0,
				"to",			TotalScore,
				"time",			.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLCTotalReward",
				"onupdatetarget", gameObject,
				"delay",		0.5f
			)
		);
		yield return new WaitForSeconds (1.1f);
		// Result buttons become live only now, after the counters finish.
		StaticVariables.mGameState = eGameState.LevelWin;
	}

	public void Gun5claim(){
		AdManager.instance.ShowRewardVideoWithCallback((bool result) =>{ 
if(result)
		{
	SceneManager.LoadScene ("MenuScene");

		// Index 4 holds the fifth gun's flag, so strUnlockedGun needs at least five characters.
		// The scene load finishes on the next frame, so these lines still run.
		char[] unlockedGuns = StaticVariables.strUnlockedGun.ToCharArray();
		unlockedGuns[4] = '1';
		StaticVariables.strUnlockedGun = new string (unlockedGuns);
		obj_giftbox.SetActive (false);
		PlayerPrefs.SetString (StaticVariables.gun5unlocked, "true");
}
});
	}

	public void freebullets(){

		AdManager.instance.ShowRewardVideoWithCallback ((bool result) =>{
if(result)
	{
		obj_freebullets.SetActive(false);
		freebullet = true;


	}
});
	}
	public void closefreebullet(){
		obj_freebullets.SetActive (false);
	}

	void UpdateLCFade(float Val)
	{
		_LCBg.alpha = Val;
	}
	void UpdateLCReward(int Val)
	{
		_LC_LReward.text = "" + Val;
	}
	void UpdateLCHeadsotReward(int Val)
	{
		_LC_HReward.text = "" + Val;
	}

	void UpdateLCTotalReward(int Val)
	{
		_LC_TReward.text = ""+Val;
	}

	#region LF Animation
	IEnumerator LFAnimation()
	{
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.LevelFail);
		}
		
		obj_LF.SetActive (true);
		_LF_Reason.text = "" + StaticVariables.str_DeathReason;
		UpdateLFFade (0);
		UpdateLFReward (0);
		UpdateLFHeadsotReward (0);
		UpdateLFTotalReward (0);
		yield return new WaitForSeconds (0f);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0f,
				"to",			1f,
				"time",			.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLFFade",
				"onupdatetarget", gameObject
			)
		);
		yield return new WaitForSeconds (.35f);

		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0,
				"to",			levelScore,
				"time",			.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLFReward",
				"onupdatetarget", gameObject
			)
		);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0,
				"to",			headshotScore,
				"time",			.5f,
				"delay",		0.25f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLFHeadsotReward",
				"onupdatetarget", gameObject
			)
		);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",			0,
				"to",			TotalScore,
				"time",			.5f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "UpdateLFTotalReward",
				"onupdatetarget", gameObject,
				"delay",		0.5f
			)
		);
		yield return new WaitForSeconds (1.1f);
		StaticVariables.mGameState = eGameState.LevelFail;
	}
	void UpdateLFFade(float Val)
	{
		_LFBg.alpha = Val;
	}
	void UpdateLFReward(int Val)
	{
		_LF_LReward.text = "" + Val;
	}
	void UpdateLFHeadsotReward(int Val)
	{
		_LF_HReward.text = "" + Val;
	}
	void UpdateLFTotalReward(int Val)
	{
		_LF_TReward.text = ""+Val;
	}

	#endregion



	#region COMMON LC-LF SETUP
	void SetStartData()
	{
		_TargetText.text = ""+LevelData.Instance._targetText;
		_Targetmission.text = "Mission: "+StaticVariables.iCurrentLevel;
		GameManager._instance.mi_totalTargetToHit = LevelData.Instance.iTotalTarget;

		print (LevelData.Instance.iTotalTarget+"Num");
		_Targetnum.text = ""+LevelData.Instance.iTotalTarget+"/0";
	
		// The state becomes GamePlay here even though the task popup may already have paused time.
		StaticVariables.mGameState = eGameState.GamePlay;
	}

	void Showtaskpage()
	{
		obj_Taskpopup.SetActive (true);
    



		// Reward is the level times a multiplier: 1170 by default, 1800 for levels 4–6, 2700 for
		// 7–10, 4500 for 11–15, and 5400 for 16–20. Level 8 gives 21600, and level 21 falls back
		// to 24570.
		levelreward = StaticVariables.iCurrentLevel * 1170;

		
		if (StaticVariables.iCurrentLevel>=4 && StaticVariables.iCurrentLevel <= 6) {


			levelreward = StaticVariables.iCurrentLevel * 1800;
		}
		if (StaticVariables.iCurrentLevel>= 7 && StaticVariables.iCurrentLevel <= 10) {


			levelreward = StaticVariables.iCurrentLevel * 2700;
		}
		if (StaticVariables.iCurrentLevel>= 11 && StaticVariables.iCurrentLevel <= 15) {


			levelreward = StaticVariables.iCurrentLevel * 4500;
		}
		if (StaticVariables.iCurrentLevel>= 16 && StaticVariables.iCurrentLevel <= 20) {


			levelreward = StaticVariables.iCurrentLevel * 5400;
		}



Tasktext.text=""+LevelData.Instance._targetText;
Tasknum.text="Mission - "+StaticVariables.iCurrentLevel;
lvldifficult.text="Difficulty : "+MenuHandler.status;
lvlreward.text = "" + levelreward;
		
		// Freezes gameplay until CloseTaskpopup restores timeScale to 1.
		Time.timeScale = 0;

	}


	void Stopgame()
	{
		Time.timeScale = 0;
	}

	public void SetAimPointerVisibility(bool isVisible)
	{
		img_AimPointer.enabled = isVisible;
	}
	public void SetInGameUIVisibility(bool isVisible)
	{
		obj_InGameUI.SetActive (isVisible);
	}


	public void CloseTaskpopup(){
		print ("closetask");
		Time.timeScale = 1;
		obj_Taskpopup.SetActive (false);
		// From level 4 on, closing the task popup shows the free-bullets offer, which hides itself
		// after 5 s of unpaused time.
		if (StaticVariables.iCurrentLevel >= 4) {
			
			obj_freebullets.SetActive (true);
			Invoke ("closefreebullet", 5f);
		}
		print ("closetask popup");
	}
	void Startsound(){
		// Setting 0 first makes ChangeSoundState toggle the status to 1, so this always turns
		// sound on.
		StaticVariables.iSoundStatus = 0;
		SoundsHandler.Instance.ChangeSoundState ();
	}

	public void ShowPausepage()
	{
		obj_Pause.SetActive (true);
		Time.timeScale = 0;
	}
	public void Closepause()
	{
		obj_Pause.SetActive (false);
		Time.timeScale = 1;
	}

	#endregion

}
