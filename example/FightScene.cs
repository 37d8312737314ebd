// Part of the player (the host): builds the scene's objects as blank placeholders.
using UnityEngine;

public static class FightScene
{
	/// <summary>
	/// box_test: the fight camera with boxing, gui_box and cameraFollow; the HUD far from the ring
	/// (x 1000..1048, y 0..32) under its own orthographic guiCamera; the six touch buttons.
	/// </summary>
	public static void Build()
	{
		SceneKit.Begin();
		new GameObject("GKExtension").AddComponent<GKExtension>();
		// The perspective camera sits at (0, 1.2, -2) looking at the ring; ScreenPoint tries
		// orthographic cameras first, so HUD objects resolve through guiCamera rather than this
		// one.
		Camera main = SceneKit.Camera("Main Camera", new Vector3(0, 1.2f, -2), false, "MainCamera");
		boxing box = main.gameObject.AddComponent<boxing>();
		gui_box gui = main.gameObject.AddComponent<gui_box>();
		cameraFollow follow = main.gameObject.AddComponent<cameraFollow>();
		// The links run both ways: boxing reaches gui_box and cameraFollow, and each of those
		// reaches boxing back.
		box.gui = gui; box.cameraF = follow; gui.box = box; follow.box = box;
		follow.target = SceneKit.Obj("camTarget", null).transform;
		// The camera is centred on x 1024, which is the hud root's x 1000 plus half of the 48-unit
		// width. SceneKit.Camera gives it orthographicSize 16, so it sees y 0..32.
		Camera guiCam = SceneKit.Camera("guiCamera", new Vector3(1024, 16, -10), true);
		guiCam.gameObject.AddComponent<DragObserver>();

		box.hit_sound = SceneKit.Sound("hit_sound", main.transform);
		box.bkg_sound = SceneKit.Sound("bkg_sound", main.transform);
		box.otherS = SceneKit.Sound("otherS", main.transform);
		box.crowdS = SceneKit.Sound("crowdS", main.transform);
		box.voice = SceneKit.Sound("voice", main.transform);

		// Touch buttons: GUITextures 1..6 at the insets boxing gives them (480 / 6 = 80 pixels).
		Rect[] insets = { new Rect(0, 0, 80, 80), new Rect(0, 80, 80, 80), new Rect(400, 0, 80, 80),
			new Rect(400, 80, 80, 80), new Rect(160, 0, 80, 80), new Rect(240, 0, 80, 80) };
		// Each button i + 1 gets insets[i]. For example, i = 2 names the texture "3" and places it
		// at (400, 0), and its label is "Text3".
		for (int i = 0; i < 6; i++) {
			SceneKit.Obj((i + 1).ToString(), null).AddComponent<GUITexture>().pixelInset = insets[i];
			SceneKit.Obj("Text" + (i + 1), null).AddComponent<GUIText>();
		}

		Transform hud = SceneKit.Obj("hud", null, 1000, 0, 0).transform;
		GameObject all = SceneKit.Obj("guiAll", hud);
		gui.guiAll = all;
		// The third argument is the starting fill. HP bars start full at 1, and super-move bars
		// start empty at 0.
		gui.HpBarLeft = Bar("HpBarLeft", all.transform, 4, 31, 1);
		gui.HpBarRight = Bar("HpBarRight", all.transform, 44, 31, 1);
		gui.SuperMoveBarLeft = Bar("SuperMoveBarLeft", all.transform, 4, 29, 0);
		gui.SuperMoveBarRight = Bar("SuperMoveBarRight", all.transform, 44, 29, 0);
		// The arguments after the parent are x, y, width, height and frame count. The left and
		// right sprites mirror each other about x 24, for example 9 and 39, or 13 and 35.
		gui.GuardCountLeft = SceneKit.Sprite("GuardCountLeft", all.transform, 9, 27, 2, 2, 5);
		gui.GuardCountRight = SceneKit.Sprite("GuardCountRight", all.transform, 39, 27, 2, 2, 5);
		gui.RoundCountLeft = SceneKit.Sprite("RoundCountLeft", all.transform, 13, 27, 2, 2, 2);
		gui.RoundCountRight = SceneKit.Sprite("RoundCountRight", all.transform, 35, 27, 2, 2, 2);
		gui.PlayerPicLeft = SceneKit.Sprite("PlayerPicLeft", all.transform, 1, 31, 2, 2, 8);
		gui.PlayerPicRight = SceneKit.Sprite("PlayerPicRight", all.transform, 47, 31, 2, 2, 8);
		// Pause is the only guiAll sprite made interactive.
		gui.pause = SceneKit.Sprite("pause", all.transform, 45, 26, 4, 3, 1, true);
		// Parents that gui_box scales keep their sprites at their own origin.
		gui.combo_o = SceneKit.Obj("combo_o", all.transform, 24, 22);
		// The two combo digits, each 2 units wide, sit side by side at -1 and +1 about combo_o.
		gui.comboCounter = SceneKit.Sprite("comboCounter", gui.combo_o.transform, 1, 0, 2, 2, 10);
		gui.comboCounter10 = SceneKit.Sprite("comboCounter10", gui.combo_o.transform, -1, 0, 2, 2, 10);
		// This button hangs under hud, not guiAll, so anything applied to guiAll as a whole leaves
		// it alone.
		box.superComboButton = SceneKit.Sprite("superComboButton", hud, 24, 27, 6, 3, 3, true);
		gui.guardTimeLeft_o = SceneKit.Obj("guardTimeLeft_o", hud, 10, 20);
		gui.guardTimeLeft = SceneKit.Sprite("guardTimeLeft", gui.guardTimeLeft_o.transform, 0, 0, 2, 2, 4);
		gui.guardTimeRight_o = SceneKit.Obj("guardTimeRight_o", hud, 38, 20);
		gui.guardTimeRight = SceneKit.Sprite("guardTimeRight", gui.guardTimeRight_o.transform, 0, 0, 2, 2, 4);
		// Both guard timers start off, together with their sprites.
		gui.guardTimeLeft_o.SetActiveRecursively(false);
		gui.guardTimeRight_o.SetActiveRecursively(false);
		box.hp[0] = SceneKit.Text("hp0", all.transform, 6, 25);
		box.hp[1] = SceneKit.Text("hp1", all.transform, 42, 25);

		// Pause menu: three buttons that gui_box finds by raycast and tag, off the screen middle where
		// a tap leaves the last how-to slide; the how-to slides.
		gui.menuGameGl = SceneKit.Obj("menuGameGl", hud);
		gui.continueButton = MenuButton("continue", gui.menuGameGl.transform, 25);
		gui.maintitleButton = MenuButton("maintitle", gui.menuGameGl.transform, 8);
		gui.howToButton = MenuButton("howto", gui.menuGameGl.transform, 20);
		gui.menuGameGl.SetActiveRecursively(false);
		// The covers are layered by z: semi at 2, the how-to slides at 1, and white and black at
		// 0.5, nearer the camera at z -10.
		gui.semi = Cover("semi", hud, 2);
		for (int i = 0; i < 6; i++) gui.howTo[i] = Cover("howTo" + i, hud, 1);
		gui.loading_txt = SceneKit.Sprite("loading_txt", hud, 40, 3);
		gui.loading_txt.gameObject.active = false;
		gui.loading_o = SceneKit.Obj("loading_o", hud);
		gui.white = Cover("white", hud, 0.5f);
		box.black = Cover("black", hud, 0.5f);
		// Of all the covers, only black starts shown.
		box.black.active = true;

		// Intro, countdown and crowd flashes.
		box.playersPic_o = SceneKit.Obj("playersPic_o", hud);
		box.playersPic[0] = SceneKit.Sprite("playersPic0", box.playersPic_o.transform, 12, 16, 10, 10, 8);
		box.playersPic[1] = SceneKit.Sprite("playersPic1", box.playersPic_o.transform, 36, 16, 10, 10, 8);
		box.vs = SceneKit.Sprite("vs", hud, 24, 16);
		box.countDown = SceneKit.Sprite("countDown", hud, 24, 16, 4, 4, 4);
		box.countDown.gameObject.active = false;
		box.fight = SceneKit.Sprite("fight", hud, 24, 16);
		// The eight flashes run along y 20 at x 3, 9, … 45, which is 3 + 7 × 6.
		for (int i = 0; i < 8; i++) box.flash[i] = SceneKit.Sprite("flash" + i, hud, 3 + i * 6, 20, 2, 2);
	}

