/*
 * Drives the MenuScene's ShopHandler, TitleEyeEffect and SoundsHandler and checks which pages, tab
 * markers, texts and sounds are shown, with prices taken from ExternalInterfaceHandler. Each test
 * starts through Scene.Start, so 0.5 s of frames have run before its first step. Click leaves
 * frames after each button so the shop's delayed changes land before the asserts, and AssertPage
 * checks one page at a time against its tab markers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSceneTests
{
	static ShopHandler Shop => Scene.Find<ShopHandler>();

	/// <summary>
	/// The enum's value indexes ExternalInterfaceHandler's price list, so Buy_Levels is the first
	/// price.
	/// </summary>
	static string Price(eIAP_Product_Types product) => ExternalInterfaceHandler.Instance.getStringForBuyButtons((int)product);

	static void Click(string button)
	{
		Shop.OnButtonClick(button);
		// Each click gets 0.2 s (6 frames), so the shop's delayed changes are in place before the
		// asserts.
		PlayerLoop.Run(0.2f);
	}

	static void AssertPage(GameObject page, GameObject selected, params GameObject[] unselected)
	{
		// Exactly the named page among the three must be shown; tab markers are only checked where
		// they are passed in.
		foreach (var other in new[] { Shop.obj_Store, Shop.obj_Cash, Shop.obj_Gem })
			Assert.Equal(other == page, other.activeSelf);
		Assert.True(selected.activeSelf);
		Assert.All(unselected, tab => Assert.True(tab.activeSelf));
	}

	[Fact]
	public void ShopOpensOnStorePage()
	{
		Scene.Start("MenuScene");
		AssertPage(Shop.obj_Store, Shop.obj_StoreSelected, Shop.obj_CashUnselected, Shop.obj_GemsUnselected);
		Assert.False(Shop.obj_StoreUnselected.activeSelf);
		Assert.Equal(Price(eIAP_Product_Types.Buy_Levels), Shop.txt_Levels_Buy.text);
		Assert.Equal(Price(eIAP_Product_Types.Buy_Vehicles), Shop.txt_Vehicles_Buy.text);
		Assert.Equal(Price(eIAP_Product_Types.Buy_LevelsVehicles), Shop.txt_LevelsVehicles_Buy.text);
		Assert.Equal(Price(eIAP_Product_Types.Buy_RemoveAds), Shop.txt_NoAds_Buy.text);
		// On the first page Prev is hidden and Next shown; on the cash and gem pages Next is
		// hidden.
		Assert.False(Shop.obj_Prev.activeSelf);
		Assert.True(Shop.obj_Next.activeSelf);
	}

	[Fact]
	public void TabsAndArrowsShowTheirPage()
	{
		Scene.Start("MenuScene");
		Click("Gem");
		AssertPage(Shop.obj_Gem, Shop.obj_GemsSelected, Shop.obj_StoreUnselected, Shop.obj_CashUnselected);
		Assert.Equal(Price(eIAP_Product_Types.Buy_Levels), Shop.txt_Gem_1.text);
		Assert.False(Shop.obj_Next.activeSelf);
		Click("Store");
		AssertPage(Shop.obj_Store, Shop.obj_StoreSelected, Shop.obj_CashUnselected, Shop.obj_GemsUnselected);
		Click("Next");
		AssertPage(Shop.obj_Cash, Shop.obj_CashSelected, Shop.obj_StoreUnselected, Shop.obj_GemsUnselected);
		Assert.Equal(Price(eIAP_Product_Types.Buy_LevelsVehicles), Shop.txt_Cash_2.text);
		Assert.False(Shop.obj_Next.activeSelf);
		Assert.True(Shop.obj_Prev.activeSelf);
		Click("Prev");
		AssertPage(Shop.obj_Store, Shop.obj_StoreSelected, Shop.obj_CashUnselected, Shop.obj_GemsUnselected);
		Click("Cash");
		AssertPage(Shop.obj_Cash, Shop.obj_CashSelected, Shop.obj_StoreUnselected, Shop.obj_GemsUnselected);
	}

	[Fact]
	public void SecondClickWithinItsTimeIsIgnored()
	{
		Scene.Start("MenuScene");
		Shop.OnButtonClick("Gem");
		Click("Cash");
		// Gem was clicked without running frames, so Cash comes within its time and is dropped:
		// the gem page stays.
		AssertPage(Shop.obj_Gem, Shop.obj_GemsSelected, Shop.obj_StoreUnselected, Shop.obj_CashUnselected);
	}

	[Fact]
	public void BackClosesStorePage()
	{
		Scene.Start("MenuScene");
		Shop.OnButtonClick("Back");
		PlayerLoop.Run(0.1f);
		// The store page is still shown 0.1 s after Back and hidden by 0.2 s.
		Assert.True(CommonUIHandler.Instance.obj_StorePage.activeSelf);
		PlayerLoop.Run(0.1f);
		Assert.False(CommonUIHandler.Instance.obj_StorePage.activeSelf);
	}

	[Fact]
	public void TitleEyePulses()
	{
		Scene.Start("MenuScene");
		var eye = Scene.Find<TitleEyeEffect>()._img;
		// Counting Start's 0.5 s: fully opaque at 2.4 s, about 0.5 to 0.65 at 3.5 s, near 0.1 at
		// 4.7 s, opaque again at 7.07 s and fading by 7.47 s.
		PlayerLoop.Run(1.9f);
		Assert.Equal(1, eye.color.a);
		PlayerLoop.Run(1.1f);
		Assert.InRange(eye.color.a, 0.5f, 0.65f);
		PlayerLoop.Run(1.2f);
		Assert.InRange(eye.color.a, 0.1f, 0.12f);
		PlayerLoop.Run(2.37f);
		Assert.Equal(1, eye.color.a);
		PlayerLoop.Run(0.4f);
		Assert.True(eye.color.a < 1);
	}

	[Fact]
	public void SoundSwitchesAndMusicFadesIn()
	{
		Scene.Start("MenuScene");
		var sounds = SoundsHandler.Instance;
		sounds.ChangeSoundState();
		Assert.Equal(0, StaticVariables.iSoundStatus);
		Assert.Equal(0, AudioListener.volume);
		sounds.ChangeSoundState();
		Assert.Equal(1, StaticVariables.iSoundStatus);
		Assert.Equal(1, AudioListener.volume);

		var music = Scene.Get<AudioSource>("_BGSoundsource");
		sounds.OnChangeBGSound(eBGSoundSource.GamePlay);
		Assert.True(music.isPlaying);
		Assert.Equal("_BGSounds0", music.clip.name);
		// Music starts at volume 0 and reaches 0.35 after 1.5 s; asking again for the same music
		// does not play it a second time, and the volume is 0.7 after 1.6 s more.
		Assert.Equal(0, music.volume);
		PlayerLoop.Run(1.5f);
		Assert.Equal(0.35f, music.volume, 2);
		sounds.OnChangeBGSound(eBGSoundSource.GamePlay);
		PlayerLoop.Run(1.6f);
		Assert.Equal(0.7f, music.volume);
		Assert.Single(Scene.Output.ToString().Split("plays _BGSounds0")[1..]);
		sounds.OnChangeBGSound(eBGSoundSource.NOSound);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void EffectsPlayTheirClips()
	{
		Scene.Start("MenuScene");
		foreach (var effect in Enum.GetValues<eEffectSoundSource>())
			SoundsHandler.Instance.OnPlayEffect(effect);
		var output = Scene.Output.ToString();
		foreach (var clip in new[] { "_ButtonSound", "_LFSound", "_LCSound", "_Carchange", "_CrashSounds", "_Hit" })
			Assert.Contains("_EffectsSoundssource plays " + clip, output);
	}
}
