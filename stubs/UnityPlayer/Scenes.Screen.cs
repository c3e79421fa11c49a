// The lobby scene's parts for the screen-wide helpers (issue 25): the debug info panel that the settings' showDebugInfo
// turns on, and a binding panel whose script runs through PaxScript (a UIDataBinder with its script forced).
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
			DebugInfoPrefab();
		}

		// DebugInfoUI: shown (active) only when the login's settings say showDebugInfo; its first child holds the text.
		public static DebugInfoUI DebugInfoPrefab()
		{
			return new GameObject("DebugInfoUI", typeof(RectTransform)).AddComponent<DebugInfoUI>();
		}

		// A red packet's record row (the first commit's RedPacketUI_RecordItem binding script), its script given as
		// its source text and forced through PaxScript, as a changed script downloaded after the build would run.
		public static UIDataBinder RedPacketRecordRow()
		{
			GameObject row = UI("RecordItem");
			row.SetActive(false);
			HeadItem head = Child(row, "HeadItem", typeof(HeadItem)).GetComponent<HeadItem>();
			// The row's head shows the name only (no icon, sex, grade, VIP, space button or area in this row).
			foreach (Component unused in new Component[] { head.m_HeadIcon, head.m_Sex, head.m_BlueVipIcon, head.m_GradeItem, head.m_LevelText, head.m_PlayerSpaceBtn, head.m_AreaText, head.m_AreaImg })
				if (unused != null) UnityEngine.Object.DestroyImmediate(unused.gameObject);
			head.m_HeadIcon = null;
			head.m_Sex = null;
			head.m_BlueVipIcon = null;
			head.m_GradeItem = null;
			head.m_LevelText = null;
			head.m_PlayerSpaceBtn = null;
			head.m_AreaText = null;
			head.m_AreaImg = null;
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
			return Path.Combine(Path.GetDirectoryName(here), "..", "..", "001_Assets", "src", path);
		}
	}
}
