using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using MELVANIA.Managers;

namespace Play
{
	/// <summary>
	/// The player's hands and eyes: reads one command a line, drives the stand-in engine and prints
	/// what the screen holds. Commands: wait, click, slide, type, touch, release, key, show, quit.
	/// </summary>
	public static class Host
	{
		/// <summary>Where command echoes and results go (Debug.Log and analytics print by themselves).</summary>
		public static TextWriter Output = Console.Out;

		/// <summary>True once a quit command has run.</summary>
		public static bool Quitted;

		static string lastScene;
		static float lastLevelTime;

		public static void Run(TextReader input, TextWriter output)
		{
			Output = output;
			Quitted = false;
			lastScene = null;
			NoteScene();
			string line;
			while (!Quitted && (line = input.ReadLine()) != null)
				Execute(line);
			if (!Quitted)
				Execute("quit");
			Output.Flush();
		}

		/// <summary>Runs one command line, printing to the given writer.</summary>
		public static void Execute(string line, TextWriter output)
		{
			Output = output;
			Execute(line);
		}

		/// <summary>Runs one command line, printing to Output.</summary>
		public static void Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			Output.WriteLine("> " + line);
			string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string cmd = parts[0].ToLowerInvariant();
			try
			{
				switch (cmd)
				{
					case "wait": Wait(Number(parts, 1)); break;
					case "click": Click(Rest(line, 1)); break;
					case "slide": Slide(Join(parts, 1, parts.Length - 2), Number(parts, parts.Length - 1)); break;
					case "type": Type(line, parts); break;
					case "touch":
						Input.Touch(new Vector2(Number(parts, 1), Number(parts, 2)));
						Frame();
						break;
					case "release":
						Input.Release();
						Frame();
						break;
					case "key": Key(Rest(line, 1)); break;
					case "show": Show(); break;
					case "ad":
						// How every ad shown from now on ends, until changed: finished, skipped or failed.
						UnityEngine.Advertisements.Advertisement.NextResult = (UnityEngine.Advertisements.ShowResult)Enum.Parse(typeof(UnityEngine.Advertisements.ShowResult), parts[1], true);
						break;
					case "quit":
						Engine.Quit();
						Quitted = true;
						Output.WriteLine("quit");
						break;
					default: Error("unknown command '" + cmd + "' (wait, click, slide, type, touch, release, key, ad, show, quit)"); break;
				}
			}
			catch (Exception e)
			{
				Error(e.GetType().Name + ": " + e.Message);
			}
			Output.Flush();
		}

		// ---------- commands ----------

