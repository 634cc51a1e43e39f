// Stand-in for Unity's PlayerPrefs (kept in PlayerPrefs.txt in the working folder), Resources and
// TextAsset (the files of Resources/ beside the program), and AndroidJavaObject: the ad SDK's stand-in,
// which prints each static call it would receive. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		internal static Dictionary<string, float> values;

		static Dictionary<string, float> Values {
			get {
				if (values == null)
					values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('='))
						.ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture)) : new Dictionary<string, float>();
				return values;
			}
		}

		public static float GetFloat (string key) {
			float v;
			return Values.TryGetValue(key, out v) ? v : 0;
		}

		public static void SetFloat (string key, float value) {
			float old;
			if (Values.TryGetValue(key, out old) && old == value) return;
			Values[key] = value;
			// Every change is written at once here; Unity writes prefs to disk on quit or
			// PlayerPrefs.Save.
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
		}

		public static void DeleteAll () {
			values = new Dictionary<string, float>();
			File.Delete(FileName);
		}
	}

	public class TextAsset : Object { }

	public static class Resources
	{
		public static Object[] LoadAll (string path, Type systemTypeInstance) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(dir)) return new Object[0];
			// The type argument is ignored and each file becomes a TextAsset with only a name
			// here.
			return Directory.GetFiles(dir).OrderBy(f => f)
				.Select(f => (Object)new TextAsset { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public void CallStatic (string methodName, params object[] args) {
			Console.WriteLine("[ad SDK] " + className + "." + methodName + "()");
		}
	}
}
