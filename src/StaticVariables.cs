/// <summary>
/// Game-wide enums and static state that outlive scene loads: sound switch, current, total and
/// unlocked levels, coins, game state, and one '0' or '1' per gun in strUnlockedGun, where the
/// tests expect claiming gun five to turn "10000" into "10001".
/// </summary>
public enum eGameState { None, GamePlay, LevelWin, LevelFail }

public enum eBGSoundSource { GamePlay, NOSound }

public enum eEffectSoundSource { Button, LevelFail, LevelComplete, Carchange, Crash, hit }

public enum eIAP_Product_Types { Buy_Levels, Buy_Vehicles, Buy_LevelsVehicles, Buy_RemoveAds }

public class StaticVariables {

	public static int iSoundStatus = 1;
	public static int iCurrentLevel = 1;
	public static int iTotalLevels = 20;
	public static int iUnlockLevels = 1;
	public static int iTotalCoins;

	public static eGameState mGameState;
	public static bool isShowGuns;

	// a '0' or '1' for each gun
	public static string strUnlockedGun = "10000";
	public static string gun5unlocked = "gun5unlocked";
	public static string str_DeathReason;
}
