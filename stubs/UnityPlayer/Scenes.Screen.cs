// The screen-wide helpers' parts: the in-game debug info panel that the settings' showDebugInfo turns on
// (with the in-game report it reads), and the red packet's record rows, whose binding script runs through PaxScript
// (a UIDataBinder with its script forced).
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using LightUI;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static partial class Scenes
	{
		static partial void ScreenParts(GameLobbyUI lobby)
		{
			// The locked start buttons' states (ButtonEffectUnLock sets them): 0 unlocked, 1 locked (the lock and its grade).
			foreach (Component button in new Component[] { lobby.m_TeamPlayStartButton, lobby.m_MessStartButton })
				button.GetComponent<UIStateItem>().m_Items = new List<GameObject> { null, button.GetComponent<ButtonEffectUnLock>().m_LockRoot.gameObject };
			// The backdrop's backgrounds are sprite art under a SpriteRendererGroup, the fade ChangeBackGround sets.
			ChangeBackGround backdrop = UnityEngine.Object.FindObjectOfType<ChangeBackGround>();
			if (backdrop != null)
				foreach (GameObject background in backdrop.m_ResidentBackGrounds)
				{
					background.AddComponent<SpriteRendererGroup>();
					new GameObject("Art", typeof(SpriteRenderer)).transform.SetParent(background.transform, false);
				}
		}

		// The online game scene's: InGameReport (ping, frame rate, message delay) and DebugInfoUI, shown (active) only
		// when the login's settings say showDebugInfo; key P cycles its text (off, the short one, the long one).
		static void InGameScreenParts(GameObject root)
		{
			new GameObject("InGameReport").AddComponent<InGameReport>();
			Child(root, "DebugInfoUI", typeof(DebugInfoUI));
		}

		// The red packet popup's record list: its template row is RedPacketRecordRow.
		static void RedPacketRecords(UITemplateInitiator records)
		{
			UnityEngine.Object.DestroyImmediate(records.m_Template.gameObject);
			records.m_Template = RedPacketRecordRow();
			records.m_Template.transform.SetParent(records.transform, false);
		}

		// A red packet's record row (the first commit's RedPacketUI_RecordItem binding script), its script given as
		// its source text and forced through PaxScript, as a changed script downloaded after the build would run.
		public static UIDataBinder RedPacketRecordRow()
		{
			GameObject row = UI("RecordItem");
			row.SetActive(false);
			HeadItem head = Child(row, "HeadItem", typeof(HeadItem)).GetComponent<HeadItem>();
			ChatHead(head);
			Text diamond = Child(row, "Diamond", typeof(Text)).GetComponent<Text>();
			UIDataBinder binder = row.AddComponent<UIDataBinder>();
			TextAsset script = new TextAsset(File.ReadAllText(GameSource("skit/Scripts/IRC/RedPacketUI_RecordItem.cs")));
			script.name = "RedPacketUI_RecordItem";
			binder.m_BindingScript = new DynamicTextAsset { m_Initial = script };
			binder.m_ForcePaxScript = true;
			binder.m_Targets = new List<UIDataBinder.TargetItem>
			{
				new UIDataBinder.TargetItem { obj = head, name = "m_HeadItem" },
				new UIDataBinder.TargetItem { obj = diamond, name = "m_Diamond" },
			};
			row.SetActive(true);
			return binder;
		}

		// A first-commit source file, found from this file's place in the tree.
		static string GameSource(string path, [CallerFilePath] string here = "")
		{
			// CallerFilePath fills in this file's path at compile time, so the source is found
			// only while the tree stands where it was built.
			return Path.Combine(Path.GetDirectoryName(here), "..", "..", "001_Assets", "src", path);
		}
	}
}
