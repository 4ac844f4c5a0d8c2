// Stand-in for the PreviewLabs file-backed PlayerPrefs asset: a working replacement that keeps
// bool, int and float values in memory and writes them all on Flush to one plain text file,
// prefs.txt under UnityEngine.Application.persistentDataPath, one "key<TAB>type<TAB>value" line
// each. The file is read on first use, and again whenever persistentDataPath has changed since.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FileName = "prefs.txt";

		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		// The file the cache was loaded from; null until the first load.
		static string loadedFrom;

		public static bool GetBool(string key)
		{
			return Get(key, false);
		}

		public static void SetBool(string key, bool value)
		{
			Set(key, value);
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static float GetFloat(string key)
		{
			return Get(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		// Writes every value to the file (the folder is made if it is missing).
		public static void Flush()
		{
			string path = Load();
			string folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder))
				Directory.CreateDirectory(folder);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add(pair.Key + "\t" + TypeName(pair.Value) + "\t" + Format(pair.Value));
			File.WriteAllLines(path, lines);
		}

		// A missing key gives the default.
		static T Get<T>(string key, T defaultValue)
		{
			Load();
			object value;
			if (values.TryGetValue(key, out value) && value is T)
				return (T)value;
			return defaultValue;
		}

		static void Set(string key, object value)
		{
			Load();
			values[key] = value;
		}

		// Loads the cache from the current file unless it was loaded from that file already;
		// returns the file's path.
		static string Load()
		{
			string path = Path.Combine(UnityEngine.Application.persistentDataPath, FileName);
			if (path == loadedFrom)
				return path;
			values.Clear();
			loadedFrom = path;
			if (!File.Exists(path))
				return path;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] field = line.Split('\t');
				values[field[0]] = Parse(field[1], field[2]);
			}
			return path;
		}

		static string TypeName(object value)
		{
			if (value is bool)
				return "bool";
			if (value is int)
				return "int";
			return "float";
		}

		static string Format(object value)
		{
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is int)
				return ((int)value).ToString(CultureInfo.InvariantCulture);
			return ((float)value).ToString("R", CultureInfo.InvariantCulture);
		}

		static object Parse(string type, string text)
		{
			if (type == "bool")
				return bool.Parse(text);
			if (type == "int")
				return int.Parse(text, CultureInfo.InvariantCulture);
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
