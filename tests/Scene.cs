using UnityEngine;
using Xunit;

// the tests share StaticVariables and the engine's clock
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	/// <summary>
	/// This test's console; Reset replaces it so text from an earlier test is not counted.
	/// </summary>
	public static StringWriter Output;

	// a fresh game, with nothing left from the test before
	public static void Reset()
	{
		PlayerLoop.Reset();
		AdManager.instance = new AdManager();
		StaticVariables.iSoundStatus = 1;
		StaticVariables.iCurrentLevel = 1;
		StaticVariables.iUnlockLevels = 1;
		StaticVariables.iTotalCoins = 0;
		StaticVariables.isShowGuns = false;
		StaticVariables.strUnlockedGun = "10000";
		Console.SetOut(Output = new StringWriter());
	}

	// starts the example as `dotnet run --project example -- args` does, with no input
	public static void Start(string args)
	{
		Reset();
		// With empty input, Main runs its first half second and returns.
		Console.SetIn(new StringReader(""));
		Program.Main(args.Split(' '));
	}

	public static T Find<T>() where T : Component => (T)Program.Find(typeof(T).Name);

	/// <summary>
	/// Throws when no object has that name.
	/// </summary>
	public static T Get<T>(string name) => PlayerLoop.objects.Find(o => o.name == name).GetComponent<T>();
}
