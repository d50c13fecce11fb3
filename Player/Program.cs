// The start: plays the host's part of the Unity player. It sets the paths, the screen and the proxy,
// builds the scenes, then reads commands (click, gui, wait, show) from standard input to its end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(AppContext.BaseDirectory, "PlayerData");
		string server = "http://127.0.0.1:8080";
		string scene = "Title";
		bool remote = false;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--data": data = args[++i]; break;
				case "--server": server = args[++i]; break;
				case "--scene": scene = args[++i]; break;
				case "--remote": remote = true; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return;
			}
		}
		Setup(data, server, remote);
		Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Command(line));
	}

	// A new start: nothing of an earlier one is left but what lies in the data folder.
	public static void Setup(string data, string server, bool remote)
	{
		Engine.Reset();
		Directory.CreateDirectory(data);
		Application.persistentDataPath = Path.GetFullPath(data);
		Application.dataPath = AppContext.BaseDirectory.TrimEnd('/');
		Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
		Screen.width = 640;
		Screen.height = 960;
		HttpClient.DefaultProxy = new WebProxy(server);
		Scenes.Register(remote);
	}

	public static void Start(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	// Runs one command and gives what it prints.
	public static string Command(string line)
	{
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "click":
				int n;
				if (words.Length > 2 && int.TryParse(words[words.Length - 1], out n))
					rest = rest.Substring(0, rest.LastIndexOf(' '));
				else
					n = 1;
				string refused = Click(rest, n);
				Engine.Frame();
				return refused;
			case "gui":
				GUI.press = rest;
				Engine.Frame();
				return string.Empty;
			case "wait":
				Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				return string.Empty;
			case "show":
				return Show();
			case "":
				return string.Empty;
			default:
				return "unknown command: " + line + "\n";
		}
	}

	// Clicks the nth active object of that name, unless an input blocker covers the screen.
	private static string Click(string name, int n)
	{
		foreach (GameObject blocker in Scenes.blockers)
		{
			if (blocker != null && blocker.activeInHierarchy)
				return "click " + name + ": blocked by " + blocker.name + "\n";
		}
		foreach (GameObject go in Engine.Objects)
		{
			if (go.name == name && go.activeInHierarchy && --n == 0)
			{
				go.SendMessage("OnClick");
				return string.Empty;
			}
		}
		return "click " + name + ": no such active object\n";
	}

	// The scene name, each active object by its path with what its widgets show, then the OnGUI
	// buttons last drawn.
	public static string Show()
	{
		StringBuilder text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Engine.Objects)
		{
			if (go.transform.parent == null)
				Show(go.transform, string.Empty, text);
		}
		if (GUI.drawn.Count > 0)
			text.Append("gui: " + string.Join(" | ", GUI.drawn) + "\n");
		return text.ToString();
	}

	private static void Show(Transform t, string path, StringBuilder text)
	{
		if (!t.gameObject.activeSelf)
			return;
		path += t.name;
		text.Append(path);
		UILabel label = t.GetComponent<UILabel>();
		UISprite sprite = t.GetComponent<UISprite>();
		UITexture texture = t.GetComponent<UITexture>();
		UIProgressBar bar = t.GetComponent<UIProgressBar>();
		if (label != null)
			text.Append(" label: " + label.text);
		if (sprite != null)
			text.Append(" sprite: " + sprite.spriteName + (sprite.atlas == null ? string.Empty : " of " + sprite.atlas.name));
		if (texture != null)
			text.Append(" texture: " + (texture.mainTexture == null ? "none" : texture.mainTexture.name) + (texture.width > 0 ? " " + texture.width + "x" + texture.height : string.Empty));
		if (bar != null)
			text.Append(" progress: " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
		text.Append("\n");
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), path + "/", text);
	}
}