	/// <summary>A bar whose localScale.x is its fill.</summary>
	static Transform Bar(string name, Transform parent, float x, float y, float fill)
	{
		GameObject go = SceneKit.Obj(name, parent, x, y);
		SceneKit.Quad(go);
		// A fill of 0 collapses the bar to no width, and 1 gives it full width.
		go.transform.localScale = new Vector3(fill, 1, 1);
		return go.transform;
	}

	static Animation2D MenuButton(string tag, Transform parent, float y)
	{
		// The object is named tag + "Button", for example "continueButton", while the tag alone
		// ("continue") is what gui_box's check sees.
		Animation2D b = SceneKit.Sprite(tag + "Button", parent, 24, y, 10, 4, 2);
		b.gameObject.tag = tag;
		// A unit box collider gives the raycast something to hit.
		SceneKit.Box(b.gameObject, Vector3.one);
		return b;
	}

	/// <summary>An inactive quad over the whole HUD screen.</summary>
	static GameObject Cover(string name, Transform parent, float z)
	{
		GameObject go = SceneKit.Obj(name, parent, 24, 16, z);
		SceneKit.Quad(go);
		// Scaling by 48 × 32 around (24, 16) spans HUD units 0..48 by 0..32.
		go.transform.localScale = new Vector3(48, 32, 1);
		go.active = false;
		return go;
	}
}
