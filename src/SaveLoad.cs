using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// this script writes SaveData to one file and reads it back, a line per value: name=value
public static class SaveLoad {

	static string SavePath() {
		return Path.Combine(Application.persistentDataPath, "save.txt");
	}

	public static void Save () {
		using (StreamWriter file = new StreamWriter(SavePath())) {
			foreach (FieldInfo field in typeof(SaveData).GetFields()) {
				file.WriteLine(field.Name + "=" + field.GetValue(null));
			}
		}
	}

	// With no file, SaveData keeps what it holds, which is a new save at the start.
	public static void Load () {
		if (!File.Exists(SavePath())) {
			return;
		}
		foreach (string line in File.ReadAllLines(SavePath())) {
			string[] pair = line.Split('=');
			FieldInfo field = typeof(SaveData).GetField(pair[0]);
			if (pair.Length == 2 && field != null) {
				field.SetValue(null, Convert.ChangeType(pair[1], field.FieldType));
			}
		}
	}
}
