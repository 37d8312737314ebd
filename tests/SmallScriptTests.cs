/*
 * Runs legs_col and Invisible on bare objects, one Engine.Frame at a time.
 */
using UnityEngine;
using Xunit;

/// <summary>Legs_col and Invisible.</summary>
public class SmallScriptTests
{
	[Fact]
	public void LegsColClearsFreeWhileCapTouches()
	{
		Engine.Reset();
		GameObject fight = new GameObject("fight");
		fight.active = false; // the fight never starts; legs_col only sets its flag
		boxing box = fight.AddComponent<boxing>();
		GameObject legs = new GameObject("legs");
		legs.AddComponent<BoxCollider>();
		legs.AddComponent<legs_col>().box = box;
		new GameObject("Head").AddComponent<BoxCollider>();
		Engine.Frame();
		Assert.True(box.free);
		GameObject cap = new GameObject("cap");
		// A cap collider at x 0.5 clears box.free, while one named Head at the origin did not;
		// moved to x 5, it sets free again.
		cap.AddComponent<BoxCollider>().transform.position = new Vector3(0.5f, 0, 0);
		Engine.Frame();
		Assert.False(box.free);
		cap.transform.position = new Vector3(5, 0, 0);
		Engine.Frame();
		Assert.True(box.free);
	}

	[Fact]
	public void InvisibleHidesTheGuiTextureElseTheRenderer()
	{
		Engine.Reset();
		GUITexture gui = new GameObject("a").AddComponent<GUITexture>();
		gui.gameObject.AddComponent<Invisible>();
		Renderer quad = SceneKit.Quad(new GameObject("b"));
		quad.gameObject.AddComponent<Invisible>();
		Engine.Frame();
		// Invisible turns off the GUITexture where there is one, and otherwise the Renderer.
		Assert.False(gui.enabled);
		Assert.False(quad.enabled);
	}
}
