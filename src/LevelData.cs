/*
 * Per-level settings, reachable through Instance once Awake has run.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {

	public static LevelData Instance;

	public bool isOnlyHeadSot;
	public string _targetText;
	public int iTotalTarget;

	void Awake()
	{
		Instance = this;
	}
}
