// The example does Unity's part: it builds a scene in code, runs the frames and delivers the clicks read from standard input.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The state last printed, keyed by object name or name plus member; each batch of frames
	/// prints only keys that are new or whose text changed, and keys that vanish are not printed.
	/// </summary>
	static Dictionary<string, string> shown = new Dictionary<string, string>();

	// args: the scene (GameScene or MenuScene) and the level chosen in the menu
	public static void Main(string[] args)
	{
		if (args.Length > 1)
			StaticVariables.iCurrentLevel = int.Parse(args[1]);
		// LoadScene only records the name; at the end of that frame PlayerLoop destroys every
		// object not kept and calls this, so a load from a button rebuilds the scene here.
		PlayerLoop.sceneLoaded = Build;
		Build(args.Length > 0 ? args[0] : "GameScene");
		// The first pass has an empty line, so the scene runs 0.5 s (15 frames) before any input;
		// each later line is one command plus 0.5 s, until ReadLine returns null at end of input.
		for (var line = ""; line != null; line = Console.ReadLine())
		{
			if (line != "")
				Command(line);
			PlayerLoop.Run(0.5f);
			var now = State();
			foreach (var item in now.Where(item => !shown.TryGetValue(item.Key, out var before) || before != item.Value))
				Console.WriteLine("  " + item.Key + item.Value);
			shown = now;
		}
	}

	public static void Build(string scene)
	{
		var scripts = new List<MonoBehaviour>();
		T Add<T>(string name) where T : MonoBehaviour
		{
			var script = new GameObject(name).AddComponent<T>();
			scripts.Add(script);
			return script;
		}
		// Object's bool conversion is false for null or destroyed, so a SoundsHandler still live
		// from an earlier scene is reused, not duplicated.
		if (!SoundsHandler.Instance)
			Add<SoundsHandler>("SoundsHandler");
		if (scene == "GameScene")
		{
			var level = Add<LevelData>("LevelData");
			level._targetText = "Shoot the 3 guards on the roof";
			level.iTotalTarget = 3;
			Add<GameManager>("GameManager");
			var ui = Add<UIHandler>("UIHandler");
			scripts.ForEach(Fill);
			// Fill gives obj_headshotText only a bare GameObject, so the CanvasGroup whose alpha
			// State prints and the tests read is added here.
			ui.obj_headshotText.AddComponent<CanvasGroup>();
			// Hidden before the first frame, these pages get no Awake, OnEnable or Start until
			// shown, because frames wake components of active objects only.
			foreach (var page in new[] { ui.Helpimage, ui.Hinttext, ui.obj_LF, ui.obj_LC, ui.obj_Pause, ui.obj_Taskpopup, ui.obj_Prelclfailpage, ui.obj_freebullets })
				page.SetActive(false);
		}
		else if (scene == "MenuScene")
		{
			Add<CommonUIHandler>("CommonUIHandler").obj_StorePage = Add<ShopHandler>("obj_StorePage").gameObject;
			Add<TitleEyeEffect>("TitleEyeEffect");
			scripts.ForEach(Fill);
		}
		else
			Console.WriteLine("  " + scene + " is not built here");
		// Taken as the baseline so the new scene is not printed in full, only what the frames then
		// change.
		shown = State();
	}

	// a blank placeholder, named after the field, for each object field that a scene would set
	static void Fill(MonoBehaviour script)
	{
		foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			var type = field.FieldType;
			// && binds tighter than ||: a field is skipped when it is private without
			// SerializeField, or when it already holds a value.
			if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || field.GetValue(script) != null)
				continue;
			if (type == typeof(GameObject))
				field.SetValue(script, new GameObject(field.Name));
			else if (type == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (type == typeof(AudioClip[]))
				field.SetValue(script, new[] { new AudioClip { name = field.Name + 0 }, new AudioClip { name = field.Name + 1 } });
			else if (typeof(Component).IsAssignableFrom(type))
				field.SetValue(script, new GameObject(field.Name).AddComponent(type));
		}
	}

	public static Component Find(string script)
	{
		var type = typeof(UIHandler).Assembly.GetType(script);
		// FirstOrDefault(c => c) uses Object's bool conversion, so objects without the script are
		// passed over and the first match in objects order wins.
		return type == null ? null : PlayerLoop.objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c);
	}

	// `Script.Method [argument]`, or `wait N`
	public static void Command(string line)
	{
		var words = line.Split(' ', 2);
		if (words[0] == "wait")
		{
			PlayerLoop.Run(words.Length < 2 ? 0 : float.Parse(words[1]));
			return;
		}
		// The added dot makes names[1] exist: "UIHandler.OnButtonClick" gives OnButtonClick, while
		// a bare "UIHandler" gives an empty name, no method and the "no ... in this scene"
		// message.
		var names = (words[0] + ".").Split('.');
		var script = Find(names[0]);
		var method = script?.GetType().GetMethod(names[1]);
		if (method == null)
		{
			Console.WriteLine("  no " + words[0] + " in this scene");
			return;
		}
		var type = method.GetParameters().FirstOrDefault()?.ParameterType;
		if (type != null && words.Length < 2)
		{
			Console.WriteLine("  " + words[0] + " needs a value");
			return;
		}
		// Enum parameters are parsed by name, as in "SoundsHandler.OnChangeBGSound NOSound";
		// others go through Convert.ChangeType, so "UIHandler.PlayerGetHit 40" passes 40 in the
		// parameter's type.
		var argument = type == null ? null : type.IsEnum ? Enum.Parse(type, words[1]) : Convert.ChangeType(words[1], type);
		method.Invoke(script, type == null ? null : new[] { argument });
	}

	static Dictionary<string, string> State()
	{
		var state = new Dictionary<string, string>();
		foreach (var o in PlayerLoop.objects)
		{
			state[o.name] = o.activeSelf ? " shown" : " hidden";
			if (o.GetComponent<Text>() is Text text)
				state[o.name + ".text"] = " = " + text.text;
			if (o.GetComponent<Image>() is Image image)
			{
				state[o.name + ".fillAmount"] = " = " + image.fillAmount.ToString("0.###");
				state[o.name + ".color.a"] = " = " + image.color.a.ToString("0.###");
				state[o.name + ".enabled"] = " = " + image.enabled;
			}
			if (o.GetComponent<CanvasGroup>() is CanvasGroup group)
				state[o.name + ".alpha"] = " = " + group.alpha.ToString("0.###");
		}
		return state;
	}
}
