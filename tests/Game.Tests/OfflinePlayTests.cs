using System.Diagnostics;
using System.Reflection;
using System.Threading;
using GameActions;
using GameMessages;
using UnityEngine;
using Xunit;

// Offline (infinite) play as the in-game scene joins it: InGameSceneSP starts LocalServerSP on the SnakeCore
// stand-in, the scene's CreatePlayerSlitherSP action makes the player's snake, and the server's ticks come back
// as local RPCs that GameNetManager hands to the scene.
public class OfflinePlayTests
{
	[Fact]
	public void LocalServerTicksReachInGameSceneSP()
	{
		// Reset first, so nothing queued in the frame loop by an earlier test runs in this one.
		PlayerLoopHost.Reset();
		// The player database's statics are saved here and put back in the finally block, so this
		// test's login and player info don't reach later tests.
		var loginInfo = LocalPlayerDatabase.LoginInfo;
		var playerInfo = LocalPlayerDatabase.PlayerInfo;
		new GameObject("GameNetManager").AddComponent<GameNetManager>();
		LocalPlayerDatabase.LoginInfo = new HttpResponseLogin();
		LocalPlayerDatabase.LoginInfo.roleID = 4711;
		// Tables go in before SkinTable[0] and DropItemTable[0] are read; with an empty table
		// those indexes throw.
		LoadTables();
		int skinID = LocalResources.SkinTable[0].Id;
		LocalPlayerDatabase.PlayerInfo = new HttpResponsePlayerInfo();
		LocalPlayerDatabase.PlayerInfo.currentSkin = new GameMessages.SkinInfo { skinID = skinID };
		// The current skin's relation names an ornament, here the first drop item, so the skin's
		// row has a valid partner.
		LocalPlayerDatabase.PlayerInfo.skinRelation = new[] { new SkinRelation { skinID = skinID, ornamentID = LocalResources.DropItemTable[0].Id } };

		var settings = new GameObject("InGameSceneSPSettings").AddComponent<InGameSceneSPSettings>();
		settings.m_SceneParams = new InGameSceneSP.SceneParams();
		settings.m_SceneParams.scoreWidth = new AnimationCurve();
		settings.m_SceneParams.scoreLength = new AnimationCurve();
		settings.m_SceneParams.widthRotateNormal = new AnimationCurve();
		settings.m_SceneParams.widthRotateFast = new AnimationCurve();
		settings.m_ServerParams = new LocalServerSP.Params();
		// No AI snakes: the only snake the server makes is the player's, so the first slither
		// found is the one the checks need.
		settings.m_ServerParams.aiCount = 0;

		var root = new GameObject("InGameSP");
		// Kept inactive while the scene's fields are filled: Unity delays Awake and OnEnable of
		// components added to an inactive object until SetActive(true), so they see the prefabs
		// and containers set.
		root.SetActive(false);
		var scene = root.AddComponent<InGameSceneSP>();
		scene.m_SettingsPrefab = new DynamicPrefab { m_Initial = settings.gameObject };
		scene.m_BeanManager = Prefab("BeanManager", typeof(BeanManager));
		scene.m_PlayerPrefab = SlitherPrefab("Player");
		scene.m_OtherPrefab = SlitherPrefab("Other");
		scene.m_Border = new GameObject("Border").transform;
		scene.m_SlitherContainer = new GameObject("Slithers").transform;
		scene.m_WidthToView = new AnimationCurve();
		root.SetActive(true);

		try
		{
			new CreatePlayerSlitherSP { firstInCenter = true }.OnEnter();

			// The server runs on its own thread in real time: step frames until its RPCs have come through.
			Slither player = null;
			var clock = Stopwatch.StartNew();
			// Up to 10 s of real time at about 20 ms per pass. The loop ends only when all three
			// syncs have landed: the snake exists, it has a width, and the scene has the player
			// info.
			while (clock.ElapsedMilliseconds < 10000 && (player == null || player.Width == 0f || scene.PlayerInfo == null))
			{
				Thread.Sleep(20);
				PlayerLoopHost.Step(0.02f);
				player = scene.FindSlither(scene.PlayerID);
			}

			Assert.NotNull(player);                  // RpcSlitherBirthDeathSync made the player's snake
			Assert.True(player.Width > 0f);          // RpcSlitherHeadSync reached it
			Assert.True(scene.PlayerInfo.score > 0f); // RpcPlayerInfoSync gave the score
		}
		finally
		{
			// The server's thread stops before the frame loop is reset and the statics are
			// restored, even when an assertion failed.
			LocalServerSP.Stop();
			PlayerLoopHost.Reset();
			GameNetManager.Inst = null;
			LocalPlayerDatabase.LoginInfo = loginInfo;
			LocalPlayerDatabase.PlayerInfo = playerInfo;
		}
	}

	// The game's tables as the loading scene's GameSettings loads them from Resources/Tables.
	internal static void LoadTables()
	{
		// Cleared first, so no GameSettings left by an earlier test remains as the instance.
		GameSettings.Inst = null;
		var go = new GameObject("GameSettings");
		// Inactive until every table path is set, so Awake runs with the paths filled.
		go.SetActive(false);
		var settings = go.AddComponent<GameSettings>();
		foreach (FieldInfo field in typeof(GameSettings).GetFields())
		{
			if (field.FieldType == typeof(DynamicTextAsset))
				field.SetValue(settings, new DynamicTextAsset { m_Path = "Tables/" + field.Name.Substring(2) });
		}
		// The chained assignment gives all three texture sizes 1024.
		settings.m_SkinTexSize = settings.m_GlowTexSize = settings.m_RopeTexSize = 1024;
		go.SetActive(true);
		settings.ReLoadLocalResources();
	}

	// A prefab as the scene's inspector names it: an asset with the components given.
	static DynamicPrefab Prefab(string name, params System.Type[] components)
	{
		// The registered path must equal the m_Path returned below, or the scene's load finds
		// nothing.
		PlayerLoopHost.RegisterResource("OfflinePlay/" + name, delegate
		{
			var go = new GameObject(name);
			foreach (var type in components) go.AddComponent(type);
			return go;
		});
		return new DynamicPrefab { m_Path = "OfflinePlay/" + name };
	}

	// A snake prefab: Slither before SlitherBody (whose Awake hides the object), head and tail sprites.
	static DynamicPrefab SlitherPrefab(string name)
	{
		PlayerLoopHost.RegisterResource("OfflinePlay/" + name, delegate
		{
			var go = new GameObject(name);
			go.AddComponent<Slither>();
			var body = go.AddComponent<SlitherBody>();
			body.m_Head.gameObject.AddComponent<SpriteRenderer>();
			body.m_Tail.gameObject.AddComponent<SpriteRenderer>();
			return go;
		});
		return new DynamicPrefab { m_Path = "OfflinePlay/" + name };
	}
}
