using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host joins it: fresh statics, engine and saved data for each test.</summary>
public abstract class Play
{
	protected GameHost host;

	protected Play()
	{
		foreach (Type t in typeof(GameController).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
		Engine.Reset();
		Engine.errors.Clear();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
		UnityEngine.Random.InitState(7);
	}

	/// <summary>Opens the menu, as the host's start does.</summary>
	protected void Open() { host = new GameHost(); }

	protected string Do(params string[] commands) { return string.Concat(commands.Select(c => host.Do(c))); }

	protected static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
	protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	protected static bool Shown(string name) { return Find(name) != null && Find(name).activeInHierarchy; }
	protected static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
}
