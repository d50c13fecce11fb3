/*
 * Plays quests and battles on a fresh save and checks the progress bars, labels, saved columns and
 * log. Fields of UserData and QuestScreen.instance are set directly to reach a chosen case: a cost
 * step, a level up, a third quest or an owned card.
 */
using System;
using UnityEngine;
using Xunit;

// Quests and battles.
public class QuestBattleTests
{
	/// <summary>
	/// The helper goes Home and into Quest, then waits a second so the quest screen is built.
	/// </summary>
	private static void Quest()
	{
		Game.Home();
		Game.Run("click Quest", "wait 1");
	}

	[Fact]
	public void ContinueSpendsStaminaGivesExperienceFillsAchievementAndShowsTheNextMessage()
	{
		Quest();
		Assert.Equal("You leave the village at dawn.", Game.Text("QuestScreen/Info/Message"));
		Assert.StartsWith("story_", Game.Texture("QuestScreen/Info/Background"));
		Assert.Equal(1f, Game.Find<UIProgressBar>("QuestScreen/Header/Strength").value);
		// A first Continue costs 1: stamina goes from 30 to 29, experience rises by 10 (0.1 of
		// 100), the achievement reaches 1 of 3, and current_quest becomes 1.
		Game.Run("click Continue", "wait 1.5");
		Assert.Equal("You cross the old stone bridge.", Game.Text("QuestScreen/Info/Message"));
		Assert.Equal(0.33f, Game.Find<UIProgressBar>("QuestScreen/Header/Achievement").value, 3);
		Assert.Equal(0.1f, Game.Find<UIProgressBar>("QuestScreen/Header/Experience").value, 3);
		Assert.Equal(29f / 30f, Game.Find<UIProgressBar>("QuestScreen/Header/Strength").value, 3);
		Assert.Equal("29", Game.Sql("select strength from user_info"));
		Assert.Equal("10", Game.Sql("select current_experience from user_info"));
		Assert.Equal("1", Game.Sql("select current_quest from user_info"));
	}

	[Fact]
	public void TheCostRisesEveryFiveQuests()
	{
		Quest();
		// With count 6 the cost is 1 + (6 - 1) / 5 = 2, so stamina drops from 30 to 28 and the
		// count becomes 7.
		Game.User.numberGetQuest = 6;
		Game.Run("click Continue");
		Assert.Equal(28, Game.User.userStrength);
		Assert.Equal(7, Game.User.numberGetQuest);
	}

	[Fact]
	public void HundredExperienceLevelsUpRefillsStaminaAndGoesHome()
	{
		Quest();
		// 90 + 10 = 100 experience gives level 2, resets experience to 0, refills stamina to level
		// 2's 35 and returns Home.
		Game.User.userExper = 90;
		Game.Run("click Continue", "wait 5");
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Equal("2", Game.Sql("select level from user_info"));
		Assert.Equal("0", Game.Sql("select current_experience from user_info"));
		Assert.Equal("35", Game.Sql("select strength from user_info"));
		Assert.Equal("Lv.2", Game.Text("HomeScreen/UserInfo/Level"));
	}

	[Fact]
	public void EveryThirdQuestChangesTheBackgroundAndEmptiesTheAchievement()
	{
		Quest();
		string before = Game.Texture("QuestScreen/Info/Background");
		// A counter of 2 makes this Continue the third. The background then changes, and both the
		// achievement bar and the counter go back to 0.
		QuestScreen.instance.numberQuest = 2;
		Game.Run("click Continue", "wait 1.7");
		Assert.NotEqual(before, Game.Texture("QuestScreen/Info/Background"));
		Assert.Equal(0f, Game.Find<UIProgressBar>("QuestScreen/Header/Achievement").value);
		Assert.Equal(0, QuestScreen.instance.numberQuest);
	}

	[Fact]
	public void ADroppedCardIsSavedOrLevelledAndShown()
	{
		Quest();
		CardData golem = new CardData(5, "Golem", 1, 200, 220, 200, 220);
		// The first call inserts card 5 at level 1. The second finds it owned, raises it to level
		// 2 and stores attack 220.
		QuestScreen.instance.CheckIsHaveCard(golem);
		Assert.Equal("1", Game.Sql("select level from user_card where card_id = 5"));
		QuestScreen.instance.CheckIsHaveCard(golem);
		Assert.Equal("2", Game.Sql("select level from user_card where card_id = 5"));
		Assert.Equal("220.0", Game.Sql("select attack from user_card where card_id = 5"));
		// The small art fills the first drop slot after a short wait.
		QuestScreen.instance.dropCardList.UpdateCurrentTexture(golem);
		Game.Run("wait 0.2");
		Assert.Equal("card_05_s", Game.Texture("QuestScreen/DropCards/Drop1"));
	}

