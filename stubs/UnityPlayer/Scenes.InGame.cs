// The offline in-game scene's UI and state machine, as the scene "InGameSP" sets them (stands in for the scene data):
// the UI root the pages go to, the screen fade, the infinite mode's score and time, its result page, the player's
// snake prefab with its controller, and the scene's PlayMaker machine starting the player's snake and, on its death,
// calling InGameSceneSP.OnDie.
using GameActions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		static void InGameSPParts(InGameSceneSP scene)
		{
			// The snakes (the game's SlitherNodeBody, whose meshes make a dying snake visible): Slither before the body (whose
			// Awake hides the object), head and tail sprites, the body's mesh objects; the player's has its controller.
			PlayerLoopHost.RegisterResource("InGameSP/Player", delegate { return SnakePrefab("Player", typeof(PlayerController)); });
			PlayerLoopHost.RegisterResource("InGameSP/Other", delegate { return SnakePrefab("Other"); });
			scene.m_PlayerPrefab.m_Path = "InGameSP/Player";
			scene.m_OtherPrefab.m_Path = "InGameSP/Other";

			// The game's camera: orthographic, looking down z, following the player's head.
			scene.m_Camera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
			scene.m_Camera.tag = "MainCamera";
			scene.m_Camera.orthographic = true;

			GameObject root = UI("InGameUI", typeof(UILobby), typeof(InGameUI));
			Tips(root.GetComponent<UILobby>());
			Add(root.GetComponent<UILobby>().m_Dimmer, typeof(Button));
			InGameInfiniteUI infinite = Child(root, "InGameInfiniteUI", typeof(InGameInfiniteUI)).GetComponent<InGameInfiniteUI>();
			infinite.m_Score.text = "0";

			// The result page: hidden until OnDie goes to it.
			UIPage end = Child(root, "InGameOverInfiniteUI", typeof(UIPage), typeof(InGameOverInfiniteUI)).GetComponent<UIPage>();
			InGameOverInfiniteUI over = end.GetComponent<InGameOverInfiniteUI>();
			Add(over.m_ScoreText, typeof(UINumberEffect));
			end.gameObject.SetActive(false);
			scene.m_InGameInfinteEndUI = end;

			scene.gameObject.AddComponent<PlayMakerFSM>();
			SceneManager.sceneLoaded -= OnInGameSPLoaded;
			SceneManager.sceneLoaded += OnInGameSPLoaded;
			PlayerController.OnPlayerDead -= OnPlayerDeadSP;
			PlayerController.OnPlayerDead += OnPlayerDeadSP;
		}

		// The machine's first state, once the scene is awake: the player's snake.
		static void OnInGameSPLoaded(Scene loaded, LoadSceneMode mode)
		{
			if (loaded.name == "InGameSP" && InGameSceneSP.Inst != null)
				InGameSceneSP.Inst.GetComponent<PlayMakerFSM>().StartAction(new CreatePlayerSlitherSP { firstInCenter = true });
		}

		static GameObject SnakePrefab(string name, params System.Type[] more)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Slither>();
			SlitherNodeBody body = go.AddComponent<SlitherNodeBody>();
			body.m_Head.gameObject.AddComponent<SpriteRenderer>();
			body.m_Tail.gameObject.AddComponent<SpriteRenderer>();
			foreach (GameObject mesh in new GameObject[] { body.m_BodyObject, body.m_GlowObject, body.m_FXObject })
			{
				mesh.AddComponent<MeshFilter>();
				mesh.AddComponent<MeshRenderer>();
			}
			foreach (System.Type t in more) go.AddComponent(t);
			return go;
		}

		static void OnPlayerDeadSP()
		{
			if (InGameSceneSP.Inst != null && InGameScene.Inst == InGameSceneSP.Inst) InGameSceneSP.Inst.OnDie();
		}
	}
}
