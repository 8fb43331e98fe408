// The console host's player: runs frames and typed commands (click, drag, type, key, wait, show) and prints what the
// screen shows. The tests drive the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Each public command finds its target with Find, sends the messages an NGUI touch or key
	/// would send, then runs game time through Wait so slides and tweens end before the next
	/// command is read.
	/// </summary>
	public class Driver
	{
		/// <summary>
		/// One frame of game time; Wait always advances the engine in steps of exactly this size.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		/// <summary>Game time run after each command, so slides and their waits end before the next one.</summary>
		public float settle = 1.5f;

		/// <summary>
		/// Scenes are registered before the first load so LoadScene can build the named one; a
		/// single frame then runs before the driver is used.
		/// </summary>
		public Driver(string scene = "Intro")
		{
			Scenes.Register();
			Engine.LoadScene(scene);
			Wait(FrameTime);
		}

		/// <summary>
		/// Steps whole frames until the time is covered or quit is requested; the 1e-4 slack stops
		/// float rounding from adding a frame, so Wait(FrameTime) runs one step and Wait(1.5f)
		/// about 45.
		/// </summary>
		public void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !Engine.QuitRequested; t += FrameTime) Engine.Step(FrameTime);
		}

		/// <summary>Object names joined by '/'; a number picks a child by index. The first name may be any object on view.</summary>
		public GameObject Find(string path)
		{
			// For "UI/PanelMain/Play" every object named UI is a start, then PanelMain and Play
			// are looked up below it.
			string[] parts = path.Split('/');
			IEnumerable<GameObject> starts = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == parts[0]);
			// Starts are tried shallowest first; a walk that breaks or ends on an inactive object
			// falls through to the next match, and only when all fail does the exception follow.
			foreach (GameObject start in starts.OrderBy(g => Depth(g.transform)))
			{
				Transform t = start.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = int.TryParse(parts[i], out int index) ? (index < t.childCount ? t.GetChild(index) : null) : t.Find(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			throw new ArgumentException("nothing on view at " + path);
		}

		static int Depth(Transform t) { return t.parent == null ? 0 : 1 + Depth(t.parent); }

		/// <summary>
		/// Only a BoxCollider that exists and is disabled refuses input; objects with no collider
		/// still get the messages.
		/// </summary>
		static void Check(GameObject go)
		{
			BoxCollider c = go.GetComponent<BoxCollider>();
			if (c != null && !c.enabled) throw new InvalidOperationException(go.name + " takes no touch");
		}

		public void Click(string path)
		{
			GameObject go = Find(path);
			Check(go);
			// Press down, press up, then click, the order NGUI sends for a tap;
			// DontRequireReceiver lets objects without a handler ignore each message.
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Wait(settle);
		}

		/// <summary>Press, drag dx screen units in steps of at most 10, release.</summary>
		public void Drag(string path, float dx)
		{
			GameObject go = Find(path);
			Check(go);
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			Wait(FrameTime);
			// A dx of -25 sends -10, -10 and -5, one frame apart; a dx of 0 sends no drag, only
			// the press and the release.
			for (float done = 0; Math.Abs(done) < Math.Abs(dx);)
			{
				float step = Math.Sign(dx) * Math.Min(10f, Math.Abs(dx - done));
				go.SendMessage("OnDrag", new Vector2(step, 0), SendMessageOptions.DontRequireReceiver);
				done += step;
				Wait(FrameTime);
			}
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			Wait(settle);
		}

		public void Type(string path, string text)
		{
			// The text goes straight into the label, with no input events, so the object must hold
			// a UILabel.
			Find(path).GetComponent<UILabel>().text = text;
			Wait(FrameTime);
		}

		public void Key(string name)
		{
			// Names match KeyCode members without regard to case; an unknown name raises
			// ArgumentException.
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
			Wait(settle);
		}

		/// <summary>Runs one typed command; false when it is unknown.</summary>
		public bool Run(string line)
		{
			// Splitting into at most three parts keeps the spaces in "type PATH some words"; a
			// missing argument surfaces as IndexOutOfRangeException on w[1] or w[2].
			string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			// A blank line does nothing but still counts as a known command.
			if (w.Length == 0) return true;
			switch (w[0])
			{
				case "click": Click(w[1]); return true;
				case "drag": Drag(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); return true;
				case "type": Type(w[1], w.Length > 2 ? w[2] : string.Empty); return true;
				case "key": Key(w[1]); return true;
				case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); return true;
				// Nothing to run: the caller prints the screen after every command anyway.
				case "show": return true;
				case "verif": VerifWords.verif(); return true;
				case "createNewLevel": VerifWords.createNewLevel(); return true;
				default: return false;
			}
		}

		/// <summary>The panel on view and every widget on screen: labels' text, sprites' names, word rows in slot order.</summary>
		public string Screen()
		{
			StringBuilder sb = new StringBuilder();
			// Only Home and Game report a panel; the Home manager is checked for null, the Game
			// one is read directly.
			string panel = Application.loadedLevelName == "Home" && ManagerHome.Instance != null ? ManagerHome.Instance.currentPanel.ToString()
				: Application.loadedLevelName == "Game" ? ManagerGame.Instance.currentPanel.ToString() : "-";
			sb.Append("== ").Append(Application.loadedLevelName).Append(" | panel ").Append(panel)
				.Append(" | coins ").Append(GlobalVars.Instance.coins).Append(" ==\n");
			// Each root object starts its own path, from which Print walks down.
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.transform.parent == null))
				Print(go, go.name, sb);
			return sb.ToString();
		}

		/// <summary>
		/// World position within 500 horizontally and 320 vertically of the origin; menu panels
		/// parked at x 1000 therefore print none of their own widgets.
		/// </summary>
		static bool OnScreen(Transform t)
		{
			Vector3 p = t.position;
			return Math.Abs(p.x) <= 500 && Math.Abs(p.y) <= 320;
		}

		/// <summary>A colour other than white, as " #RRGGBB" (with the alpha when not opaque).</summary>
		static string Tint(Color c)
		{
			// Opaque red prints " #FF0000"; white that is not fully opaque still prints, as "
			// #FFFFFF" followed by its alpha.
			Color32 c32 = c;
			if (c32.r == 255 && c32.g == 255 && c32.b == 255 && c32.a == 255) return string.Empty;
			return " #" + c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2") + (c32.a == 255 ? "" : c32.a.ToString("X2"));
		}

		static void Print(GameObject go, string path, StringBuilder sb)
		{
			// An inactive object hides its whole subtree, since this returns before the children
			// are visited.
			if (!go.activeInHierarchy) return;
			WordScript row = go.GetComponent<WordScript>();
			if (row != null)
			{
				sb.Append("  ").Append(path).Append(": ");
				// Tiles print left to right by x position, each with its child index, which can be
				// used in a path; ELM_Case_OFF adds nothing, ELM_Case_ON adds ",on" and any other
				// sprite ",good".
				IEnumerable<int> tiles = Enumerable.Range(0, go.transform.childCount).Where(i => go.transform.GetChild(i).GetComponent<ButtonScript>() != null);
				foreach (int i in tiles.OrderBy(i => go.transform.GetChild(i).localPosition.x))
				{
					ButtonScript tile = go.transform.GetChild(i).GetComponent<ButtonScript>();
					sb.Append(tile.label.text).Append('(').Append(i).Append(tile.background.spriteName == "ELM_Case_OFF" ? "" : tile.background.spriteName == "ELM_Case_ON" ? ",on" : ",good").Append(") ");
				}
				if (row.wordFound) sb.Append("found ");
				// The book shows only while it is parented to this row.
				if (row.livre != null && row.livre.transform.parent == go.transform) sb.Append("[book: ").Append(row.livre.name).Append("] ");
				if (row.hintButton != null && row.hintButton.activeInHierarchy) sb.Append("[hint] ");
				sb.Append('\n');
				// A word row ends the walk: its tiles and other children are not printed again as
				// separate objects.
				return;
			}
			// This check governs only the object's own widgets; its children are still visited
			// whatever its position.
			if (OnScreen(go.transform))
			{
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) sb.Append("  ").Append(path).Append(": \"").Append(label.text.Replace("\n", "\\n")).Append("\"\n");
				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append("  ").Append(path).Append(": [").Append(sprite.spriteName).Append(Tint(sprite.color)).Append("]\n");
				UITexture texture = go.GetComponent<UITexture>();
				if (texture != null && texture.enabled && texture.mainTexture != null) sb.Append("  ").Append(path).Append(": <").Append(texture.mainTexture.name == "" ? "" : texture.mainTexture.name + " ").Append(texture.mainTexture.width).Append('x').Append(texture.mainTexture.height).Append(">\n");
				UICheckbox check = go.GetComponent<UICheckbox>();
				if (check != null) sb.Append("  ").Append(path).Append(": (").Append(check.isChecked ? "x" : " ").Append(")\n");
			}
			Transform tr = go.transform;
			for (int i = 0; i < tr.childCount; i++)
			{
				Transform child = tr.GetChild(i);
				// When siblings share a name the child index replaces it, which Find reads back,
				// so two children named Label print as .../0 and .../1 and either path can be
				// pasted into a command.
				bool shared = Enumerable.Range(0, tr.childCount).Count(j => tr.GetChild(j).name == child.name) > 1;
				Print(child.gameObject, path + "/" + (shared ? i.ToString() : child.name), sb);
			}
		}
	}
}
