// The start: a console host that plays Unity's part. It opens GameMenu, runs frames of simulated
// time and takes a player's input as typed commands, printing what a player would see change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameHost
{
	public bool quit;
	Dictionary<string, string> seen = new Dictionary<string, string>();

	public GameHost()
	{
		Scenes.Register();
		Application.quitting += () => quit = true;
		Engine.Open("GameMenu");
		Engine.Advance(1f);
	}

	/// <summary>Runs one command and returns what changed on screen.</summary>
	public string Do(string line)
	{
		string[] words = line.Trim().Split(' ');
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "click":
				GameObject button = Engine.Live().FirstOrDefault(g => g.name == rest && g.activeInHierarchy && g.GetComponent<Button>() != null);
				if (button == null) return "no button " + rest + " here\n";
				if (!button.GetComponent<Button>().interactable) return rest + " is greyed out\n";
				EventSystem.current.SetSelectedGameObject(button);
				try { button.GetComponent<Button>().onClick.Invoke(); }
				catch (Exception ex) { Engine.Report(ex); }
				Engine.Advance(0.5f);
				break;
			case "type":
				string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
				Text field = Engine.Live().Where(g => g.name == name).Select(g => g.GetComponent<Text>()).FirstOrDefault(t => t != null);
				if (field == null) return "no field " + name + " here\n";
				field.text = words[words.Length - 1];
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Engine.Advance(0.5f);
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), 0, 0);
				Engine.Advance(0.5f);
				break;
			case "touch":
				Input.SetTouch(new Vector2(Number(words[1]), Number(words[2])));
				Engine.Advance(0.1f);
				break;
			case "release":
				Input.ReleaseTouch();
				Engine.Advance(0.1f);
				break;
			case "wait":
				Engine.Advance(Number(rest));
				break;
			case "show":
				seen.Clear();
				break;
			case "quit":
				quit = true;
				return "";
			default:
				return "commands: click NAME, type NAME TEXT, key KEY, tilt X, touch X Y, release, wait SECONDS, show, quit\n";
		}
		return Changes();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The scene, the texts and panels shown, the buttons to press and the music, against what was printed before.</summary>
	string Changes()
	{
		var now = new Dictionary<string, string> { ["scene"] = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name };
		foreach (GameObject g in Engine.Live())
		{
			if (!g.activeInHierarchy && !g.name.EndsWith("Panel")) continue;
			Text t = g.GetComponent<Text>();
			if (t != null && t.enabled && t.text != "") now["text " + g.name] = t.text;
			if (g.name.EndsWith("Panel")) now["panel " + g.name] = g.activeInHierarchy ? "shown" : "hidden";
			if (g.GetComponent<Button>() != null && g.tag == "button") now["button " + g.name] = g.GetComponent<Button>().interactable ? "" : "greyed out";
		}
		AudioSource music = MusicController.instance?._audioSoure;
		if (music != null && music.isPlaying) now["music"] = music.clip.name + (music.mute ? " (muted)" : "");
		var lines = new List<string>();
		foreach (var pair in now)
			if (!seen.TryGetValue(pair.Key, out string old) || old != pair.Value) lines.Add(pair.Key + (pair.Value == "" ? "" : ": " + pair.Value));
		foreach (var pair in seen)
			if (!now.ContainsKey(pair.Key) && !pair.Key.StartsWith("panel")) lines.Add(pair.Key + " gone");
		seen = now;
		return string.Join("", lines.Select(l => l + "\n"));
	}

	public static void Main()
	{
		Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Application.persistentDataPath;
		GameHost host = new GameHost();
		Console.Write(host.Changes());
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null)
			if (line.Trim() != "") Console.Write(host.Do(line));
		PlayerPrefs.Save();
	}
}
