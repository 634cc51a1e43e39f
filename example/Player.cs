// The player, the host's part of Unity: it starts the game and turns the commands typed on standard
// input, one a line, into frames, touches (NGUI's messages), keys and a look at objects (README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Player {

	public static void Main () {
		Scene.Boot();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Execute(line);
		}
	}

	// A command; each but wait and show is followed by one frame, in which the scripts see it.
	public static void Execute (string line) {
		List<string> w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
		if (w.Count == 0) return;
		try {
			switch (w[0]) {
				case "wait": Engine.Run(Number(w[1])); return;
				case "show": Show(Find(w[1])); return;
				case "press": case "release": Find(w[1]).SendMessage("OnPress", w[0] == "press", SendMessageOptions.DontRequireReceiver); break;
				case "drag": Find(w[1]).SendMessage("OnDragOver", null, SendMessageOptions.DontRequireReceiver); break;
				case "dragout": Find(w[1]).SendMessage("OnDragOut", null, SendMessageOptions.DontRequireReceiver); break;
				case "keydown": case "keyup": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[0] == "keydown"); break;
				case "slide":
					UISlider slider = Find(w[1]).GetComponent<UISlider>();
					if (slider == null) throw new ArgumentException("no slider on " + w[1]);
					slider.value = Number(w[2]);
					break;
				case "send": Find(w[1]).SendMessage(w[2], w.Count > 3 ? (object)Number(w[3]) : null); break;
				default: Console.WriteLine("unknown command: " + w[0]); return;
			}
		} catch (ArgumentOutOfRangeException) {
			Console.WriteLine("error: " + w[0] + " needs more arguments");
			return;
		} catch (Exception e) {
			Console.WriteLine("error: " + e.Message);
			return;
		}
		Engine.Frame();
	}

	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// An active object by name, or by a path of child names: "VolumeSlider/VerticalSliderB_button".
	static GameObject Find (string path) {
		string[] names = path.Split('/');
		GameObject o = GameObject.Find(names[0]);
		for (int i = 1; o != null && i < names.Length; i++) {
			Transform child = o.transform.FindChild(names[i]);
			o = child == null ? null : child.gameObject;
		}
		if (o == null) throw new ArgumentException("no object named " + path);
		return o;
	}

	// Like the inspector: each component of the object with its public values.
	static void Show (GameObject o) {
		Console.WriteLine(o.name + (o.transform.parent == null ? "" : " (in " + o.transform.parent.name + ")"));
		foreach (Component c in o.GetComponents<Component>()) {
			List<string> values = new List<string>();
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MemberInfo m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					PropertyInfo p = m as PropertyInfo;
					if (m is FieldInfo || (p != null && p.CanRead && p.GetIndexParameters().Length == 0))
						values.Add(m.Name + "=" + Value(m is FieldInfo ? ((FieldInfo)m).GetValue(c) : p.GetValue(c)));
				}
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", values));
		}
	}

	static string Value (object v) {
		if (v == null) return "null";
		if (v is AudioClip) return ((AudioClip)v).name + "(" + ((AudioClip)v).length.ToString("0.00", CultureInfo.InvariantCulture) + "s)";
		if (v is UnityEngine.Object) return ((UnityEngine.Object)v).name;
		if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
		if (v is string) return "\"" + v + "\"";
		if (v is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Value)) + "]";
		return v.ToString();
	}
}
