// The scenes and prefabs as the editor would build them: each object the scripts reference, each
// button a named object whose click reaches its handler through UIButtonMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the objects of each scene and the prefabs. Program.Setup calls Register once per start,
/// after the engine reset.
/// </summary>
public static class Scenes
{
	// Full-screen input blockers: a click does nothing while one is active.
	public static readonly List<GameObject> blockers = new List<GameObject>();
	/// <summary>
	/// Read by Title when that scene is built, which happens after Register has stored it.
	/// </summary>
	private static bool remote;

	public static void Register(bool remoteMode)
	{
		remote = remoteMode;
		// Each build of Quest appends three more blockers. Entries from earlier loads stay in the
		// list until the next Register, and Click passes over them only when they are null or
		// inactive.
		blockers.Clear();
		// Each scene name is paired with the method that creates its objects.
		Engine.AddScene("Title", Title);
		Engine.AddScene("Home", Home);
		Engine.AddScene("Quest", Quest);
		Engine.AddScene("Battle", Battle);
		Engine.AddScene("Examples", Examples);
		// The card prefab's click target is the card itself. UIButtonMessage therefore sends
		// ShowDetailCard to the components on that same object.
		Engine.AddResource("Home/HomeCard", Engine.MakeAsset(() =>
		{
			GameObject card = new GameObject("HomeCard");
			card.AddComponent<UITexture>();
			card.AddComponent<LoadTextureFromAsset>();
			card.AddComponent<HomeCardObject>();
			Listen(card, card, "ShowDetailCard");
			return card;
		}));
		// The "00" format pads the number, so i = 3 gives the resource QuestTexture/story_03
		// holding a texture named story_03.
		for (int i = 1; i <= 10; i++)
			Engine.AddResource("QuestTexture/story_" + i.ToString("00"), new Texture { name = "story_" + i.ToString("00") });
	}

	private static void Title()
	{
		// Without the --remote option, isLocal is true.
		Add<DatabaseManager>("DatabaseManager").isLocal = !remote;
		Add<DomobController>("DomobController");
		Add<DebugGame>("DebugGame");
		// The fixed size matches the 640 x 960 screen that Program.Setup sets.
		Add<UITexture>("Background").gameObject.AddComponent<TextureBGSize>().fixSize = new Vector2(640, 960);
		TitleScreen title = Add<TitleScreen>("TitleScreen");
		DownloadAssetProgressBar bar = Add<DownloadAssetProgressBar>("ProgressBar", title);
		bar.partName = Add<UILabel>("PartName", bar);
		bar.partNumberLB = Add<UILabel>("PartNumber", bar);
		bar.progressDownload = Add<UILabel>("Percent", bar);
		bar.progressBar = Add<UIProgressBar>("Bar", bar);
		title.progressBar = bar;
		// The button only carries the message. The click reaches GoToHome on the TitleScreen
		// object.
		title.tapToStart = Button("TapToStart", title, title, "GoToHome");
		for (int i = 1; i <= 2; i++)
		{
			// For i = 1 this gives card_01.unity3d, and its url is the base url followed by that
			// name.
			string bundle = "card_0" + i + ".unity3d";
			title.listAssetBundleAndroid.Add(new AssetBundleData { assetBundleName = bundle, viewName = "Cards " + i, url = GameConstant.BaseURL + bundle });
		}
	}

	private static void Home()
	{
		HomeScreen home = Add<HomeScreen>("HomeScreen");
		HomeUserInfo info = Add<HomeUserInfo>("UserInfo", home);
		info.userLevelText = Add<UILabel>("Level", info);
		info.userStrengthText = Add<UILabel>("Strength", info);
		info.attackText = Add<UILabel>("Attack", info);
		info.defenceText = Add<UILabel>("Defence", info);
		home.userInfo = info;
		home.cardList = Add<CardList>("CardList", home);
		HomeCardInfo card = Add<HomeCardInfo>("CardInfo", home);
		card.cardNameLB = Add<UILabel>("Name", card);
		card.levelLB = Add<UILabel>("Level", card);
		card.attackLB = Add<UILabel>("Attack", card);
		card.defenceLB = Add<UILabel>("Defence", card);
		card.texture = Add<UITexture>("Art", card).gameObject.AddComponent<LoadTextureFromAsset>();
		Button("Close", card, card, "CloseCardInfoPopup");
		// While hidden, Show skips this subtree and Click finds no active Close button, until the
		// card info is activated.
		card.gameObject.SetActive(false);
		home.cardInfo = card;
		home.notStrengthLb = Add<UILabel>("NotEnoughStrength", home);
		home.notStrengthLb.text = "体力不足";
		CountDownGoToBattle countdown = Add<CountDownGoToBattle>("CountDown", home);
		countdown.countdownLb = Add<UILabel>("Time", countdown);
		home.moreGame = Add<MoreGame>("MoreGame", home);
		home.moreGame.url = GameConstant.ReleaseURL;
		home.moreGame.gameObject.SetActive(false);
		// The screen buttons are added last, so Show lists them after the panels. Each sends its
		// function name to the HomeScreen object.
		Button("Quest", home, home, "GoToQuest");
		Button("Battle", home, home, "GoToBattle");
		Button("MoreGames", home, home, "ShowWebView");
	}

