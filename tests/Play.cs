using System;
using System.Globalization;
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

	protected static GameController Game { get { return GameController.instance; } }

	/// <summary>Joins a level from the menu, plays it from the shop, then lets that much game time pass.</summary>
	protected void PlayLevel(int level, float seconds)
	{
		Do("type Level Input " + level, "click Join Button", "wait 1", "click Play Button", "wait " + seconds.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>Puts an item on the swinging rope's line, that far from the pivot, and throws the hook at it.</summary>
	protected void ThrowAt(string item, float distance)
	{
		Find(item).transform.position = Game.transform.position + Game.transform.rotation * Vector3.down * distance;
		Do("click Throw Button");
	}

	protected static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
	protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	protected static bool Shown(string name) { return Find(name) != null && Find(name).activeInHierarchy; }
	protected static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
}