		static void Wait(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds * 60f);
			for (int i = 0; i < frames && !Quitted; i++)
				Frame();
		}

		static void Click(string name)
		{
			Settle();
			Button b = Find<Button>(name);
			if (b == null)
			{
				Error("no visible button '" + name + "'");
				return;
			}
			b.onClick.Invoke();
			Frame();
		}

		static void Slide(string name, float value)
		{
			Settle();
			Scrollbar s = Find<Scrollbar>(name);
			if (s == null)
			{
				Error("no visible scrollbar '" + name + "'");
				return;
			}
			// As when dragged: the value setter clamps and raises onValueChanged when it changes.
			s.value = value;
			Output.WriteLine(name + " = " + F(s.value));
			Frame();
		}

		static void Type(string line, string[] parts)
		{
			if (parts.Length < 2)
				throw new FormatException("type NAME TEXT");
			Settle();
			InputField f = Find<InputField>(parts[1]);
			if (f == null)
			{
				Error("no visible input field '" + parts[1] + "'");
				return;
			}
			string text = parts.Length > 2 ? Rest(line, 2) : "";
			f.text = text;
			f.onEndEdit.Invoke(text);
			Frame();
		}

		static void Key(string name)
		{
			KeyCode k;
			if (!Enum.TryParse(name, true, out k))
			{
				Error("unknown key '" + name + "'");
				return;
			}
			Input.PressKey(k);
			Frame();
		}

		static void Frame()
		{
			Engine.Step();
			NoteScene();
		}

		/// <summary>Prints the scene name when it has changed (or the scene was loaded again) since the last check.</summary>
		static void NoteScene()
		{
			string s = Engine.ActiveScene;
			float t = Time.timeSinceLevelLoad;
			if (s != lastScene || t < lastLevelTime)
			{
				lastScene = s;
				Output.WriteLine("[scene " + s + "]");
			}
			lastLevelTime = t;
		}

		/// <summary>
		/// UI events reach a scene inside a frame, after its Start messages: a scene that has not run
		/// a frame yet since it was loaded runs one before the event.
		/// </summary>
		static void Settle()
		{
			NoteScene();
			if (Time.timeSinceLevelLoad == 0f)
				Frame();
		}

		// ---------- show ----------

		static void Show()
		{
			Settle();
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene " + Engine.ActiveScene + ", time " + F(Time.time));
			List<string> buttons = new List<string>();
			Dictionary<string, int> world = new Dictionary<string, int>();
			List<string> order = new List<string>();
			foreach (GameObject go in new List<GameObject>(Engine.Objects))
			{
				if (go == null || !go.activeInHierarchy)
					continue;
				if (!IsUi(go))
				{
					string n = go.name.Replace("(Clone)", "").Trim();
					int c;
					if (!world.TryGetValue(n, out c))
						order.Add(n);
					world[n] = c + 1;
					continue;
				}
				if (!OnScreen(go))
					continue;
				Text t = go.GetComponent<Text>();
				if (t != null && t.enabled)
					sb.AppendLine("  text " + go.name + ": " + t.text + (t.font != null ? "  [" + t.font.name + " " + t.fontSize + "]" : ""));
				Image i = go.GetComponent<Image>();
				if (i != null && i.enabled)
					sb.AppendLine("  image " + go.name + ": fill " + F(i.fillAmount) + Where(go));
				Scrollbar s = go.GetComponent<Scrollbar>();
				if (s != null && s.enabled)
					sb.AppendLine("  scrollbar " + go.name + ": " + F(s.value));
				InputField f = go.GetComponent<InputField>();
				if (f != null && f.enabled)
					sb.AppendLine("  input " + go.name + ": " + f.text);
				Button b = go.GetComponent<Button>();
				if (b != null && b.enabled)
					buttons.Add(go.name);
			}
			if (buttons.Count > 0)
				sb.AppendLine("  buttons: " + string.Join(", ", buttons));
			sb.AppendLine("  audio: sound " + F(MasterAudio.MasterVolumeLevel) + ", music " + F(MasterAudio.PlaylistMasterVolume)
				+ ", playlist " + (MasterAudio.OnlyPlaylistController.CurrentPlaylist ?? "none"));
			RunManager rm = RunManager.instance;
			if (rm != null)
				sb.AppendLine("  run: inRun " + rm.inRun + ", paused " + rm.paused + ", time scales player gun " + F(rm.playerGunTimeScale)
					+ " enemy move " + F(rm.enemyMovementTimeScale) + " enemy gun " + F(rm.enemyGunTimeScale)
					+ ", ocean offset " + F(rm.waterBaseRenderer != null ? rm.waterBaseRenderer.material.mainTextureOffset.y : 0f)
					+ ", wake " + (rm.wake != null && rm.wake.activeSelf ? "on" : "off")
					+ (rm.playerController != null ? ", player at " + F(rm.playerController.transform.position.x) + "," + F(rm.playerController.transform.position.z) : ""));
			foreach (string g in GUI.Drawn)
				sb.AppendLine("  gui " + g);
			StringBuilder w = new StringBuilder();
			foreach (string n in order)
				w.Append(w.Length == 0 ? "" : ", ").Append(n).Append(world[n] > 1 ? " x" + world[n] : "");
			sb.AppendLine("  world: " + w);
			Output.Write(sb.ToString());
		}

		/// <summary>An object is UI when it or a parent holds a Canvas.</summary>
		static bool IsUi(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.GetComponent<Canvas>() != null)
					return true;
			return false;
		}

		/// <summary>
		/// A UI element is on the screen when its anchored position added up its parents below the
		/// canvas (from the screen's bottom-left corner, as screen points are) lies inside the screen.
		/// </summary>
		static bool OnScreen(GameObject go)
		{
			float x = 0f, y = 0f;
			for (Transform t = go.transform; t != null && t.GetComponent<Canvas>() == null; t = t.parent)
			{
				x += t.localPosition.x;
				y += t.localPosition.y;
			}
			return x >= 0f && x <= Screen.width && y >= 0f && y <= Screen.height;
		}

		/// <summary>The anchored position of a moved UI element (e.g. the loading ship) and its size.</summary>
		static string Where(GameObject go)
		{
			RectTransform r = go.GetComponent<RectTransform>();
			if (r == null)
				return "";
			return (r.anchoredPosition == Vector2.zero ? "" : " at " + F(r.anchoredPosition.x) + "," + F(r.anchoredPosition.y))
				+ " size " + F(r.sizeDelta.x) + "x" + F(r.sizeDelta.y);
		}

		// ---------- helpers ----------

		/// <summary>The first visible component of type T on an object with that name.</summary>
		static T Find<T>(string name) where T : Behaviour
		{
			foreach (GameObject go in new List<GameObject>(Engine.Objects))
			{
				if (go == null || go.name != name || !go.activeInHierarchy || (IsUi(go) && !OnScreen(go)))
					continue;
				T c = go.GetComponent<T>();
				if (c != null && c.enabled)
					return c;
			}
			return null;
		}

		static void Error(string message)
		{
			Output.WriteLine("error: " + message);
		}

		static float Number(string[] parts, int index)
		{
			if (index < 1 || index >= parts.Length)
				throw new FormatException("missing number");
			return float.Parse(parts[index], CultureInfo.InvariantCulture);
		}

		static string Rest(string line, int words)
		{
			string[] p = line.Split(new[] { ' ', '\t' }, words + 1, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length <= words)
				throw new FormatException("missing name");
			return p[words].Trim();
		}

		static string Join(string[] parts, int start, int count)
		{
			if (count < 1)
				throw new FormatException("missing name");
			return string.Join(" ", parts, start, count);
		}

		static string F(float v)
		{
			return v.ToString("0.###", CultureInfo.InvariantCulture);
		}
	}
}
