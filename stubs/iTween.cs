// Replacement of the iTween tween library, which no registry serves: own code, with the calls that the scripts make.
// Each tween is a component on the tweened GameObject that the player loop updates with the scaled time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutElastic }

	Hashtable args;
	string kind;
	float elapsed;
	bool begun;
	Vector3 start;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args) => Add(target, args, "value");

	public static void ScaleTo(GameObject target, Hashtable args) => Add(target, args, "scale");

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, "move");

	static void Add(GameObject target, Hashtable args, string kind)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.kind = kind;
	}

	float Get(string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(1, (elapsed - Get("delay")) / Get("time"));
		if (t < 0)
			return;
		var transform = gameObject.transform;
		if (!begun)
		{
			begun = true;
			start = kind == "scale" ? transform.localScale : transform.localPosition;
		}
		float e = t == 1 || (EaseType)args["easetype"] == EaseType.linear ? t
			: 1 + (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * 2 * Math.PI / 3));
		if (kind == "value")
		{
			float value = Lerp(Get("from"), Get("to"), e);
			foreach (var c in ((GameObject)args["onupdatetarget"]).components.ToList())
			{
				var method = PlayerLoop.Message(c, (string)args["onupdate"]);
				method?.Invoke(c, new[] { Convert.ChangeType(value, method.GetParameters()[0].ParameterType) });
			}
		}
		else if (kind == "scale")
		{
			var scale = (Vector3)args["scale"];
			transform.localScale = new Vector3(Lerp(start.x, scale.x, e), Lerp(start.y, scale.y, e), Lerp(start.z, scale.z, e));
		}
		else
		{
			// Only the y of localPosition moves here; iTween's MoveTo moves every axis it is given
			// and works in world space unless islocal is set.
			transform.localPosition.y = Lerp(start.y, Get("y"), e);
		}
		if (t == 1)
		{
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	static float Lerp(float from, float to, float e) => e == 1 ? to : from + (to - from) * e;
}
