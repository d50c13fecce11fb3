/*
 * Drives the Examples scene through the Game and Engine host calls: each test builds or starts it
 * from Game.NewData(), then runs frames or clicks and checks labels, objects and components found
 * by path. One test serves the files folder from a GameServer started on port 0. Another reaches
 * LoadAtlasFromServer's private queue by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The Examples scene.
public class ExamplesTests
{
	[Fact]
	public void TheTextureComesFromTheServersBundle()
	{
		GameServer server = GameServer.Start(0, Path.Combine(AppContext.BaseDirectory, "files"));
		// The finally stops the server even when the start or the assertion throws.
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
	public void QueuedAtlasBundlesAreFetchedOneAtATimeAndInstantiated()
	{
		Game.Build(Game.NewData(), "Examples");
		GameObject loader = Game.Find("AtlasLoader");
		LoadAssetFromBundle first = loader.AddComponent<LoadAssetFromBundle>();
		first.QueueBundleDownload("Fantasy Atlas", "Atlas01.unity3d", 1);
		first.baseURL = "file://" + Application.streamingAssetsPath + "/AssetBundlesAndroid/";
		// The field is not public, so reflection is the only way in; the new loader is appended to
		// that list.
		List<LoadAssetFromBundle> queue = (List<LoadAssetFromBundle>)typeof(LoadAtlasFromServer)
			.GetField("assetsToLoad", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(loader.GetComponent<LoadAtlasFromServer>());
		queue.Add(first);
		// After every one of the ten frames, at most one loader may have started its download
		// without finishing it.
		for (int frame = 0; frame < 10; frame++)
		{
			Engine.Frame();
			Assert.True(loader.GetComponentsInChildren<LoadAssetFromBundle>().Count(l => l.HasDownloadStarted && !l.IsDownloadDone) <= 1);
		}
		Assert.Equal(2, Engine.Objects.Count(go => go.name == "Fantasy Atlas(Clone)"));
		// GetComponent skips destroyed components and returns a plain null, which Assert.Null
		// needs: it compares by reference, not through Object's overloaded ==.
		Assert.Null(loader.GetComponent<LoadAssetFromBundle>());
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

		// The item is picked at random, so up to 60 clicks are tried until the head slot shows the
		// helmet.
		for (int click = 0; click < 60 && Game.Text("HeadSlot/Label") != "Helmet"; click++)
			Game.Run("click EquipRandomItem");
		Assert.Equal("Helmet", Game.Text("HeadSlot/Label"));
		Assert.NotNull(Game.Find("Character/Head/Helmet(Clone)"));
	}

	[Fact]
	public void AnUnknownItemIdIsWarnedAbout()
	{
		Game.Build(Game.NewData(), "Examples");
		Game.Find<EquipItems>("Character").itemIDs = new int[] { 1, 99 };
		Engine.Frame();
		Assert.Equal(1, Game.Count("Can't resolve the item ID of 99"));
		Assert.Equal("Shield", Game.Text("ShieldSlot/Label"));
		Assert.Null(Game.Find<EquipItems>("Character"));
	}
}
