/*
 * Runs the title and debug overlay against a local GameServer that serves a chosen folder. Its
 * port is passed to Game in remote mode, and every test stops the server in finally so a failed
 * assertion still releases it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The title in remote mode and the debug overlay, through the server stand-in.
public class ServerTests
{
	private static GameServer Serve(string files = null)
	{
		// Port 0 lets the system pick a free port, which server.Port reports. The default folder
		// is "files" beside the test binaries.
		return GameServer.Start(0, files ?? Path.Combine(AppContext.BaseDirectory, "files"));
	}

	[Fact]
	public void RemoteFirstStartFetchesTheBundlesAndTheDatabaseFromTheServer()
	{
		GameServer server = Serve();
		try
		{
			string data = Game.NewData();
			Game.Start(data, remote: true, port: server.Port);
			Assert.True(Game.Find("TitleScreen/TapToStart").activeSelf);
			Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "files", "LangunaData.db")), File.ReadAllBytes(Path.Combine(data, "LangunaData.db")));
			Game.Run("click TapToStart", "wait 1");
			Assert.Equal("card_02_n", Game.Texture("HomeScreen/CardList/HomeCard(Clone)"));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void ATitleDownloadThatFailsIsLoggedAndTriedAgainAndResourcesCountAsDoneOnceTheDatabaseIsWritten()
	{
		// The server starts on an empty folder, so the first bundle request gets a 404. Once the
		// bundles are copied in, the retries reach the database step, and IsDownloadResources
		// turns to 1 only after the database arrives.
		string files = Game.NewData(), served = Path.Combine(AppContext.BaseDirectory, "files");
		GameServer server = Serve(files);
		try
		{
			Game.Start(Game.NewData(), remote: true, port: server.Port);
			Assert.Equal(1, Game.Count("AssetBundle - WWW download:404"));
			Assert.Equal("Title", Application.loadedLevelName);
			Assert.False(Game.Find("TitleScreen/TapToStart").activeSelf);
			foreach (string bundle in new[] { "card_01.unity3d", "card_02.unity3d" })
				File.Copy(Path.Combine(served, bundle), Path.Combine(files, bundle));
			Engine.Wait(4);
			Assert.Equal("Database", Game.Text("TitleScreen/ProgressBar/PartName"));
			Assert.Equal(0, PlayerPrefs.GetInt("IsDownloadResources"));
			File.Copy(Path.Combine(served, "LangunaData.db"), Path.Combine(files, "LangunaData.db"));
			Engine.Wait(4);
			Assert.True(Game.Find("TitleScreen/TapToStart").activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("IsDownloadResources"));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void ResetDataPutsTheServersBackupInPlaceOfTheSavedDatabase()
	{
		GameServer server = Serve();
		try
		{
			Game.Home(server.Port);
			Game.Exec("update user_info set level = 7");
			// The gui commands press the debug overlay's buttons. Reset Data brings level 7 back
			// to 1 in both the database and UserData.
			Game.Run("gui Debug", "gui Reset Data", "wait 1");
			Assert.Equal("Home", Application.loadedLevelName);
			Assert.Equal("1", Game.Sql("select level from user_info"));
			Assert.Equal(1, Game.User.userLevel);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void SetFullStrengthFillsTheStaminaOfTheLevel()
	{
		Game.Home();
		Game.Exec("update user_info set level = 3, strength = 0");
		Game.Run("gui Debug", "gui Set Full Strength");
		Assert.Equal("Home", Application.loadedLevelName);
		// Level 3's full stamina is 40.
		Assert.Equal("40", Game.Sql("select strength from user_info"));
		// Player.Show lists what the overlay draws, so the button is gone after Hide Debug.
		Assert.Contains("Set Full Strength", Player.Show());
		Game.Run("gui Hide Debug", "wait 0.1");
		Assert.DoesNotContain("Set Full Strength", Player.Show());
	}
}