	private static void Quest()
	{
		QuestScreen quest = Add<QuestScreen>("QuestScreen");
		QuestHeader header = Add<QuestHeader>("Header", quest);
		header.achievementBar = Add<UIProgressBar>("Achievement", header);
		header.tweenAchievement = header.achievementBar.gameObject.AddComponent<TweenProgressBar>();
		header.strengthBar = Add<UIProgressBar>("Strength", header);
		header.tweenStrength = header.strengthBar.gameObject.AddComponent<TweenProgressBar>();
		header.expBar = Add<UIProgressBar>("Experience", header);
		header.tweenExp = header.expBar.gameObject.AddComponent<TweenProgressBar>();
		quest.questHeader = header;
		QuestInfo info = Add<QuestInfo>("Info", quest);
		info.questBg = Add<UITexture>("Background", info);
		info.bgQuestAnimator = info.questBg.gameObject.AddComponent<Animator>();
		info.questMessageLB = Add<UILabel>("Message", info);
		info.levelupBg = Add<UISprite>("LevelUp", info);
		info.levelupBg.spriteName = "level_up";
		quest.questInfo = info;
		QuestCardList drops = Add<QuestCardList>("DropCards", quest);
		// There are four drop places, named Drop1 to Drop4, each with a texture loader.
		drops.listTexture = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			drops.listTexture[i] = Add<UITexture>("Drop" + (i + 1), drops).transform;
			drops.listTexture[i].gameObject.AddComponent<LoadTextureFromAsset>();
		}
		quest.dropCardList = drops;
		Button("Continue", quest, quest, "ContinueQuest");
		// The three panels count as full-screen blockers. The screen code keeps references to
		// them.
		quest.deactivateObj = Blocker("Blocker", quest);
		quest.loadingPanel = Blocker("Loading", quest);
		quest.loadingBattle = Blocker("LoadingBattle", quest);
	}

	private static void Battle()
	{
		BattleScreen battle = Add<BattleScreen>("BattleScreen");
		BattleHeader header = Add<BattleHeader>("Header", battle);
		header.userLevelLB = Add<UILabel>("Level", header);
		header.strengthLB = Add<UILabel>("Strength", header);
		battle.battleHeader = header;
		battle.myArmy = Army<BattleMyArmy>("MyArmy", battle, "My Army");
		battle.andObject = Add<BattleAndObject>("And", battle);
		battle.battleArmy = Army<BattleArmy>("EnemyArmy", battle, "Enemy Army");
		BattleFooter footer = Add<BattleFooter>("Footer", battle);
		// The footer buttons send to the BattleScreen object rather than the footer, which keeps
		// only their transforms.
		footer.startBtn = Button("Start", footer, battle, "StartBattle").transform;
		footer.questBtn = Button("Quest", footer, battle, "GoToQuest").transform;
		footer.homeBtn = Button("Home", footer, battle, "GoToHome").transform;
		battle.battleFooter = footer;
		BattleResult result = Add<BattleResult>("Result", battle);
		result.rsSprite = Add<UISprite>("Sprite", result);
		result.rsLb = Add<UILabel>("Message", result);
		battle.result = result;
		battle.whitePanel = Add<UIPanel>("WhitePanel", battle);
		battle.fireEffect = Add<FireEffect>("FireEffect", battle);
		battle.fireEffect.particleSystem = new ParticleSystem[] { Add<ParticleSystem>("Flames", battle.fireEffect), Add<ParticleSystem>("Sparks", battle.fireEffect) };
	}

	/// <summary>
	/// Builds an army panel: an Info group with name, attack and defence labels, and a Cards group
	/// with six card objects. listCard holds the cards in order, Card1 to Card6.
	/// </summary>
	private static T Army<T>(string name, Component parent, string title) where T : Army
	{
		T army = Add<T>(name, parent);
		// Add<Transform> gives a bare grouping object with no extra component.
		army.armyInfo = Add<Transform>("Info", army);
		army.armyName = Add<UILabel>("Name", army.armyInfo);
		army.armyName.text = title;
		army.attackLb = Add<UILabel>("Attack", army.armyInfo);
		army.defenceLb = Add<UILabel>("Defence", army.armyInfo);
		army.parentCard = Add<Transform>("Cards", army);
		army.listCard = new List<BattleCardObject>();
		for (int i = 1; i <= 6; i++)
		{
			BattleCardObject card = Add<BattleCardObject>("Card" + i, army.parentCard);
			card.cardTexture = Add<UITexture>("Art", card);
			card.cardTexture.gameObject.AddComponent<LoadTextureFromAsset>();
			card.cardTexture.gameObject.AddComponent<ShakeAnimation>();
			card.fireAnimation = Add<UISprite>("Fire", card);
			card.fireAnimation.spriteName = "fire";
			army.listCard.Add(card);
		}
		return army;
	}

	// The bundle loaders and the inventory example.
	private static void Examples()
	{
		// The export folder key is stored before any loader component is added to the scene.
		PlayerPrefs.SetString("cws_exportFolder", "/StreamingAssets/AssetBundlesAndroid/");
		Add<UITexture>("NaviTexture").gameObject.AddComponent<LoadTextureFromAssetBundle>();
		Add<UISprite>("AtlasSprite").gameObject.AddComponent<LoadFromAssetBundle>();
		Add<LoadAtlasFromServer>("AtlasLoader");
		InvDatabase items = Add<InvDatabase>("ItemDatabase");
		// The ids run from 0 to 3. EquipItems and InvDatabase.FindByID look items up by these
		// values.
		items.items.Add(Item(0, "Sword", InvBaseItem.Slot.Weapon));
		items.items.Add(Item(1, "Shield", InvBaseItem.Slot.Shield));
		items.items.Add(Item(2, "Helmet", InvBaseItem.Slot.Head));
		items.items.Add(Item(3, "Axe", InvBaseItem.Slot.Weapon));
		InvEquipment equipment = Add<InvEquipment>("Character");
		// The ids 0 and 1 pick the Sword and the Shield.
		equipment.gameObject.AddComponent<EquipItems>().itemIDs = new int[] { 0, 1 };
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head };
		foreach (InvBaseItem.Slot slot in slots)
		{
			// Attachment points must be children of the equipment, because InvEquipment.Replace
			// looks for them with GetComponentsInChildren. For Weapon, this makes the point
			// "Weapon" and the root slot "WeaponSlot".
			Add<InvAttachmentPoint>(slot.ToString(), equipment).slot = slot;
			UIEquipmentSlot equipmentSlot = Add<UIEquipmentSlot>(slot + "Slot");
			equipmentSlot.equipment = equipment;
			equipmentSlot.slot = slot;
			equipmentSlot.label = Add<UILabel>("Label", equipmentSlot);
		}
		Add<EquipRandomItem>("EquipRandomItem").equipment = equipment;
		UIItemStorage storage = Add<UIItemStorage>("Storage");
		for (int i = 0; i < 4; i++)
		{
			// The places are numbered 0 to 3 under the storage. UIItemStorage.Replace grows its
			// list to reach any of them.
			UIStorageSlot storageSlot = Add<UIStorageSlot>("StorageSlot" + (i + 1), storage);
			storageSlot.storage = storage;
			storageSlot.slot = i;
			storageSlot.label = Add<UILabel>("Label", storageSlot);
		}
	}

	private static InvBaseItem Item(int id, string name, InvBaseItem.Slot slot)
	{
		// The attachment is a prefab built on demand: an empty object carrying the item's name.
		return new InvBaseItem { id16 = id, name = name, slot = slot, attachment = Engine.MakeAsset(() => new GameObject(name)) };
	}

	// A new object under parent (none: at the root) holding a T; Transform gives the bare object.
	private static T Add<T>(string name, Component parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		// Every object already has its Transform, so that case returns the existing one instead of
		// adding a component. The cast through Component is needed because T cannot be cast from
		// Transform directly.
		return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
	}

	private static GameObject Button(string name, Component parent, Component target, string function)
	{
		// Program.Click sends OnClick to this object, and its UIButtonMessage passes the function
		// name on to the target.
		GameObject button = Add<Transform>(name, parent).gameObject;
		Listen(button, target.gameObject, function);
		return button;
	}

	private static void Listen(GameObject button, GameObject target, string function)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
	}

	private static GameObject Blocker(string name, Component parent)
	{
		GameObject blocker = Add<Transform>(name, parent).gameObject;
		// The new blocker is registered so that Program.Click checks it.
		blockers.Add(blocker);
		return blocker;
	}
}
