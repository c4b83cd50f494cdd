/*
 * Drives the game without an editor. The constructor puts every public static field of Constant
 * back to its value at type load and resets EngineHost. It then sets the prefs file, the mobile
 * flag and the screen, sends opened addresses and Android intents to the output, registers the
 * scenes built in code, and starts Home or Home_PC with one frame. Run turns one text command into
 * engine input, then advances frames so the game reacts before the next command. Show and
 * ShowObject print what the scene holds. Run returns false once "quit" is read or the game asks to
 * quit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EndlessRunner.Host
{
	/// <summary>
	/// Does the engine's part: launches the game on the stand-in, runs frames of 1/60 s and plays
	/// the typed commands.
	/// </summary>
	public class Game
	{
		/// <summary>
		/// One frame lasts 1/60 s, so "wait 0.5" runs Math.Round(0.5 / FRAME) = 30 frames.
		/// </summary>
		const float FRAME = 1f / 60f;
		readonly bool pc;
		readonly TextWriter output;

		// The game's shared state as it stands at launch, so that each launch starts from it.
		static readonly (FieldInfo field, object value)[] launchState = typeof(Constant).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToArray();

		public Game(bool pc, string prefs, TextWriter output, int width = 1280, int height = 720)
		{
			this.pc = pc;
			this.output = output;
			// Arrays are cloned again on restore, so writes a run makes into Constant's tables
			// never reach the snapshot a later Game starts from.
			foreach ((FieldInfo field, object value) in launchState) field.SetValue(null, value is Array a ? a.Clone() : value);
			// EngineHost is reset before anything is set on it, and scenes are registered before
			// Start, which names the scene to build.
			EngineHost.Reset();
			EngineHost.SetPrefsFile(prefs);
			EngineHost.SetMobile(!pc);
			EngineHost.SetScreen(width, height);
			EngineHost.Opened = url => output.WriteLine("open address: " + url);
			EngineHost.IntentStarted = intent => output.WriteLine("android intent started: " + intent);
			Scenes.Register();
			EngineHost.Start(pc ? "Home_PC" : "Home");
			EngineHost.Frame(FRAME);
		}

		/// <summary>
		/// Returns the first match in EngineHost.Objects order, or null; with activeOnly false it
		/// also finds hidden objects.
		/// </summary>
		public static GameObject Find(string name, bool activeOnly = true) =>
			EngineHost.Objects.FirstOrDefault(o => o.name == name && (o.activeInHierarchy || !activeOnly));

		void Frames(int count)
		{
			// Stops early once the game asks to quit, so a long wait ends at the quit.
			for (int i = 0; i < count && !EngineHost.QuitRequested; i++) EngineHost.Frame(FRAME);
		}

		/// <summary>Plays one command; false once the game has ended.</summary>
		public bool Run(string line)
		{
			// Repeated spaces give no empty words; a blank line is neither echoed nor run.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) return true;
			output.WriteLine("> " + line);
			// number[i] belongs to word[i + 1], and words that are not numbers become NaN: "slide
			// MusicSlider 0.4" gives { NaN, 0.4 }, so the slider value is number[1].
			float[] number = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
			GameObject target = word.Length > 1 ? Find(word[1]) : null;
			switch (word[0])
			{
				case "click":
					Button button = target?.GetComponent<Button>();
					if (button == null || !button.enabled) output.WriteLine(word[1] + ": no button to click");
					else button.onClick.Invoke();
					Frames(1);
					break;
				case "down":
				case "up":
					// Each component of the target that handles the pointer event gets its own
					// fresh PointerEventData.
					foreach (Component c in target == null ? new Component[0] : EngineHost.ComponentsOf(target))
						if (word[0] == "down") (c as IPointerDownHandler)?.OnPointerDown(new PointerEventData());
						else (c as IPointerUpHandler)?.OnPointerUp(new PointerEventData());
					if (target == null) output.WriteLine(word[1] + ": nothing to press");
					Frames(1);
					break;
				case "key":
					EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
					Frames(1);
					break;
				case "touch":
					// Each Pointer call runs a frame, so a touch takes two frames plus the one
					// after the switch.
					Pointer(new Vector2(number[0], number[1]), TouchPhase.Began);
					Pointer(new Vector2(number[0], number[1]), TouchPhase.Ended);
					break;
				case "drag":
					Pointer(new Vector2(number[0], number[1]), TouchPhase.Began);
					Pointer(new Vector2(number[2], number[3]), TouchPhase.Moved);
					Pointer(new Vector2(number[2], number[3]), TouchPhase.Ended);
					break;
				case "tilt":
					EngineHost.Tilt(number[0]);
					Frames(1);
					break;
				case "slide":
					Slider slider = target?.GetComponent<Slider>();
					if (slider == null) output.WriteLine(word[1] + ": no slider");
					else slider.value = number[1];
					Frames(1);
					break;
				case "wait":
					Frames((int)Math.Round(number[0] / FRAME));
					break;
				case "background":
				case "foreground":
					EngineHost.Pause(word[0] == "background");
					Frames(1);
					break;
				case "net":
					// Any word but "on" takes the network away; no frame runs.
					EngineHost.Network = word[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
					break;
				case "show":
					// With a name this also finds hidden objects, which ShowObject marks as
					// hidden.
					if (word.Length > 1) ShowObject(Find(word[1], false), word[1]);
					else Show();
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + word[0]);
					break;
			}
			// An input gets one more frame, so that a scene it opens has started.
			if (word[0] != "wait" && word[0] != "net" && word[0] != "show") Frames(1);
			// Checked after the frames, so a quit that the command's frames caused is reported by
			// this same call.
			if (EngineHost.QuitRequested) output.WriteLine("the game quits");
			return !EngineHost.QuitRequested;
		}

		/// <summary>A touch on mobile, the mouse's left button on PC; one frame a phase.</summary>
		void Pointer(Vector2 position, TouchPhase phase)
		{
			// On PC a Began holds the left button down and an Ended releases it; Moved only moves
			// the mouse.
			if (pc) EngineHost.Mouse(position, phase == TouchPhase.Began, phase == TouchPhase.Ended);
			else EngineHost.Touch(position, phase);
			Frames(1);
		}

		void Show()
		{
			output.WriteLine("scene " + Application.loadedLevelName);
			Camera camera = Camera.main;
			foreach (GameObject go in EngineHost.Objects.Where(o => o.activeInHierarchy))
			{
				// Lists each component's visible part, such as text or sprite, and skips
				// components with none.
				string seen = string.Join("; ", EngineHost.ComponentsOf(go).Select(Visible).Where(s => s != null));
				if (go.GetComponent<Collider>() != null)
					seen += (seen.Length > 0 ? "; " : "") + "at " + go.transform.position + (camera != null && camera.orthographic ? " screen " + RectTransformUtility.WorldToScreenPoint(camera, go.transform.position) : "");
				if (seen.Length > 0) output.WriteLine("  " + go.name + ": " + seen);
			}
			if (EngineHost.LastLabel != null) output.WriteLine("  label: " + EngineHost.LastLabel);
		}

		/// <summary>
		/// An image's fill shows only below 1 and its colour only when not white, so a plain
		/// picture prints just its sprite name.
		/// </summary>
		static string Visible(Component c) => c switch
		{
			Text t => "text \"" + t.text + "\"",
			TextMesh t => "text \"" + t.text + "\"",
			Image i => "image " + i.sprite?.name + (i.fillAmount < 1f ? " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + (i.color != Color.white ? " " + i.color : ""),
			SpriteRenderer s => "sprite " + s.sprite?.name,
			_ => null,
		};

		void ShowObject(GameObject go, string name)
		{
			if (go == null) { output.WriteLine(name + ": not in the scene"); return; }
			output.WriteLine(go.name + (go.activeInHierarchy ? "" : " (hidden)") + " at " + go.transform.position + " scale " + go.transform.localScale);
			foreach (Component c in EngineHost.ComponentsOf(go))
				if (!(c is Transform)) output.WriteLine("  " + c.GetType().Name + ": " + State(c));
		}

		/// <summary>
		/// Arms are tried in order, so a SpriteRenderer takes the Renderer arm; any other component
		/// falls back to Visible, then to its public primitive and string fields, such as
		/// "hitCount=20" for a player bullet.
		/// </summary>
		static string State(Component c) => c switch
		{
			AudioSource a => (a.isPlaying ? "playing" : "stopped") + " volume " + a.volume.ToString(CultureInfo.InvariantCulture),
			Animator a => "triggers " + string.Join(", ", a.triggers),
			Renderer r => (r.enabled ? "shown" : "hidden") + " material " + r.material?.name + " colour " + r.material?.color + (r is SpriteRenderer s ? " sprite " + s.sprite?.name : ""),
			Collider k => (k.enabled ? "on" : "off") + (k.isTrigger ? " trigger" : ""),
			Slider s => "value " + s.value.ToString(CultureInfo.InvariantCulture),
			Button b => b.enabled ? "enabled" : "disabled",
			Skybox s => "sky " + s.material?.name,
			_ => Visible(c) ?? string.Join(" ", c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string))
				.Select(f => f.Name + "=" + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture))),
		};
	}
}
