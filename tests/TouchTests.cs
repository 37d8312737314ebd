/*
 * Feeds scripted single-finger touches through a DragObserver camera and checks, in a shared log,
 * which Animation2D events fire and in what order. Scene rebuilds and starts the scene, Sprite
 * makes a 6 by 4 sprite that logs each of its events under its name, and Finger and Tap send one
 * touch per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>DragObserver sends touches to Animation2D sprites.</summary>
public class TouchTests
{
	/// <summary>
	/// Reset by each Scene call, so a test sees only its own events.
	/// </summary>
	static List<string> log;

	/// <summary>
	/// Loads a scene with an orthographic camera (screen pixel = world unit * 10) carrying the
	/// DragObserver, and the sprites that build makes; Start has run after it.
	/// </summary>
	static void Scene(Action build)
	{
		Engine.Reset();
		log = new List<string>();
		Engine.RegisterScene("touch", () => {
			SceneKit.Begin();
			SceneKit.Camera("cam", new Vector3(24, 16, -10), true, "MainCamera").gameObject.AddComponent<DragObserver>();
			build();
		});
		Application.LoadLevel("touch");
		Engine.Frame();
		Engine.Frame();
	}

	static Animation2D Sprite(string name, float x, float y, float priority = 0)
	{
		Animation2D s = SceneKit.Sprite(name, null, x, y, 6, 4, 1, true);
		s.Priority = priority;
		s.TouchDown += a => log.Add(a.name + " down");
		s.TouchUp += a => log.Add(a.name + " up");
		s.Click += a => log.Add(a.name + " click");
		s.LongClick += a => log.Add(a.name + " long");
		s.BeginDrag += a => log.Add(a.name + " begindrag");
		s.Dragging += (a, d) => log.Add(a.name + " drag " + d.x + "," + d.y);
		s.EndDrag += a => log.Add(a.name + " enddrag");
		s.BeginMove += a => log.Add(a.name + " beginmove");
		s.Moving += (a, d) => log.Add(a.name + " move");
		s.EndMove += a => log.Add(a.name + " endmove");
		return s;
	}

	static void Finger(TouchPhase phase, float x, float y, int frames = 1)
	{
		// The finger is always 1, so consecutive calls read as one finger going down, moving and
		// lifting.
		Engine.SetTouches(new Touch { fingerId = 1, phase = phase, position = new Vector2(x, y), tapCount = 1 });
		for (int i = 0; i < frames; i++) Engine.Frame();
		if (phase == TouchPhase.Ended) Engine.SetTouches();
	}

	static void Tap(float x, float y)
	{
		Finger(TouchPhase.Began, x, y);
		Finger(TouchPhase.Ended, x, y);
	}

	[Fact]
	public void TapGivesTouchDownTouchUpAndClick()
	{
		Scene(() => Sprite("s", 10, 10));
		Tap(100, 100);
		// Pixel 300 is world x 30, far from the sprite, so this tap logs nothing.
		Tap(300, 100);
		Assert.Equal(new[] { "s down", "s up", "s click" }, log);
	}

	[Fact]
	public void OfTwoOverlappingSpritesOnlyTheNearerGetsTheTap()
	{
		Scene(() => { Sprite("far", 10, 10, 5); Sprite("near", 12, 10, 1); });
		// Pixel 110 is world x 11, inside both sprites; the one with the lower Priority, 1, takes
		// every event.
		Tap(110, 100);
		Assert.Equal(new[] { "near down", "near up", "near click" }, log);
	}

	[Fact]
	public void DraggingMovesTheSpriteWithTheFinger()
	{
		Animation2D s = null;
		Scene(() => { s = Sprite("s", 10, 10); s.IsDraggable = true; });
		Finger(TouchPhase.Began, 100, 100);
		Finger(TouchPhase.Moved, 150, 120);
		// The first move begins the drag, and this one logs its own frame's delta of 50 by 30
		// pixels as 5,3. In all, the finger moved 100 by 50 pixels, which takes the sprite from
		// (10,10) to (20,15).
		Finger(TouchPhase.Moved, 200, 150);
		Assert.Equal(new Vector2(20, 15), s.GetAbsolutePosition());
		Finger(TouchPhase.Ended, 200, 150);
		Assert.Equal(new[] { "s down", "s begindrag", "s drag 5,3", "s enddrag", "s up" }, log);
	}

	[Fact]
	public void SlidingAFixedSpriteMovesNotClicksAndALongPressLongClicks()
	{
		Scene(() => Sprite("s", 10, 10));
		Finger(TouchPhase.Began, 100, 100);
		Finger(TouchPhase.Moved, 120, 100);
		Finger(TouchPhase.Moved, 130, 100);
		Finger(TouchPhase.Ended, 130, 100);
		Finger(TouchPhase.Began, 100, 100);
		// The finger is held for forty frames with a one-pixel drift: the drift starts no move,
		// and on release a long click replaces the click.
		Finger(TouchPhase.Stationary, 101, 100, 40);
		Finger(TouchPhase.Ended, 101, 100);
		Assert.Equal(new[] { "s down", "s beginmove", "s move", "s endmove", "s up", "s down", "s up", "s long" }, log);
	}

	[Fact]
	public void InactiveSpriteGetsNothing()
	{
		Animation2D s = null;
		Scene(() => s = Sprite("s", 10, 10));
		s.Hide();
		Tap(100, 100);
		Assert.Empty(log);
	}
}