	[Fact]
	public void ARunOfQuestsReachesADropOrABattle()
	{
		Quest();
		// Stamina and experience are reset every turn, so running out or levelling up cannot end
		// the run. The loop stops on the Battle scene, on the first drop, or after 80 turns.
		for (int turn = 0; turn < 80 && Application.loadedLevelName == "Quest" && Game.Texture("QuestScreen/DropCards/Drop1") == null; turn++)
		{
			Game.User.userStrength = 30;
			Game.User.userExper = 0;
			Game.Run("click Continue", "wait 2.7");
		}
		// A drop adds one level: a new card at level 1, or an owned one levelled.
		Assert.True(Application.loadedLevelName == "Battle"
			|| (Game.Texture("QuestScreen/DropCards/Drop1") != null && Game.Sql("select sum(level) from user_card") == "4"));
	}

	[Fact]
	public void BattleIsWonThenLostAndLevelsEveryOwnCard()
	{
		Game.Home();
		// Battle 1 is against Slime and is won. Card 1 is added at level 1, card 2 goes to level 2
		// with attack 150 to 165, and current_battle moves to 2.
		Game.Run("click Battle", "wait 1", "click Start", "wait 12");
		Assert.Equal("battle_win", Game.Find<UISprite>("BattleScreen/Result/Sprite").spriteName);
		Assert.Equal(GameConstant.WinBattle("Slime"), Game.Text("BattleScreen/Result/Message"));
		Assert.Equal("1", Game.Sql("select level from user_card where card_id = 1"));
		Assert.Equal("2", Game.Sql("select current_battle from user_info"));
		Assert.Equal("2", Game.Sql("select level from user_card where card_id = 2"));
		Assert.Equal("165.0", Game.Sql("select attack from user_card where card_id = 2"));
		Assert.True(Game.Find("BattleScreen/Footer/Quest").activeSelf);

		// Battle 2 faces six Goblins: lost, and every own card still levels up.
		Application.LoadLevel("Battle");
		// Battle 2 is lost: current_battle stays 2, yet card 2 still levels to 3.
		Game.Run("wait 1", "click Start", "wait 12");
		Assert.Equal("battle_lose", Game.Find<UISprite>("BattleScreen/Result/Sprite").spriteName);
		Assert.Equal(GameConstant.LoseBattle, Game.Text("BattleScreen/Result/Message"));
		Assert.Equal("2", Game.Sql("select current_battle from user_info"));
		Assert.Equal("3", Game.Sql("select level from user_card where card_id = 2"));

		// Won against a card already owned: it levels up as an own card and as the card won; the third
		// result shows an interstitial.
		Game.User.currentBattle = 1;
		Application.LoadLevel("Battle");
		Game.Run("wait 1", "click Start", "wait 12");
		Assert.Equal("1", Game.Sql("select count(*) from user_card where card_id = 1"));
		Assert.Equal("4", Game.Sql("select level from user_card where card_id = 1"));
		Assert.Equal(1, Game.Count("interstitial"));
		Game.Run("click Quest");
		Assert.Equal("Quest", Application.loadedLevelName);
	}

	[Fact]
	public void EachCardShakesByShakeAmountAndShowsItsFireFadingToFireAlpha()
	{
		Game.Home();
		Game.Run("click Battle", "wait 1", "click Start");
		UISprite fire = Game.Find<UISprite>("BattleScreen/MyArmy/Cards/Card1/Fire");
		// Waits up to 300 frames for Card1's fire sprite to appear.
		for (int frame = 0; frame < 300 && !fire.gameObject.activeSelf; frame++)
			Engine.Frame();
		Assert.True(fire.gameObject.activeSelf);
		Transform art = Game.Find("BattleScreen/MyArmy/Cards/Card1/Art").transform;
		float most = 0;
		// Over 30 frames the art's farthest distance from its origin must lie between 1 and
		// ShakeAmount.
		for (int frame = 0; frame < 30; frame++)
		{
			Engine.Frame();
			Vector3 p = art.localPosition;
			most = Math.Max(most, (float)Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z));
		}
		Assert.InRange(most, 1f, BattleCardObject.ShakeAmount);
		Assert.Equal(BattleCardObject.FireAlpha, fire.alpha, 3);
	}
}
