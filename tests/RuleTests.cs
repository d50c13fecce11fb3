/*
 * Checks rules outside any scene: stamina regeneration and its limits on UserData, and what
 * DatabaseManager reads from a database built by hand. Each test sets up Player on a new folder
 * and opens the database itself.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The rules that need no scene.
public class RuleTests
{
	[Fact]
	public void StaminaComesBackOneEvery180SecondsUpToTheLevelsMaximum()
	{
		string data = Game.NewData();
		Player.Setup(data, "http://127.0.0.1:9", false);
		// The backup database is copied in under the game's file name, so OpenDatabase finds a
		// full schema.
		File.Copy(Path.Combine(Application.streamingAssetsPath, "LangunaDataBackup.db"), Path.Combine(data, GameConstant.DatabaseFileName));
		DatabaseManager.Instance.OpenDatabase();
		UserData user = Game.User;
		user.SetUserData("Hero", 2, 10, 0, 0, 1, 1);

		// 400 s at 180 s each gives 2 points, so 10 becomes 12. The timestamp moves forward so
		// that the 40 s remainder is kept, and the new value is saved.
		PlayerPrefs.SetString("LastUpdateStrength", DateTime.Now.AddSeconds(-400).ToString());
		Assert.Equal(12, user.UserStrength);
		// The 40 seconds left over count towards the next one.
		double carried = (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("LastUpdateStrength"))).TotalSeconds;
		Assert.InRange(carried, 39, 42);
		Assert.Equal("12", Game.Sql("select strength from user_info"));

		// Five hours would give 100 points, but stamina stops at level 2's maximum of 35.
		PlayerPrefs.SetString("LastUpdateStrength", DateTime.Now.AddHours(-5).ToString());
		Assert.Equal(35, user.UserStrength);

		// The setter clamps to the range 0 to 35 either way.
		user.UserStrength -= 50;
		Assert.Equal(0, user.userStrength);
		user.UserStrength = 99;
		Assert.Equal(35, user.userStrength);
	}

	[Fact]
	public void DatabaseManagerReadsTheUserAndTheCardAssets()
	{
		string data = Game.NewData();
		Player.Setup(data, "http://127.0.0.1:9", false);
		// The table holds only the columns the manager reads, with a distinct value in each, so a
		// swapped column would show.
		SQLiteDB db = new SQLiteDB();
		db.Open(Path.Combine(data, GameConstant.DatabaseFileName));
		foreach (string sql in new[] {
			"create table m_card(card_id, card_name, attack, defence, small_asset, normal_asset, large_asset, asset_bundle)",
			"insert into m_card values(7, 'Test', 1, 2, 's7', 'n7', 'l7', 'b7.unity3d')",
			"create table user_info(user_name, level, strength, current_experience, current_quest, current_battle, number_get_quest)",
			"insert into user_info values('Tester', 3, 12, 40, 5, 4, 9)" })
		{
			SQLiteQuery query = new SQLiteQuery(db, sql);
			query.Step();
			query.Release();
		}
		db.Close();

		DatabaseManager manager = DatabaseManager.Instance;
		manager.OpenDatabase();
		Assert.Equal("s7", manager.GetAssetNameFromCardID(7, CardType.SMALL));
		Assert.Equal("n7", manager.GetAssetNameFromCardID(7, CardType.NORMAL));
		Assert.Equal("l7", manager.GetAssetNameFromCardID(7, CardType.LARGE));
		Assert.Equal("b7.unity3d", manager.GetAssetBundleNameByCardID(7));
		// A card id with no row gives null.
		Assert.Null(manager.GetAssetBundleNameByCardID(8));

		manager.GetUserData();
		UserData user = Game.User;
		Assert.Equal(new object[] { "Tester", 3, 12, 40, 5, 4, 9 },
			new object[] { user.username, user.userLevel, user.userStrength, user.userExper, user.currentQuest, user.currentBattle, user.numberGetQuest });
	}
}
