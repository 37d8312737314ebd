/*
 * Checks Animate's tweens by starting moves, scales and fades on fresh transforms and a material,
 * stepping engine frames, and reading where the targets end and the order of Finished reports.
 * Setup gives each test a new engine, a new Animate and an empty done list that collects every
 * finished id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Animate's moves, scales and fades, their curves and Finished.</summary>
public class TweenTests
{
	static Animate a;
	static List<string> done;

	static Transform Setup()
	{
		Engine.Reset();
		a = new GameObject("Animate").AddComponent<Animate>();
		done = new List<string>();
		Animate.Instance.Finished += id => done.Add(id);
		return new GameObject("t").transform;
	}

	/// <summary>
	/// Steps whole frames until at least the given time has passed, so it can run up to one frame
	/// past it.
	/// </summary>
	static void Run(float seconds) { for (float t = 0; t < seconds; t += Engine.FrameTime) Engine.Frame(); }

	[Fact]
	public void SpeedMoveLastsOneOverSpeed()
	{
		Transform t = Setup();
		// The fourth argument is a speed: 2 gives a 0.5 s move, so after 0.25 s x is near 5 of 10.
		a.MoveTo("m", t, new Vector3(10, 0, 0), 2f);
		Run(0.25f);
		Assert.InRange(t.position.x, 4f, 6f);
		Run(0.2f);
		Assert.Empty(done);
		Run(0.1f);
		Assert.Equal(new[] { "m" }, done);
		Assert.Equal(new Vector3(10, 0, 0), t.position);
	}

	[Fact]
	public void DelayedMoveStartsWhereItIsThenEndsOnTargetAndReportsOnce()
	{
		Transform t = Setup();
		Vector3 atEnd = Vector3.zero;
		// Starting a new tween from inside Finished must work, and both ids are expected to be
		// reported once each.
		a.Finished += id => { if (id == "late") { atEnd = t.position; a.MoveTo("back", t, Vector3.zero, 0.2f, 0f, Ease.Linear); } };
		a.MoveTo("late", t, new Vector3(0, 5, 0), 0.5f, 0.3f, Ease.EaseInOutQuad);
		Run(0.2f);
		Assert.Equal(Vector3.zero, t.position);
		t.position = new Vector3(0, -5, 0);
		// At 0.4 s the move is 0.1 s in and y is still near -5. So it started from where the
		// transform was when the 0.3 s delay ended, not from where it was at MoveTo.
		Run(0.2f);
		Assert.InRange(t.position.y, -5f, -3f);
		Run(1f);
		Assert.Equal(new Vector3(0, 5, 0), atEnd);
		Assert.Equal(new[] { "late", "back" }, done);
		Assert.Equal(Vector3.zero, t.position);
	}

	[Fact]
	public void MoveOfAnotherIdEndsTheRunningOneWhichReportsWhenReplacedAndSameIdRestartsSilently()
	{
		Transform t = Setup();
		a.MoveTo("first", t, new Vector3(10, 0, 0), 1f, 0f, Ease.Linear);
		Run(0.2f);
		Assert.Empty(done);
		// Another id on the same transform ends the running move and reports it before MoveTo
		// returns. Reusing second's id below restarts that move with no report.
		a.MoveTo("second", t, new Vector3(-10, 0, 0), 0.5f, 0f, Ease.Linear);
		Assert.Equal(new[] { "first" }, done);
		Run(0.2f);
		a.MoveTo("second", t, new Vector3(-20, 0, 0), 0.5f, 0f, Ease.Linear);
		Assert.Equal(new[] { "first" }, done);
		Run(1.5f);
		Assert.Equal(new[] { "first", "second" }, done);
		Assert.Equal(-20f, t.position.x);
	}

	[Fact]
	public void AlphaScaleAndMoveOfOneTargetRunTogether()
	{
		Transform t = Setup();
		t.parent = new GameObject("p").transform;
		t.parent.position = new Vector3(4, 0, 0);
		t.parent.localScale = new Vector3(2, 2, 2);
		Material m = new Material();
		a.AlphaTo("fade", m, 0.25f, 0.3f, 0f, Ease.EaseInCubic);
		a.ScaleTo("grow", t, new Vector3(2, 3, 1), 0.3f, 0.1f, Ease.EaseOutBounce);
		a.MoveTo("move", t, new Vector3(1, 1, 1), 0.3f, 0f, Ease.EaseOutExpo);
		Run(0.6f);
		Assert.Equal(0.25f, m.color.a);
		Assert.Equal(new Vector3(2, 3, 1), t.localScale);
		// MoveTo reaches the world position despite the parent's offset and scale, while ScaleTo
		// sets localScale.
		Assert.Equal(new Vector3(1, 1, 1), t.position);
		Assert.Equal(3, done.Count);
	}

	[Fact]
	public void EveryEaseEndsOnTargetInCurvesLagOutCurvesLeadBackAndElasticOvershoot()
	{
		Setup();
		Ease[] eases = (Ease[])Enum.GetValues(typeof(Ease));
		Transform[] ts = new Transform[eases.Length];
		float[] half = new float[eases.Length], min = new float[eases.Length], max = new float[eases.Length];
		for (int i = 0; i < eases.Length; i++) {
			ts[i] = new GameObject(eases[i].ToString()).transform;
			a.MoveTo(eases[i].ToString(), ts[i], new Vector3(10, 0, 0), 1f, 0f, eases[i]);
		}
		for (int f = 1; f <= 40; f++) {
			Engine.Frame();
			for (int i = 0; i < eases.Length; i++) {
				float x = ts[i].position.x;
				// The position after frame 15 is compared with 5, half the distance: in-curves lag
				// behind it and out-curves lead it.
				if (f == 15) half[i] = x;
				// Min and max start at zero, the start position, so any excursion below 0 or above
				// 10 counts as overshoot.
				min[i] = Math.Min(min[i], x);
				max[i] = Math.Max(max[i], x);
			}
		}
		for (int i = 0; i < eases.Length; i++) {
			Assert.Equal(10f, ts[i].position.x);
			string n = eases[i].ToString();
			if (n.StartsWith("EaseIn") && !n.StartsWith("EaseInOut")) Assert.True(half[i] < 5f, n);
			if (n.StartsWith("EaseOut") && !n.StartsWith("EaseOutIn")) Assert.True(half[i] > 5f, n);
			// OutIn curves overshoot only around their middle, inside the range.
			bool overshoots = (n.EndsWith("Back") || n.EndsWith("Elastic")) && !n.StartsWith("EaseOutIn");
			Assert.True(overshoots == (min[i] < -0.01f || max[i] > 10.01f), n);
		}
		Assert.True(max[(int)Ease.EaseOutBack] > 10.5f);
		// All the tweens end on the same frame, so done opens with the first two easings started,
		// in start order.
		Assert.Equal(new[] { "Linear", "EaseInQuad" }, done.GetRange(0, 2));
	}

	[Fact]
	public void TimeScaleZeroFreezesTweens()
	{
		Transform t = Setup();
		a.MoveTo("m", t, new Vector3(10, 0, 0), 0.5f, 0f, Ease.Linear);
		Run(0.2f);
		float x = t.position.x;
		Time.timeScale = 0;
		Run(1f);
		Assert.Equal(x, t.position.x);
		Assert.Empty(done);
		Time.timeScale = 1;
		Run(0.5f);
		Assert.Equal(new[] { "m" }, done);
	}
}
