/*
 * Registers itself as Instance on Awake and hides the store page on request.
 */
using UnityEngine;

public class CommonUIHandler : MonoBehaviour {

	public static CommonUIHandler Instance;

	public GameObject obj_StorePage;

	void Awake()
	{
		Instance = this;
	}

	public void CloseStorePage()
	{
		obj_StorePage.SetActive (false);
	}
}
