/*
 * Central audio player that survives scene loads and is reached through a static Instance. One
 * AudioSource plays background music chosen by eBGSoundSource, and the other plays one-shot
 * effects chosen by eEffectSoundSource. Sound on or off comes from StaticVariables.iSoundStatus (0
 * or 1), which scales the music volume, the effect volume and the global AudioListener. A music
 * change fades in over three seconds through iTween, which calls updateVolumeItween by name on
 * each step.
 */
using UnityEngine;
using UnityEngine.Events;

public class SoundsHandler : MonoBehaviour {

	public static SoundsHandler Instance;

	[SerializeField]	AudioSource _BGSoundsource, _EffectsSoundssource;

	public AudioClip[] _BGSounds;
	public AudioClip _ButtonSound,_LFSound,_LCSound,_Carchange,_HitWall;
	public AudioClip[]  _CrashSounds,_Hit;

	float BGVolume = 0.5f;


	/// <summary>
	/// Last requested music. It starts as NOSound, so an initial NOSound request returns early
	/// without stopping anything.
	/// </summary>
	eBGSoundSource mState=eBGSoundSource.NOSound;


	void Awake()
	{
		SoundsHandler.Instance = this;
		DontDestroyOnLoad (this);
		SetSoundOnAwake ();
	}

	/// <summary>
	/// Toggles 1 to 0 and 0 to 1, and any other value becomes 1. It then mutes or unmutes all audio
	/// through AudioListener.volume. The music source ends at 0.5 either way.
	/// </summary>
	public void ChangeSoundState()
	{
		print ("Sound" + StaticVariables.iSoundStatus);
		if (StaticVariables.iSoundStatus == 1)
		{
			StaticVariables.iSoundStatus = 0;
		}
		else
		{
			StaticVariables.iSoundStatus = 1;
		}
		updateVolumeItween (StaticVariables.iSoundStatus);
		AudioListener.volume = StaticVariables.iSoundStatus;
		_BGSoundsource.volume = 0.5f;
		print ("Sound" + StaticVariables.iSoundStatus);
	}

	void SetSoundOnAwake()
	{
		_EffectsSoundssource.volume = StaticVariables.iSoundStatus;
		// Music volume is the status capped at 0.5: status 1 gives 0.5 and status 0 gives 0. The
		// value is applied at once, with no fade.
		BGVolume=Mathf.Min(StaticVariables.iSoundStatus,0.5f);
		updateVolumeItween (BGVolume);
	}


	public void OnChangeBGSound(eBGSoundSource mSource)
	{
		print ("mSource" + mSource + "mState" + mState);
		// Repeating the current request does nothing, so calling this every scene load doesn't
		// restart the track.
		if (mState == mSource)
			return;

		mState = mSource;

		if (mSource == eBGSoundSource.NOSound)
		{
			_BGSoundsource.Stop();
			return;
		}


		// The enum value indexes _BGSounds directly, so the array order must match eBGSoundSource.
		_BGSoundsource.clip = _BGSounds[(int)mSource];
		_BGSoundsource.Play();
		_BGSoundsource.volume = 0;

		 // Target volume is 0.5, or 0.7 for GamePlay, and never above the status, so it is 0 when
		 // sound is off. Playback starts at 0 and fades up.
		 BGVolume=Mathf.Min(StaticVariables.iSoundStatus,0.5f);
		if (mSource == eBGSoundSource.GamePlay)
		{
			BGVolume=Mathf.Min(StaticVariables.iSoundStatus,0.7f);
		}
		FadeVolumeOfBG (false);
	}

	public void FadeVolumeOfBG(bool FadeOut)
	{
		float To = 0;

		if (FadeOut) {
			
			To = 0;
		} else
		{
			To = BGVolume;
		}

		// Tweens from the current volume, so a fade started mid-fade continues from wherever the
		// volume is.
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",				 _BGSoundsource.volume,
				"to",           To,
				"time",         3f,
				"easetype",   iTween.EaseType.linear,
				"onupdate",   "updateVolumeItween",
				"onupdatetarget", gameObject
			)
		);

	}

	public void updateVolumeItween(float vl){
		_BGSoundsource.volume = vl;
	}

	public void OnPlayEffect(eEffectSoundSource mEffects)
	{
		switch (mEffects)
		{
		case eEffectSoundSource.Button:
			{
				PlayButtonSound ();
			}
			break;

		case eEffectSoundSource.LevelFail:
			{
				PlayLevelFail ();
			}
			break;

		case eEffectSoundSource.LevelComplete:
			{
				PlayLevelComplete ();
			}
			break;

		case eEffectSoundSource.Carchange:{
				PlayCarchange();
			}
			break;


		case eEffectSoundSource.Crash:{
				PlayCarCrash ();
			}
			break;
		case eEffectSoundSource.hit:{
				PlayHit ();
			}
			break;

		}
	}
		
		
	void PlayButtonSound()
	{
		_EffectsSoundssource.PlayOneShot (_ButtonSound);
	}
	void PlayLevelComplete()
	{
		_EffectsSoundssource.PlayOneShot (_LCSound);
	}
	void PlayLevelFail()
	{
		_EffectsSoundssource.PlayOneShot (_LFSound);
	}
	void PlayCarchange(){
		_EffectsSoundssource.PlayOneShot (_Carchange);
	}
	void PlayCarCrash()
	{
		
		// Random.Range with ints excludes its upper bound, so any clip can be picked. The array
		// needs at least one clip.
		_EffectsSoundssource.PlayOneShot (_CrashSounds[Random.Range(0,_CrashSounds.Length)]);
	}
	void PlayHit()
	{
		
		_EffectsSoundssource.PlayOneShot (_Hit[Random.Range(0,_Hit.Length)]);
	}

}
