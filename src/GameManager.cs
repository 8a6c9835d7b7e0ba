/*
 * Registers itself as _instance on Awake and holds the level's target count.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager _instance;

	public int mi_totalTargetToHit;

	void Awake()
	{
		_instance = this;
	}
}
