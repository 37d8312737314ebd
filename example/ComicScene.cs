// Part of the player (the host): builds the scene's objects as blank placeholders.
using UnityEngine;

public static class ComicScene
{
	public static void Build()
	{
		SceneKit.Begin();
		Camera cam = SceneKit.Camera("Main Camera", new Vector3(0, 51, -10), true, "MainCamera");
		// The loading layer covers the view (world units 0..48 by 0..32 of the camera's screen).
		Transform screen = SceneKit.Obj("loading", cam.transform, -24, -16, 10).transform;
		comicStory story = SceneKit.Obj("comicStory", null).AddComponent<comicStory>();
		story.camera = cam.gameObject;
		story.bkg = SceneKit.Obj("bkg", null, 24, 16, 19);
		SceneKit.Quad(story.bkg);
		story.tekst = SceneKit.Obj("tekst", null, 0.05f, 0.2f).AddComponent<GUIText>();
		story.muza = SceneKit.Sound("muza", null);
		story.white = SceneKit.Obj("white", screen, 24, 16, 1);
		SceneKit.Quad(story.white);
		story.loading_o = SceneKit.Obj("loading_o", cam.transform);
		story.howTo = SceneKit.Sprite("howTo", screen, 24, 18, 40, 24, 6);
		story.loading_txt = SceneKit.Sprite("loading_txt", screen, 40, 3);
		story.howTo.gameObject.active = false;
		story.loading_txt.gameObject.active = false;
	}
}
