/*
 * Drives a three-tab shop panel in which pages 1, 2 and 3 each pair a content object with a
 * selected tab graphic, while the other tabs show their unselected graphic. Each time the panel is
 * enabled it redraws the current page and fills that page's price labels from
 * ExternalInterfaceHandler. Button presses arrive as names through OnButtonClick, which locks
 * input and runs the action 0.15 s later through Invoke. SetSelectedPage reopens input when it
 * finishes, and Back closes the shop through CommonUIHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopHandler : MonoBehaviour {

	
	/// <summary>
	/// Current tab, from 1 to 3. A value outside that range hides every content page and shows all
	/// three unselected tab graphics.
	/// </summary>
	public int iSelectedPage=1;

	public GameObject obj_StoreSelected;
	public GameObject obj_StoreUnselected;

	public GameObject obj_CashSelected;
	public GameObject obj_CashUnselected;

	public GameObject obj_GemsSelected;
	public GameObject obj_GemsUnselected;

	public GameObject obj_Store, obj_Cash, obj_Gem;

	public GameObject obj_Prev,obj_Next;
	/// <summary>
	/// Input gate. A button press clears it, so further taps are ignored during the 0.15 s delay
	/// until SetSelectedPage sets it again.
	/// </summary>
	bool isTouch=true;

	void OnEnable()
	{
		SetSelectedPage ();
	}

	/// <summary>
	/// Everything is hidden first so that no earlier tab stays lit, and then only the objects for
	/// iSelectedPage are enabled.
	/// </summary>
	public void SetSelectedPage()
	{
		obj_Store.SetActive (false);
		obj_Cash.SetActive (false);
		obj_Gem.SetActive (false);

		obj_StoreSelected.SetActive (false);
		obj_CashSelected.SetActive (false);
		obj_GemsSelected.SetActive (false);

		obj_StoreUnselected.SetActive (false);
		obj_CashUnselected.SetActive (false);
		obj_GemsUnselected.SetActive (false);
		

		if (iSelectedPage == 1) {
			obj_StoreSelected.SetActive (true);
			obj_Store.SetActive (true);
			SetData_Store ();
		} else if (iSelectedPage == 2) {
			obj_CashSelected.SetActive (true);
			obj_Cash.SetActive (true);
			SetData_Cash ();
		} else if (iSelectedPage == 3) {
			obj_GemsSelected.SetActive (true);
			obj_Gem.SetActive (true);
			SetData_Gem ();
		}
		// The unselected graphics are driven by the page number after the branch. For page 2,
		// Store and Gems show unselected while Cash shows selected.
		obj_StoreUnselected.SetActive (iSelectedPage != 1);
		obj_CashUnselected.SetActive (iSelectedPage != 2);
		obj_GemsUnselected.SetActive (iSelectedPage != 3);
		// The arrows are refreshed on every redraw, so they always match the page just shown.
		CheckForNextPrev ();

		isTouch = true;
	}
		

	/// <summary>
	/// Names must match exactly; for example, "Cash" selects page 2. An unknown name does nothing
	/// and leaves input open. Invoke finds OnPrev, OnNext, SetSelectedPage and OnClose by their
	/// string names, so renaming any of them breaks these calls without a compile error.
	/// </summary>
	public void OnButtonClick(string btnName)
	{
		if (!isTouch)
			return;
		if(btnName=="Prev")
		{
			isTouch=false;
			Invoke("OnPrev",0.15f);
		}
		else if(btnName=="Next")
		{
			isTouch=false;
			Invoke("OnNext",0.15f);
		}
		else if(btnName=="Store")
		{
			isTouch=false;
			iSelectedPage=1;
			Invoke("SetSelectedPage",0.15f);
		}
		else if(btnName=="Gem")
		{
			isTouch=false;
			iSelectedPage=3;
			Invoke("SetSelectedPage",0.15f);
		}
		else if(btnName=="Cash")
		{
			isTouch=false;
			iSelectedPage=2;
			Invoke("SetSelectedPage",0.15f);
		}
		else if(btnName=="Back")
		{
			isTouch=false;
			Debug.Log("CLOSE");
			Invoke("OnClose",0.15f);
		}
	}
		void OnClose()
		{
		Debug.Log("CLOSEEEEEE");
			CommonUIHandler.Instance.CloseStorePage();
		}
	/// <summary>
	/// Stops at page 1. Otherwise it steps back one page and redraws at once, because the delay has
	/// already passed.
	/// </summary>
	void OnPrev()
	{
		if (iSelectedPage <= 1)
			return;
		iSelectedPage--;
		SetSelectedPage ();
	}

	/// <summary>
	/// Advances only up to page 2. From page 2 or 3 it returns without a change, so page 3 is
	/// reached only through the Gem button.
	/// </summary>
	void OnNext()
	{
		
		if (iSelectedPage >= 2)
			return;
		iSelectedPage++;
		SetSelectedPage ();
	}
	/// <summary>
	/// Both arrows are re-enabled first. Then Prev is hidden on page 1, and Next is hidden on page
	/// 2 or higher. Page 3, for example, shows only Prev.
	/// </summary>
	void CheckForNextPrev()
	{
		obj_Prev.SetActive (true);
		obj_Next.SetActive (true);
		if (iSelectedPage == 1)
		{
			obj_Prev.SetActive (false);
		}
		else if (iSelectedPage >= 2)
		{
			obj_Next.SetActive (false);
		}

	}

	[Header ("STORE")]
	//Store
	public Text txt_Levels_Buy;
	public Text txt_Vehicles_Buy;
	public Text txt_LevelsVehicles_Buy;
	public Text txt_NoAds_Buy;

	/// <summary>
	/// Each label is optional, and a missing Text reference is skipped. Each price string is
	/// requested from ExternalInterfaceHandler using the product enum value cast to int.
	/// </summary>
	void SetData_Store()
	{
		if (txt_Levels_Buy)
		{
			txt_Levels_Buy.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_Levels);
		}
		if (txt_LevelsVehicles_Buy)
		{
			txt_LevelsVehicles_Buy.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_LevelsVehicles);
		}
		if (txt_Vehicles_Buy) {
			txt_Vehicles_Buy.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_Vehicles);
		}
		if (txt_NoAds_Buy)
		{
			txt_NoAds_Buy.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_RemoveAds);
		}
	}

	//GEM
	[Header ("GEMs")]
	public Text txt_Gem_1;
	public Text txt_Gem_2;
	public Text txt_Gem_3;
	/// <summary>
	/// Follows the same optional-label pattern as SetData_Store and fills the three gem labels, but
	/// only when page 3 is drawn.
	/// </summary>
	void SetData_Gem()
	{
		if (txt_Gem_1)
		{
			txt_Gem_1.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_Levels);
		}
		if (txt_Gem_2)
		{
			txt_Gem_2.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_LevelsVehicles);
		}
		if (txt_Gem_3) {
			txt_Gem_3.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_Vehicles);
		}
	
	}

	//CASH
	[Header ("GECASH")]
	public Text txt_Cash_1;
	public Text txt_Cash_2;
	public Text txt_Cash_3;
	/// <summary>
	/// Follows the same optional-label pattern and fills the three cash labels, but only when page
	/// 2 is drawn.
	/// </summary>
	void SetData_Cash()
	{
		if (txt_Cash_1)
		{
			txt_Cash_1.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_Levels);
		}
		if (txt_Cash_2)
		{
			txt_Cash_2.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_LevelsVehicles);
		}
		if (txt_Cash_3) {
			txt_Cash_3.text =  "" + ExternalInterfaceHandler.Instance.getStringForBuyButtons ((int)eIAP_Product_Types.Buy_Vehicles);
		}
	}
}
