using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the Player does, on a new data folder, and reads what it shows and logs.
static class Game
{
	public static StringWriter log;

	public static string NewData()
	{
		return Directory.CreateTempSubdirectory("game").FullName;
	}

	// Builds the scene, before its first frame.
	public static void Build(string data, string scene, bool remote = false, int port = 9)
	{
		log = new StringWriter();
		Console.SetError(log);
		Player.Setup(data, "http://127.0.0.1:" + port, remote);
		Engine.LoadScene(scene);
	}

	// Builds the scene and runs frames until its first work is done.
	public static void Start(string data, string scene = "Title", bool remote = false, int port = 9, float wait = 1)
	{
		Build(data, scene, remote, port);
		Engine.Frame();
		Engine.Wait(wait);
	}

	// A first start in local mode, through the title to the Home screen.
	public static string Home(int port = 9)
	{
		string data = NewData();
		Start(data, port: port);
		Run("click TapToStart", "wait 1");
		return data;
	}

	public static string Run(params string[] commands)
	{
		string output = string.Empty;
		foreach (string command in commands)
			output += Player.Command(command);
		return output;
	}

	public static GameObject Find(string path)
	{
		foreach (GameObject go in Engine.Objects)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				p = t.name + "/" + p;
			if (p == path)
				return go;
		}
		return null;
	}

	public static T Find<T>(string path) where T : Component
	{
		return Find(path).GetComponent<T>();
	}

	public static string Text(string path)
	{
		return Find<UILabel>(path).text;
	}

	public static string Texture(string path)
	{
		UnityEngine.Texture texture = Find<UITexture>(path).mainTexture;
		return texture == null ? null : texture.name;
	}

	public static int Count(string text)
	{
		string all = log.ToString();
		int n = 0;
		for (int i = all.IndexOf(text); i >= 0; i = all.IndexOf(text, i + 1))
			n++;
		return n;
	}

	// One value of the saved database.
	public static string Sql(string sql)
	{
		SQLiteQuery query = new SQLiteQuery(DatabaseManager.Instance.GetDB(), sql);
		query.Step();
		string value = query.GetString(sql.Substring(7, sql.IndexOf(" from") - 7));
		query.Release();
		return value;
	}

	public static void Exec(string sql)
	{
		SQLiteQuery query = new SQLiteQuery(DatabaseManager.Instance.GetDB(), sql);
		query.Step();
		query.Release();
	}

	public static UserData User { get { return Singleton<UserData>.Instance; } }
}
