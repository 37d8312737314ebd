// Part of the player (the host): builds the scene's objects as blank placeholders.
using UnityEngine;

public static class MenuScene
{
	// Positions are where boxMenu shows things (world x 0..48, y 0..32); its Start moves the menu
	// +30 y, options -40 x, versus -50 x, story +50 x, char_sel +50 x and char_sel_gui -50 x, and
	// tweens them back. Panels that it moves to the origin (netwAll, the name and wait panels)
	// start at y 100; objects that it shows later start inactive.
	public static void Build()
	{
		SceneKit.Begin();
		SceneKit.Obj("GKExtension", null).AddComponent<GKExtension>();
		GameObject black = Quad("black", null, 24, 16, 48, 32, 2);
		GameObject[] logo = { Quad("logo", null, 24, 23, 24, 10), Quad("langTitle", null, 24, 4, 20, 3) };
		Animation2D[] lang = { S("eng", null, 14, 12, 10, 4, 1), S("espanol", null, 34, 12, 10, 4, 1) };
		Animation2D[] menu = Column(null, 24, 26, -5, 14, 4, 2, true, true, "a_story", "a_versus", "a_sound", "a_how_to", "a_about");
		Animation2D[] versus = Column(null, 24, 20, -8, 16, 5, 1, true, true, "b_vs_cpu", "b_vs_human");
		Animation2D[] story = Column(null, 24, 20, -8, 16, 5, 2, true, true, "c_new_game", "c_continue");
		Animation2D[] optTxt = Column(null, 12, 26, -6, 16, 4, 2, true, true, "opt_effects", "opt_voice", "opt_music", "opt_crowd");
		// A toggle row: the track (options_slide) and its point, which boxMenu puts at local x 0 (off) or 15.6 (on).
		GameObject sliders = SceneKit.Obj("all_sliders", null);
		Animation2D[] slide = new Animation2D[4], point = new Animation2D[4];
		for (int i = 0; i < 4; i++) {
			Transform row = SceneKit.Obj("row" + i, sliders.transform, 26, 26 - 6 * i).transform;
			slide[i] = S("slide" + i, row, 7.8f, 0, 18, 4, 1);
			point[i] = S("point" + i, row, 15.6f, 0, 3, 3, 1, false);
		}
		Animation2D back = S("back", null, 43, 3, 8, 4, 1, true, false);

		GameObject creditsBkg = Hide(Quad("creditsBkg", null, 24, 16, 48, 32));
		Animation2D[] creditsTxt = { S("credits_txt0", null, 24, 16, 30, 10, 2, false, false, -0.5f), S("credits_txt1", null, 24, 16, 30, 10, 2, false, false, -0.5f) };
		Animation2D creditsFake = S("credits_fake", null, 24, 16, 48, 32, 1, true, false, -1);
		Animation2D howTo = S("howTo", null, 24, 16, 48, 32, 6, true, false, -1);
		GameObject loading = Quad("loading", null, 24, 16, 48, 32), loadingTxt = Hide(Quad("loading_txt", null, 24, 4, 20, 3));
		GameObject semi = SceneKit.Obj("semi", null);
		Animation2D enterName = S("enterName", SceneKit.Obj("enterNamePanel", null, 0, 100).transform, 24, 24, 24, 4, 2, false);
		Animation2D waitSel = S("waitForPlayerSel", SceneKit.Obj("waitPanel", null, 0, 100).transform, 24, 16, 24, 4, 2, false);

		// Two-phone match: everything under netwAll, hidden until boxMenu shows it.
		Transform netw = SceneKit.Obj("netwAll", null, 0, 100).transform;
		GameObject logoNetw = Hide(Quad("logoNetw", netw, 24, 25, 16, 6));
		Animation2D host = S("hostgame", netw, 14, 14, 14, 5, 2, true, false), join = S("joingame", netw, 34, 14, 14, 5, 2, true, false);
		Animation2D[] info = Column(netw, 24, 14, 0, 20, 4, 2, false, false, "contactingHost", "contactingGuest", "waitingForHost", "getReady");
		Animation2D found = S("devicesFound", netw, 24, 28, 20, 3, 2, false, false), accept = S("acceptConnection", netw, 24, 26, 24, 3, 2, false, false);
		Animation2D yes = S("yes", netw, 16, 10, 10, 4, 2, true, false), no = S("no", netw, 32, 10, 10, 4, 2, true, false);
		Animation2D[] devices = Column(netw, 24, 23, -5, 24, 4, 1, true, false, "1dev", "2dev", "3dev", "4dev");
		TextMesh[] names = new TextMesh[4];
		for (int i = 0; i < 4; i++) Hide((names[i] = SceneKit.Text("deviceName" + i, netw, 24, 23 - 5 * i)).gameObject);
		TextMesh clientName = SceneKit.Text("clientName", netw, 24, 20);
		Hide(clientName.gameObject);

		// Fighter select: the fighter (char_sel) and its frame (char_sel_gui: arrows, stats, select button).
		Transform sel = SceneKit.Obj("char_sel", null).transform, gui = SceneKit.Obj("char_sel_gui", null).transform;
		Animation2D character = S("character", sel, 24, 16, 12, 18, 8, false), flags = S("flags", sel, 24, 28, 6, 3, 8, false);
		Animation2D[] selTxt = { S("selTitle", gui, 24, 30.6f, 20, 2, 2, false), S("strTxt", gui, 34, 11, 6, 2, 2, false),
			S("staTxt", gui, 34, 8, 6, 2, 2, false), S("speedTxt", gui, 34, 5, 6, 2, 2, false) };
		GameObject[] bars = { Quad("pasek0", gui, 40, 11, 1, 1), Quad("pasek1", gui, 40, 8, 1, 1), Quad("pasek2", gui, 40, 5, 1, 1) };
		TextMesh[] stats = { SceneKit.Text("str", gui, 45, 11), SceneKit.Text("sta", gui, 45, 8), SceneKit.Text("speed", gui, 45, 5) };
		foreach (string side in new[] { "sliderl", "sliderr" }) {
			GameObject arrow = Quad(side, gui, side == "sliderl" ? 4 : 44, 16, 6, 8);
			arrow.tag = side;
			SceneKit.Box(arrow, Vector3.one);
		}
		Animation2D select = S("select_char", gui, 24, 3, 12, 3, 1, true, false);
		Transform guard = Hide(SceneKit.Obj("chooseGuard", gui)).transform;
		Animation2D guardL = S("guardLeft", guard, 10, 24, 6, 4, 1, true, false), guardR = S("guardRight", guard, 38, 24, 6, 4, 1, true, false);

		// Last, so that the sprites' Start (DragObserver.AddClient) runs before boxMenu's Start.
		Camera cam = SceneKit.Camera("menuCamera", new Vector3(24, 16, -10), true, "MainCamera");
		cam.gameObject.AddComponent<DragObserver>();
		boxMenu m = cam.gameObject.AddComponent<boxMenu>();
		m.black = black; m.selectLangObj = logo; m.lang_b = lang; m.menu_gl = menu; m.versus = versus; m.story = story;
		m.options_txt = optTxt; m.all_sliders = sliders; m.options_slide = slide; m.pointSliders = point; m.back_btn = back;
		m.creditsBkg = creditsBkg; m.credits_txt = creditsTxt; m.credits_fake = creditsFake; m.howTo = howTo;
		m.loading_o = loading; m.loadnig_txt = loadingTxt; m.semi = semi; m.enterName = enterName; m.waitForPlayerSelTxt = waitSel;
		m.netwAll = netw.gameObject; m.logoNetw = logoNetw; m.hostGame = host; m.joinGame = join;
		m.contactingHost = info[0]; m.contactingGuest = info[1]; m.waitongForHost = info[2]; m.getReady = info[3];
		m.devicesFound = found; m.acceptConnection = accept; m.Yes = yes; m.No = no;
		m.devicesRect = devices; m.devicesName = names; m.clientName = clientName;
		m.char_sel = sel.gameObject; m.char_sel_gui = gui.gameObject; m.character = character; m.flags = flags;
		m.charSelTxt = selTxt; m.paski = bars; m.tekst_str = stats[0]; m.tekst_sta = stats[1]; m.tekst_speed = stats[2];
		m.select_char = select; m.chooseGuard = guard.gameObject; m.guardLeft = guardL; m.guardRight = guardR;
		m.muzaMenu = SceneKit.Sound("muzaMenu", cam.transform);
	}

