/*
 * Drives the title and Home scenes the way a player would, using the Game helpers. Each test
 * starts on a fresh temporary data folder, sends Player commands such as click and wait, and then
 * reads labels, textures, PlayerPrefs, database values and lines counted in the captured log. The
 * first test starts the same folder three times, so what one start saves (the database, the user,
 * the start count) shapes the next one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The title and the Home screen.
public class HomeTests
{
	[Fact]
	public void TitleFetchesEachBundleThenTheDatabaseAndLaterStartsOpenItAtOnce()
	{
		string data = Game.NewData();
		// With wait 0 only the first frame has run. The bar already reports the first of two
		// bundles as complete, and TapToStart stays hidden until the extra second of waiting.
		Game.Start(data, wait: 0);
		Assert.Equal("Cards 1", Game.Text("TitleScreen/ProgressBar/PartName"));
		Assert.Equal("1/2", Game.Text("TitleScreen/ProgressBar/PartNumber"));
		Assert.Equal("100%", Game.Text("TitleScreen/ProgressBar/Percent"));
		Assert.False(Game.Find("TitleScreen/TapToStart").activeSelf);
		Engine.Wait(1);
		Assert.True(Game.Find("TitleScreen/TapToStart").activeSelf);
		// The keys are sorted before comparing because the order of a dictionary's keys is not
		// something to rely on.
		Assert.Equal(new[] { "card_01.unity3d", "card_02.unity3d" }, AssetBundleManager.Instance.bundleOwners.Keys.OrderBy(k => k));
		Assert.True(File.Exists(Path.Combine(data, "LangunaData.db")));
		Assert.Equal(1, Game.Count("banner ad shown"));

		// The second start shows tap to start at once; the third shows an interstitial.
		Game.Start(data, wait: 0);
		// On a folder that already holds the database, TapToStart shows after one frame and the
		// progress bar stays hidden. The user is read from the saved data.
		Assert.True(Game.Find("TitleScreen/TapToStart").activeSelf);
		Assert.False(Game.Find("TitleScreen/ProgressBar").activeSelf);
		Assert.Equal("Hero", Game.User.username);
		Engine.Wait(1);
		// Each Start goes through Game.Build, which swaps in a new log, so Count only sees the
		// current start. The second start logs no interstitial and the third logs exactly one.
		Assert.Equal(0, Game.Count("interstitial"));
		Game.Start(data);
		Assert.Equal(1, Game.Count("interstitial"));
	}

	[Fact]
	public void TapToStartGoesHome()
	{
		Game.Home();
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void HomeShowsTheOwnedCardsStrongestFirstThenLockedSlotsAndTheTotals()
	{
		string data = Game.NewData();
		Game.Start(data);
		Game.Run("click TapToStart");
		// The art comes one download at a time.
		for (int frame = 0; frame < 20; frame++)
		{
			// Checked on each of 20 frames: at most one LoadAssetFromBundle has started without
			// finishing.
			Assert.True(Engine.Objects.Count(go => go.GetComponent<LoadAssetFromBundle>() != null
				&& go.GetComponent<LoadAssetFromBundle>().HasDownloadStarted && !go.GetComponent<LoadAssetFromBundle>().IsDownloadDone) <= 1);
			Engine.Frame();
		}
		Transform grid = Game.Find("HomeScreen/CardList").transform;
		// There are six slots. The three owned cards fill the first three, and the last three have
		// no texture, so Art returns null for them.
		Assert.Equal(new[] { "card_02_n", "card_03_n", "card_04_n", null, null, null }, Enumerable.Range(0, grid.childCount).Select(i => Art(grid.GetChild(i))));
		// The positions are compared as formatted strings, so float noise below the printed
		// precision cannot fail the test.
		Assert.Equal(new Vector3(0, -60, 0).ToString(), grid.GetChild(4).localPosition.ToString());
		Assert.Equal("Lv.1", Game.Text("HomeScreen/UserInfo/Level"));
		Assert.Equal("体力 30", Game.Text("HomeScreen/UserInfo/Strength"));
		Assert.Equal("ATK  420", Game.Text("HomeScreen/UserInfo/Attack"));
		Assert.Equal("DEF  360", Game.Text("HomeScreen/UserInfo/Defence"));

		// With more than six cards only the six strongest show, and no slot is locked.
		Game.Exec("insert into user_card select card_id, 1, attack, defence from m_card where card_id >= 5");
		// Reloading Home makes the screen read user_card again. The inserted rows are cards 5 and
		// up at level 1, with m_card's attack and defence.
		Application.LoadLevel("Home");
		Game.Run("wait 2");
		grid = Game.Find("HomeScreen/CardList").transform;
		// The starting cards 02 to 04 are pushed out, and the newest six fill every slot.
		Assert.Equal(new[] { "card_10_n", "card_09_n", "card_08_n", "card_07_n", "card_06_n", "card_05_n" }, Enumerable.Range(0, grid.childCount).Select(i => Art(grid.GetChild(i))));
	}

	private static string Art(Transform card)
	{
		Texture texture = card.GetComponent<UITexture>().mainTexture;
		return texture == null ? null : texture.name;
	}

	[Fact]
	public void ACardOpensItsDetailAndALockedSlotDoesNothing()
	{
		Game.Home();
		// Clone 1 shows card_02's large art, so the number counts clones from 1. Clone 5 is a
		// locked slot.
		Game.Run("click HomeCard(Clone) 1", "wait 1");
		Assert.Equal("Goblin", Game.Text("HomeScreen/CardInfo/Name"));
		Assert.Equal("LV:1/100", Game.Text("HomeScreen/CardInfo/Level"));
		Assert.Equal("ATK 150", Game.Text("HomeScreen/CardInfo/Attack"));
		Assert.Equal("DEF 120", Game.Text("HomeScreen/CardInfo/Defence"));
		Assert.Equal("card_02_l", Game.Texture("HomeScreen/CardInfo/Art"));
		Game.Run("click Close");
		Assert.False(Game.Find("HomeScreen/CardInfo").activeSelf);
		Game.Run("click HomeCard(Clone) 5");
		Assert.False(Game.Find("HomeScreen/CardInfo").activeSelf);
	}

	[Fact]
	public void QuestNeedsTheStaminaThatTheQuestCountCosts()
	{
		Game.Home();
		// Quest 11 costs 1 + 10 / 5 = 3.
		Game.User.numberGetQuest = 11;
		// Two stamina is one short of the cost of 3, so the click stays on Home and shows the
		// warning, which is gone a second later.
		Game.User.userStrength = 2;
		Game.Run("click Quest");
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.True(Game.Find("HomeScreen/NotEnoughStrength").activeSelf);
		Game.Run("wait 1");
		Assert.False(Game.Find("HomeScreen/NotEnoughStrength").activeSelf);
		// Stamina equal to the cost is enough.
		Game.User.userStrength = 3;
		Game.Run("click Quest");
		Assert.Equal("Quest", Application.loadedLevelName);
	}

	[Fact]
	public void BattleWaits180SecondsAfterTheLastOneAndCountsDown()
	{
		Game.Home();
		// A battle 50 s ago leaves 130 of the 180 s, which is 02:10. The pattern accepts 02:09 or
		// 02:08 because time passes before the label is read.
		PlayerPrefs.SetString("LastBattle", DateTime.Now.AddSeconds(-50).ToString());
		Application.LoadLevel("Home");
		Game.Run("wait 1");
		Assert.Matches("^02:0[89]$", Game.Text("HomeScreen/CountDown/Time"));
		Game.Run("click Battle");
		Assert.Equal("Home", Application.loadedLevelName);
		Game.Run("wait 130");
		Assert.Equal(string.Empty, Game.Text("HomeScreen/CountDown/Time"));
		Game.Run("click Battle");
		Assert.Equal("Battle", Application.loadedLevelName);
		// Entering a battle stores the current time as LastBattle.
		Assert.InRange((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("LastBattle"))).TotalSeconds, 0, 5);
	}

	[Fact]
	public void MoreGamesOpensItsPage()
	{
		Game.Home();
		Game.Run("click MoreGames");
		Assert.Equal(1, Game.Count("OpenURL: " + GameConstant.ReleaseURL));
	}

	[Fact]
	public void EveryThirdReturnFromAQuestShowsAnInterstitial()
	{
		Game.Home();
		// A counter of 2 makes this return the third. The interstitial shows and the counter goes
		// back to 0.
		PlayerPrefs.SetInt("QuestToHome", 2);
		Game.Run("click Quest");
		// No stamina left: the quest sends the player home.
		Game.User.userStrength = 0;
		Game.Run("wait 2");
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Equal(1, Game.Count("interstitial"));
		Assert.Equal(0, PlayerPrefs.GetInt("QuestToHome"));
	}

	[Fact]
	public void TheBackgroundFitsTheScreen()
	{
		Game.Build(Game.NewData(), "Title");
		// Screen.height is set between Build and the first frame, so the background sizes itself
		// to that height from its first frame.
		Screen.height = 1136;
		Engine.Frame();
		Assert.Equal(1136, Game.Find<UITexture>("Background").height);
		Assert.Equal(757, Game.Find<UITexture>("Background").width);
	}
}
