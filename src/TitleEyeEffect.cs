/*
 * Pulses an Image's alpha forever. FadeIn tweens it to 1 and schedules FadeOut, and FadeOut tweens
 * it to 0.1 and schedules FadeIn, each leg taking 2.25 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleEyeEffect : MonoBehaviour {

	public Image _img;

	/// <summary>
	/// Starts at 1, so the first FadeIn simply holds full opacity for one cycle.
	/// </summary>
	float alphaVal=1;


	void Awake()
	{
		FadeIn();
	}

	public void FadeIn()
	{
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",	 alphaVal,
				"to",    1f,
				"time",  2.25f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "OnValueChange",
				"onupdatetarget", gameObject
			)
		);
		Invoke ("FadeOut", 2.4f);
	}

	public void FadeOut()
	{
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",	 alphaVal,
				"to",    .1f,
				"time",  2.25f,
				"easetype", iTween.EaseType.linear,
				"onupdate", "OnValueChange",
				"onupdatetarget", gameObject
			)
		);
		Invoke ("FadeIn", 2.27f);
	}

	public void OnValueChange(float valChange)
	{
		alphaVal = valChange;
		_img.color = new Color (_img.color.r, _img.color.g, _img.color.b, alphaVal);
	}
}
