// The player: does the host's part for the game's scripts. It registers the three scenes and the
// placeholder assets with the engine stand-in, loads box_menu and runs an input script, one
// command a line, 30 frames a second, printing every Debug.Log line and every scene load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
	/// <summary>
	/// Everything the run reports goes here: Debug.Log lines, scene loads, show and prefs results,
	/// and command errors.
	/// </summary>
	readonly TextWriter output;
	/// <summary>
	/// These are the touches the next frame will report. Down sets fingerId to the list's count, so
	/// once every finger has been lifted, ids start again at 0.
	/// </summary>
	List<Touch> fingers = new List<Touch>();

	public Player(TextWriter output)
	{
		this.output = output;
		// These engine hooks are static, so a second Player replaces the hooks of the first.
		Engine.Log = output.WriteLine;
		Engine.Loader = Assets.Load;
		Engine.BeforeFrame = GameKit.Pump;
		Engine.RegisterScene("box_menu", MenuScene.Build);
		Engine.RegisterScene("comic_story", ComicScene.Build);
		Engine.RegisterScene("box_test", FightScene.Build);
	}

	/// <summary>GKExtension's native methods are registered before anything compiles one of its callers.</summary>
	public static int Main(string[] args)
	{
		GameKit.Register();
		Player player = new Player(Console.Out);
		player.Start();
		using (TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
			player.Run(script);
		return 0;
	}

	/// <summary>The program's start: a clean engine and the first scene.</summary>
	public void Start()
	{
		Engine.Reset();
		// Removing the handler before adding it keeps a repeated Start from writing each "load"
		// line twice.
		Engine.LevelLoaded -= Loaded;
		Engine.LevelLoaded += Loaded;
		Application.LoadLevel("box_menu");
		Frames(1);
	}
	void Loaded(string scene) { output.WriteLine("load " + scene); }

	public void Run(TextReader script)
	{
		string line;
		while ((line = script.ReadLine()) != null)
			if (!Execute(line)) break;
	}
	public void Run(string script) { Run(new StringReader(script)); }

	/// <summary>Runs one command; false after quit.</summary>
	public bool Execute(string line)
	{
		// Input is split on spaces with empty pieces dropped. Blank lines and lines starting with
		// # do nothing.
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		switch (a[0]) {
		case "tap": Press(a[1], 0); break;
		case "hold": Press(a[1], F(a[2])); break;
		case "swipe": {
			// For swipe NAME DX DY, the finger starts at NAME's screen point and moves in five
			// equal steps, one per frame. For example, DX 100 gives steps of 20 pixels, and then
			// all fingers lift.
			Vector2 from = ScreenPoint(a[1]), to = from + new Vector2(F(a[2]), F(a[3]));
			Down(from); Frames(1);
			for (int i = 1; i <= 5; i++) { Move(0, from + (to - from) * (i / 5f)); Frames(1); }
			Lift();
			break;
		}
		case "touch":
			// Each x y pair moves finger i if it exists, or else adds a new finger. An odd
			// trailing number is dropped by the integer division.
			for (int i = 0; i < (a.Length - 1) / 2; i++) {
				Vector2 p = new Vector2(F(a[2 * i + 1]), F(a[2 * i + 2]));
				if (i < fingers.Count) Move(i, p); else Down(p);
			}
			Frames(1);
			break;
		case "lift": Lift(); break;
		case "tilt": Engine.Acceleration = new Vector3(F(a[1]), F(a[2]), 0); Frames(1); break;
		case "key": Engine.PressKey(a[1]); Frames(1); break;
		case "type": {
			iPhoneKeyboard k = iPhoneKeyboard.current;
			if (k == null) { output.WriteLine("no keyboard open"); break; }
			// The typed text is everything after "type " (five characters), inner spaces included.
			// A bare "type" sets an empty string.
			k.text = line.Trim().Length > 4 ? line.Trim().Substring(5) : "";
			k.done = true;
			iPhoneKeyboard.current = null;
			Frames(1);
			break;
		}
		// Seconds are rounded to whole frames. For example, with a FrameTime of 1/30, "wait 0.5"
		// runs 15 frames.
		case "wait": Frames((int)Math.Round(F(a[1]) / Engine.FrameTime)); break;
		case "until": {
			// The limit is in wall-clock seconds, 10 by default, not game time, and the loop
			// sleeps 2 ms between frames.
			DateTime end = DateTime.Now.AddSeconds(a.Length > 2 ? F(a[2]) : 10);
			while (GameObject.Find(a[1]) == null && DateTime.Now < end) { Frames(1); System.Threading.Thread.Sleep(2); }
			if (GameObject.Find(a[1]) == null) output.WriteLine("until " + a[1] + ": not reached");
			break;
		}
		case "reach": {
			GameObject who = Need(a[1]), target = Need(a[2]);
			if (who && target) { who.transform.position = target.transform.position; Frames(1); }
			break;
		}
		case "show": Show(a[1]); break;
		case "prefs":
			// Sorting by key keeps the output in the same order on every run.
			foreach (KeyValuePair<string, object> p in PlayerPrefs.All.OrderBy(p => p.Key))
				output.WriteLine(p.Key + "=" + p.Value);
			break;
		// Returning false makes Run stop reading the script.
		case "quit": Engine.Quit(); return false;
		default: output.WriteLine("unknown command: " + line); break;
		}
		return true;
	}

	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	GameObject Need(string name)
	{
		GameObject go = GameObject.Find(name);
		// GameObject.Find returns only active objects, which is why the message says "active".
		if (go == null) output.WriteLine("no active object " + name);
		return go;
	}

	/// <summary>A touch that begins and ends over NAME, held for seconds.</summary>
	void Press(string name, float seconds)
	{
		if (!Need(name)) return;
		Down(ScreenPoint(name));
		// Adding 1 means a zero-second tap still has one Began frame before Lift's Ended frame.
		Frames(1 + (int)Math.Round(seconds / Engine.FrameTime));
		Lift();
	}

	/// <summary>Where NAME shows on the screen: a GUI texture's middle, else through the camera that draws it.</summary>
	public static Vector2 ScreenPoint(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go.guiTexture != null) {
			Rect r = go.guiTexture.pixelInset;
			Vector3 o = go.transform.position;
			// The GUI texture's position is a screen fraction, and the inset adds pixels. For
			// example, position (0, 0) with inset (400, 80, 80, 80) gives (440, 120).
			return new Vector2(o.x * Screen.width + r.x + r.width / 2, o.y * Screen.height + r.y + r.height / 2);
		}
		// The world point is the renderer's bounds centre, else the collider's, else the
		// transform's position.
		Vector3 world = go.renderer != null ? go.renderer.bounds.center : go.collider != null ? go.collider.bounds.center : go.transform.position;
		Camera best = null;
		// This picks the first camera, orthographic ones first, for which the point is in front of
		// it and on screen.
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().OrderBy(c => c.orthographic ? 0 : 1)) {
			Vector3 s = c.WorldToScreenPoint(world);
			if (s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) { best = c; break; }
		}
		// If no camera sees the point, Camera.main projects it anyway.
		return (best ?? Camera.main).WorldToScreenPoint(world);
	}

	void Down(Vector2 p) { fingers.Add(new Touch { fingerId = fingers.Count, position = p, phase = TouchPhase.Began, tapCount = 1 }); }
	void Move(int i, Vector2 p)
	{
		Touch t = fingers[i];
		t.position = p;
		t.phase = TouchPhase.Moved;
		// Touch is a value type, so the changed copy has to be stored back into the list.
		fingers[i] = t;
	}
	void Lift()
	{
		// With no fingers down, Lift runs no frame.
		if (fingers.Count == 0) return;
		for (int i = 0; i < fingers.Count; i++) { Touch t = fingers[i]; t.phase = TouchPhase.Ended; fingers[i] = t; }
		Frames(1);
	}

	/// <summary>Runs n frames; fingers that began or moved stay still after their frame.</summary>
	public void Frames(int n)
	{
		for (int f = 0; f < n; f++) {
			Engine.SetTouches(fingers.ToArray());
			Engine.Frame();
			// Ended and cancelled touches are removed only after one frame has reported them, and
			// the rest become Stationary for the next frame.
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < fingers.Count; i++) {
				Touch t = fingers[i]; t.phase = TouchPhase.Stationary; fingers[i] = t;
			}
		}
		// Once the frames have run, the engine is handed no touches.
		Engine.SetTouches();
	}

	void Show(string name)
	{
		GameObject go = Need(name);
		if (!go) return;
		// The line starts with the name, whether the object is active, its world position and its
		// local scale, and then adds whichever component details apply.
		string s = name + " active=" + go.active + " pos=" + go.transform.position + " scale=" + go.transform.localScale;
		Animation2D anim = go.GetComponent(typeof(Animation2D)) as Animation2D;
		if (anim != null) s += " frame=" + anim.CurrentFrame;
		TextMesh tm = go.GetComponent(typeof(TextMesh)) as TextMesh;
		if (tm != null) s += " text=" + tm.text;
		if (go.guiText != null) s += " text=" + go.guiText.text.Replace("\n", "\\n");
		// Alpha is read from the shared material's colour and printed to two decimals.
		if (go.renderer != null && go.renderer.sharedMaterial != null) s += " alpha=" + go.renderer.sharedMaterial.color.a.ToString("0.00");
		if (go.animation != null) s += " clip=" + go.animation.currentClip;
		output.WriteLine(s);
	}
}
