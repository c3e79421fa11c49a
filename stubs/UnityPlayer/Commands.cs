// The player's screen and touch as commands, one a line: show, click NAME, type NAME TEXT,
// send OBJECT METHOD [ARG], key NAME, lua CODE, wait SECONDS, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static class Commands
	{
		static XLua.LuaEnv s_Lua;

		// Runs one command; returns the seconds to let the game run before the next one.
		public static float Run(string line)
		{
			try { return Execute(line); }
			catch (Exception e) { Debug.LogException(e); }
			return 0f;
		}

		static float Execute(string line)
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return 0f;
			string rest = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "show": Console.Write(Show()); break;
				case "click": Report(Find(rest, go => UIInput.Click(go)), "click", rest); break;
				case "type":
					string[] field = rest.Split(new char[] { ' ' }, 2);
					Report(Find(field[0], go => UIInput.Type(go, field.Length > 1 ? field[1] : "")), "type", field[0]);
					break;
				case "send":
					string[] parts = rest.Split(new char[] { ' ' }, 3);
					if (parts.Length < 2) { Console.WriteLine("send OBJECT METHOD [ARG]"); break; }
					Report(Find(parts[0], go => { go.SendMessage(parts[1], parts.Length > 2 ? parts[2] : null); return true; }), "send", parts[0]);
					break;
				case "key": PlayerLoopHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "lua":
					if (s_Lua == null) s_Lua = new XLua.LuaEnv();
					try { s_Lua.DoString(rest); }
					catch (Exception e) { Console.WriteLine("lua: " + e.Message); }
					break;
				case "wait": return float.Parse(rest, CultureInfo.InvariantCulture);
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("commands: show, click NAME, type NAME TEXT, send OBJECT METHOD [ARG], key NAME, lua CODE, wait SECONDS, quit"); break;
			}
			return 0f;
		}

		static void Report(bool done, string command, string name)
		{
			if (!done) Console.WriteLine(command + ": no active " + name);
		}

		// The active objects named NAME (or whose path ends with it), tried in order until one takes the action.
		static bool Find(string name, Func<GameObject, bool> action)
		{
			foreach (GameObject go in Active())
			{
				string path = Path(go.transform);
				if ((go.name == name || go.name == name + "(Clone)" || path == name || path.EndsWith("/" + name)) && action(go)) return true;
			}
			return false;
		}

		static IEnumerable<GameObject> Active()
		{
			Stack<Transform> stack = new Stack<Transform>();
			GameObject[] roots = PlayerLoopHost.GetRootObjects();
			for (int i = roots.Length - 1; i >= 0; i--) stack.Push(roots[i].transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (!t.gameObject.activeSelf) continue;
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
			}
		}

		static string Path(Transform t)
		{
			return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
		}

		// The screen: each active object that shows words or takes a touch, by path.
		public static string Show()
		{
			System.Text.StringBuilder screen = new System.Text.StringBuilder();
			foreach (GameObject go in Active())
			{
				string seen = "";
				Text text = go.GetComponent<Text>();
				if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) seen += " \"" + text.text + "\"";
				Button button = go.GetComponent<Button>();
				if (button != null && button.enabled) seen += " [button]";
				Toggle toggle = go.GetComponent<Toggle>();
				if (toggle != null && toggle.enabled) seen += toggle.isOn ? " [toggle on]" : " [toggle off]";
				InputField input = go.GetComponent<InputField>();
				if (input != null && input.enabled) seen += " [input \"" + input.text + "\"]";
				if (seen.Length > 0) screen.Append(Path(go.transform)).Append(seen).Append('\n');
			}
			return screen.ToString();
		}
	}
}
