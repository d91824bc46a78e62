// Stand-in for CodeStage.AntiCheat's PlayerPrefsObscured, not the plug-in: it keeps int, float and
// string values by key in memory, unobscured, and Save() writes them to the file FilePath names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CodeStage.AntiCheat
{
	public static class PlayerPrefsObscured
	{
		private static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		private static string s_FilePath;

		// Setting it reads the values that file holds; a missing file starts an empty store.
		public static string FilePath
		{
			get { return s_FilePath; }
			set
			{
				s_FilePath = value;
				s_Values.Clear();
				if (!File.Exists(value))
					return;
				foreach (string line in File.ReadAllLines(value))
				{
					string[] fields = line.Split('\t');
					if (fields[0] == "i")
						s_Values[fields[1]] = int.Parse(fields[2], CultureInfo.InvariantCulture);
					else if (fields[0] == "f")
						s_Values[fields[1]] = float.Parse(fields[2], CultureInfo.InvariantCulture);
					else
						s_Values[fields[1]] = fields[2];
				}
			}
		}

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }

		public static void Save()
		{
			if (s_FilePath == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				string type = (pair.Value is int) ? "i" : (pair.Value is float) ? "f" : "s";
				lines.Add(type + "\t" + pair.Key + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value));
			}
			File.WriteAllLines(s_FilePath, lines);
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return (s_Values.TryGetValue(key, out value) && value is T) ? (T)value : defaultValue;
		}
	}
}
