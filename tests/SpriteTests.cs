/*
 * Tests Animation2D and AnimationContainer in a fresh engine. Sprite resets the engine, begins a
 * SceneKit scene and builds one sprite with the given event names. Run steps whole frames of
 * Engine.FrameTime until the given seconds are covered. Playback is checked through CurrentFrame,
 * Playing and the FrameChanged and Finished events, and the registry through its Animations array.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Info = AnimationContainer.Animation2DEventFrameInfo;

/// <summary>Sprite animation and the animation registry.</summary>
public class SpriteTests
{
	static Animation2D Sprite(params string[] events)
	{
		Engine.Reset();
		SceneKit.Begin();
		return SceneKit.Sprite("s", null, 10, 10, 4, 2, 3, false, events, 10);
	}

	/// <summary>
	/// Because t starts at 0, the frame count is seconds divided by FrameTime, rounded up; each
	/// call starts its count anew.
	/// </summary>
	static void Run(float seconds) { for (float t = 0; t < seconds; t += Engine.FrameTime) Engine.Frame(); }

	[Fact]
	public void PlaysForwardAtItsFpsWithSignals()
	{
		Animation2D a = Sprite("walk");
		List<string> seen = new List<string>();
		a.FrameChanged += s => seen.Add("frame" + s.CurrentFrame);
		a.Finished += s => seen.Add("finished");
		a.Play("walk");
		Run(0.15f);
		Assert.Equal(1, a.CurrentFrame);
		Run(0.3f);
		// Each frame change is reported, 0 through 2, then Finished fires once and playback stops.
		Assert.Equal(new[] { "frame0", "frame1", "frame2", "finished" }, seen);
		Assert.False(a.Playing);
	}

	[Fact]
	public void LoopsWrapAndHideAfterStopHides()
	{
		Animation2D a = Sprite("loop", "hide");
		a.Events[0].Flags = (int)Animation2D.AnimationFlags.EVENT_LOOP;
		a.Events[1].Flags = (int)Animation2D.AnimationFlags.EVENT_HIDE_AFTER_STOPPED;
		a.Play("loop");
		Run(0.35f);
		// With EVENT_LOOP, after 0.35 s the frame has wrapped back to 0 and play goes on.
		Assert.Equal(0, a.CurrentFrame);
		Assert.True(a.Playing);
		a.Play("hide");
		Run(0.4f);
		// EVENT_HIDE_AFTER_STOPPED deactivates the object once the event ends.
		Assert.False(a.gameObject.active);
	}

	[Fact]
	public void BackwardPlayCountsDown()
	{
		Animation2D a = Sprite("walk");
		a.Forward = false;
		a.Play("walk");
		// Playing backward starts on the last frame.
		Assert.Equal(2, a.CurrentFrame);
		Run(0.15f);
		Assert.Equal(1, a.CurrentFrame);
	}

	[Fact]
	public void UnknownEventDoesNotPlay()
	{
		Animation2D a = Sprite("walk");
		a.Play("walk");
		a.Play("nothing");
		Assert.False(a.Playing);
		// An unknown name stops the playing event and leaves no current event.
		Assert.Null(a.CurrentEvent);
	}

	[Fact]
	public void FramesPositionsAndProgressBar()
	{
		Animation2D a = Sprite("walk");
		a.Events[0].Frames[2] = new Animation2D.Frame(0, "big", 255, 1, 1, 0, 40, 10, null, 0, 0, 80, 20, 80, 20, 0, 0);
		a.SetFrame("big");
		Assert.Equal(8f, a.transform.localScale.x, 3);
		a.SetFrame(0);
		a.SetAbsolutePosition(20, 5);
		Assert.Equal(new Vector2(20, 5), a.GetAbsolutePosition());
		Assert.Equal(new Vector3(20, 5, 0), a.transform.position);
		a.SetProgressBar(50, false, true);
		// SetProgressBar(50, false, true) gives scale 2 and moves x from 20 to 19.
		Assert.Equal(2f, a.transform.localScale.x, 3);
		Assert.Equal(19f, a.transform.position.x, 3);
	}

	[Fact]
	public void CloneHasItsOwnTransformAndMaterial()
	{
		Animation2D a = Sprite("walk");
		Animation2D b = Animation2D.Clone(a, "copy", new Vector3(30, 20, 1));
		Assert.Equal("copy", b.name);
		Assert.NotSame(a.transform, b.transform);
		Assert.Same(b.transform, b.trans);
		Assert.NotSame(a.mat, b.mat);
		b.SetAbsolutePosition(40, 3);
		// Moving the clone leaves the original at 10,10.
		Assert.Equal(new Vector2(10, 10), (Vector2)a.transform.position);
	}

	static Info Entry(string name, string dir, params string[] events)
	{
		Info info = new Info(name, dir);
		info.Textures = new Texture[0];
		info.Events = new Animation2D.AnimationEvent[events.Length];
		for (int i = 0; i < events.Length; i++) info.Events[i] = new Animation2D.AnimationEvent(events[i], 10, i, 1);
		return info;
	}

	[Fact]
	public void RegistryAddsRemovesClonesAndFinds()
	{
		Engine.Reset();
		AnimationContainer c = new GameObject("c").AddComponent<AnimationContainer>();
		c.Animations = new Info[0];
		c.AddAnimation(Entry("a", "menu"));
		c.AddAnimation(Entry("b", "menu", "x", "y", "x"));
		c.AddAnimation(Entry("a", "menu"));
		c.AddAnimation(Entry("a", "fight"));
		// The second a/menu is not added; a name counts as already present only together with its
		// scene directory, so a/fight is kept.
		Assert.Equal(3, c.Animations.Length);
		Assert.Same(c, AnimationContainer.Instance);

		// Events x, y, x are given i values 0, 1, 2, so Flags 2 shows that the lookup returns the
		// second x.
		Assert.Equal(2, c.FindAnimationEvent(c.FindAnimation("b", "menu"), "x").Flags);

		Info copy = c.CloneAnimation(c.FindAnimation("b", "menu"), "b2");
		Assert.Equal("menu", copy.SceneDirectory);
		// CloneAnimation copies the directory but does not register the copy.
		Assert.False(c.HasAnimation("b2", "menu"));

		c.RemoveAnimation("b", "menu");
		// Removal keeps the rest in their order.
		Assert.Equal(new[] { "a/menu", "a/fight" }, System.Array.ConvertAll(c.Animations, i => i.AnimationName + "/" + i.SceneDirectory));
		c.RemoveAnimation("a", "menu");
		Assert.Equal("fight", c.Animations[0].SceneDirectory);
	}
}