	/// <summary>A sprite of w by h centred at (x, y, z), touchable or not, shown or hidden.</summary>
	static Animation2D S(string name, Transform parent, float x, float y, float w, float h, int frames,
		bool touch = true, bool shown = true, float z = 0)
	{
		Animation2D a = SceneKit.Sprite(name, parent, x, y, w, h, frames, touch);
		a.transform.localPosition = new Vector3(x, y, z);
		if (!shown) Hide(a.gameObject);
		return a;
	}

	/// <summary>Sprites named names, one under another, dy apart.</summary>
	static Animation2D[] Column(Transform parent, float x, float y, float dy, float w, float h, int frames, bool touch, bool shown, params string[] names)
	{
		Animation2D[] a = new Animation2D[names.Length];
		for (int i = 0; i < a.Length; i++) a[i] = S(names[i], parent, x, y + i * dy, w, h, frames, touch, shown);
		return a;
	}

	/// <summary>A plain quad of w by h centred at (x, y).</summary>
	static GameObject Quad(string name, Transform parent, float x, float y, float w, float h, float z = 0)
	{
		GameObject go = SceneKit.Obj(name, parent, x, y, z);
		go.transform.localScale = new Vector3(w, h, 1);
		SceneKit.Quad(go);
		return go;
	}

	static GameObject Hide(GameObject go)
	{
		go.active = false;
		return go;
	}
}
