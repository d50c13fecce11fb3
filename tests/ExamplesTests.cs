using System;
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 12 to 15: the Examples scene.
public class ExamplesTests
{
	[Fact]
	public void TheTextureComesFromTheServersBundle()
	{
		GameServer server = GameServer.Start(0, Path.Combine(AppContext.BaseDirectory, "files"));
		try
		{
			Game.Start(Game.NewData(), "Examples", port: server.Port);
			Assert.Equal("a_navi_1", Game.Texture("NaviTexture"));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void TheSpriteTakesItsAtlasFromTheExportFolder()
	{
		Game.Start(Game.NewData(), "Examples");
		UISprite sprite = Game.Find<UISprite>("AtlasSprite");
		Assert.Equal("Fantasy Atlas", sprite.atlas.name);
		Assert.Equal("Bright", sprite.spriteName);
	}

	[Fact]
	public void TheQueuedAtlasBundleIsFetchedAndInstantiated()
	{
		Game.Start(Game.NewData(), "Examples");
		Assert.NotNull(Game.Find("Fantasy Atlas(Clone)"));
		Assert.Null(Game.Find<LoadAssetFromBundle>("AtlasLoader"));
	}

	[Fact]
	public void ItemsAreEquippedShownAndSwapped()
	{
		Game.Start(Game.NewData(), "Examples");
		Assert.Equal("Sword", Game.Text("WeaponSlot/Label"));
		Assert.Equal("Shield", Game.Text("ShieldSlot/Label"));
		Assert.NotNull(Game.Find("Character/Weapon/Sword(Clone)"));

		Game.Run("click WeaponSlot", "click StorageSlot1");
		Assert.Equal(string.Empty, Game.Text("WeaponSlot/Label"));
		Assert.Equal("Sword", Game.Text("Storage/StorageSlot1/Label"));
		Assert.Null(Game.Find("Character/Weapon/Sword(Clone)"));

		for (int click = 0; click < 60 && Game.Text("HeadSlot/Label") != "Helmet"; click++)
			Game.Run("click EquipRandomItem");
		Assert.Equal("Helmet", Game.Text("HeadSlot/Label"));
		Assert.NotNull(Game.Find("Character/Head/Helmet(Clone)"));
	}

	[Fact]
	public void AnUnknownItemIdIsWarnedAbout()
	{
		Game.log = new StringWriter();
		Console.SetError(Game.log);
		Player.Setup(Game.NewData(), "http://127.0.0.1:9", false);
		Engine.LoadScene("Examples");
		Game.Find<EquipItems>("Character").itemIDs = new int[] { 1, 99 };
		Engine.Frame();
		Assert.Equal(1, Game.Count("Can't resolve the item ID of 99"));
		Assert.Equal("Shield", Game.Text("ShieldSlot/Label"));
		Assert.Null(Game.Find<EquipItems>("Character"));
	}
}
