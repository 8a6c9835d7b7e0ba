using UnityEngine;

public class MenuHandler : MonoBehaviour {

	// the difficulty that the menu sets
	public static string status = "Easy";
}
