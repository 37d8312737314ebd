/*
 * Fights the computer in box_test, loaded through FightSetup. Fight runs the intro for 8 s, checks
 * that the countdown has not yet let the fight begin, then steps frames until boxing.gameStart is
 * set. Input goes through the Player's script of taps, touches, swipes and tilts. Landed blows are
 * made with reach commands, which carry a glove to the other fighter's head or body and then back
 * to its own target. Results are read from boxing's clip names and flags and from the scale of
 * gui_box's bars, where 1 is a full bar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The fight against the computer, with the prefs that the menu sets.</summary>
public class FightTests
{
	StringWriter o = new StringWriter();
	static boxing Box { get { return Camera.main.GetComponent<boxing>(); } }
	static gui_box Gui { get { return Camera.main.GetComponent<gui_box>(); } }
	/// <summary>
	/// The computer's punch clips; an IndexOf below 0 means actualAnim2 is not a punch.
	/// </summary>
	static readonly string[] punches = { "left_jab", "right_jab", "left_hook", "right_hook" };

	/// <summary>box_test for story (vs 0) or versus (vs 1), run through the intro and countdown.</summary>
	Player Fight(int player, int opponent, int vs = 0)
	{
		Player p = FightSetup.Load(o, player, opponent, vs);
		p.Run("wait 8");
		Assert.Equal(2, GameObject.Find("countDown").GetComponent<Animation2D>().CurrentFrame);
		Assert.False(Box.gameStart);
		Until(p, () => Box.gameStart);
		return p;
	}
	static void Until(Player p, Func<bool> done) { FightSetup.Until(p, done); }
	/// <summary>
	/// Touches at 240,200, drags by dx,dy, lifts, then waits 1 s for the step to finish; Swipe(0,
	/// 60) drags to 240,260.
	/// </summary>
	static string Swipe(int dx, int dy) { return "touch 240 200\ntouch " + (240 + dx) + " " + (200 + dy) + "\nlift\nwait 1"; }

	static void ComputerHits(Player p) { FightSetup.ComputerHits(p); }

	/// <summary>A hit by Ger, Eng or Rus takes 0.03 of the bar, one by the others 0.02.</summary>
	[Theory]
	[InlineData(2, 0, 0.03f)]
	[InlineData(0, 1, 0.02f)]
	public void QuickTapsJabAndHookAndAGloveThatLandsTakesHealthByTheFighterAndCountsACombo(int player, int opponent, float damage)
	{
		Player p = Fight(player, opponent);
		string me = Box.pla1Name, him = Box.pla2Name;
		// The jab is thrown only once the computer's guard is down, so that it lands as a hit and
		// not as a blocked blow.
		Until(p, () => !Box.pl2GuardState);
		p.Run("tap 2");
		Assert.Equal("left_jab", Box.actualAnim);
		p.Run("reach " + me + "LHand " + him + "Head\nreach " + me + "LHand " + me + "Target\nwait 0.5");
		Until(p, () => !Box.pl2GuardState);
		p.Run("tap 3");
		Assert.Equal("right_hook", Box.actualAnim);
		p.Run("reach " + me + "RHand " + him + "Body\nreach " + me + "RHand " + me + "Target");
		// Two hits from a full bar: with damage 0.03 the bar is 1 - 2 * 0.03 = 0.94.
		Assert.Equal(1 - 2 * damage, Gui.HpBarRight.localScale.x, 4);
		Assert.Equal(2, Gui.ComboCount);
		Assert.True(GameObject.Find("combo_o"));
		p.Run("wait 0.6\ntouch 20 120");
		Assert.Equal("left_super_punch", Box.actualAnim);
		p.Run("wait 1\nlift");
		Assert.Equal("standing", Box.player.animation.currentClip);
	}

	/// <summary>At 60 frames a second a sixth of the frames run no physics step: every quick tap still jabs.</summary>
	[Fact]
	public void EachQuickTapJabsWhateverTheFrameRate()
	{
		Player p = Fight(0, 1);
		// Engine time is static, so the finally puts the 1/30 s frame back for every later test,
		// even when an assert fails.
		Engine.FrameTime = 1f / 60;
		try {
			for (int i = 0; i < 6; i++) {
				p.Run("tap 2");
				Assert.Equal("left_jab", Box.actualAnim);
				p.Run("wait 1");
			}
		} finally {
			Engine.FrameTime = 1f / 30;
		}
	}

	[Fact]
	public void FiveGuardedHitsBreakTheGuardAndTheCountdownGivesItBack()
	{
		Player p = Fight(3, 6);
		p.Run("touch 200 40 280 40\nwait 0.4");
		Assert.True(Box.pl1GuardState);
		for (int i = 0; i < 5; i++) ComputerHits(p);
		// Five guarded blows empty the guard points to 0, drop the guard and forbid raising it,
		// while health stays full at 1.
		Assert.Equal(new object[] { 0, false, false, 1f }, new object[] { Gui.StanGuardLeft, Box.pl1GuardState, Box.moznaGuardPl1, Gui.HpBarLeft.localScale.x });
		p.Run("lift\nwait 3.5");
		Assert.True(GameObject.Find("guardTimeLeft"));
		p.Run("wait 1");
		// After 3.5 + 1 = 4.5 s the guard is allowed again with all 5 points, and the countdown
		// sprite is gone.
		Assert.True(Box.moznaGuardPl1 && Gui.StanGuardLeft == 5 && !GameObject.Find("guardTimeLeft"));
		ComputerHits(p);
		Assert.Equal(0.98f, Gui.HpBarLeft.localScale.x, 4);
		p.Run("touch 200 40 280 40\nwait 0.4");
		Assert.True(Box.pl1GuardState);
	}

	[Fact]
	public void SwipesStepAndTheRopesBlockAStepBack()
	{
		Player p = Fight(2, 0);
		Vector3 start = Box.player.transform.position;
		p.Run(Swipe(0, 60));
		Assert.Equal(0.15f, Vector3.Distance(start, Box.player.transform.position), 3);
		// Steps back until czyMoznaKierunek[1] forbids it, with at most 12 swipes, so the loop
		// ends at the ropes.
		for (int i = 0; i < 12 && Box.czyMoznaKierunek[1]; i++) p.Run(Swipe(0, -60));
		Vector3 atRopes = Box.player.transform.position;
		Assert.True(atRopes.x < -0.9f);
		p.Run(Swipe(0, -60));
		Assert.Equal(atRopes, Box.player.transform.position);
	}

	[Fact]
	public void APunchThatLandsWhileTheComputerWalksInEndsItsWalkSoItAttacksAgainAndSwipesStep()
	{
		Player p = Fight(2, 0);
		string me = Box.pla1Name, him = Box.pla2Name;
		p.Run(Swipe(0, -60));
		Until(p, () => Box.actualAnim2 == "walk_forward");
		p.Run("tap 2\nreach " + me + "LHand " + him + "Head\nreach " + me + "LHand " + me + "Target");
		// The jab landed while the computer was walking: 1 - 0.03 = 0.97.
		Assert.Equal(0.97f, Gui.HpBarRight.localScale.x, 4);
		Until(p, () => Array.IndexOf(punches, Box.actualAnim2) >= 0);
		p.Run("wait 0.5");
		Vector3 before = Box.player.transform.position;
		p.Run(Swipe(0, 60) + "\nwait 0.5");
		Assert.NotEqual(before, Box.player.transform.position);
	}

	[Fact]
	public void TiltDodgesAndTheComputerAttacksGuardsAndStepsBack()
	{
		Player p = Fight(1, 5);
		p.Run("tilt 0 0.5\ntilt 0 0");
		Assert.Equal("avoid_left", Box.actualAnim);
		p.Run("wait 0.6\ntilt 0 -0.5\ntilt 0 0");
		Assert.Equal("avoid_right", Box.actualAnim);
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 900 && seen.Count < 3; i++) {
			p.Frames(1);
			seen.Add(Array.IndexOf(punches, Box.actualAnim2) >= 0 ? "punch" : Box.actualAnim2);
			// Punch clips count as one name, and IntersectWith drops every other name, so reaching
			// 3 needs a punch, a guard and a step back within 900 frames.
			seen.IntersectWith(new[] { "punch", "guard_loop", "walk_back" });
		}
		Assert.Equal(3, seen.Count);
	}

	[Fact]
	public void HitsFillTheSpecialBarAndItsButtonPlaysTheSuperPowerInSlowMotion()
	{
		Player p = Fight(0, 1);
		for (int i = 0; i < 6; i++) p.Run("tap 2\nreach MexLHand JapHead\nreach MexLHand MexTarget\nwait 0.4");
		Assert.True(Gui.moznaSuperMove && GameObject.Find("superComboButton"));
		// Each of the six landed jabs adds 0.055 to the special bar: 6 * 0.055 = 0.33.
		Assert.Equal(6 * 0.055f, Gui.SuperMoveBarLeft.localScale.x, 3);
		p.Run("tap superComboButton");
		Assert.Equal("super_power1", Box.actualAnim);
		Assert.Null(GameObject.Find("superComboButton"));
		p.Run("wait 1.05");
		Assert.Equal(0.09f, Time.timeScale);
		p.Run("wait 1.5");
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>Story goes on to the next opponent, after the last to the ending comic; versus to the menu.</summary>
	[Theory]
	[InlineData(6, 0, "load box_test")]
	[InlineData(7, 0, "load comic_story")]
	[InlineData(7, 1, "load box_menu")]
	public void AHitAtTheLastHealthWinsTheRoundAndTwoRoundsTheMatch(int opponent, int vs, string next)
	{
		Player p = Fight(2, opponent, vs);
		for (int round = 1; round <= 2; round++) {
			Until(p, () => Box.gameStart && !Box.pl2GuardState);
			// The right bar is cut to 0.06 before each round's jab, and the test expects that one
			// jab to end the round.
			Gui.HpBarRight.localScale = new Vector3(0.06f, 1, 1);
			p.Run("tap 2\nreach GerLHand " + Box.pla2Name + "Head\nreach GerLHand GerTarget");
			Assert.Equal("loosing_left_face", Box.actualAnim2);
			p.Run("wait 0.5");
			Assert.Equal(round, Box.winRoundPlayer);
		}
		Assert.Equal("victory", Box.actualAnim);
		// Cleared so that the check below sees only the load that follows the match.
		o.GetStringBuilder().Clear();
		p.Run("wait 3");
		Assert.Contains(next, o.ToString());
		Assert.Equal(7, boxMenu.OpponentNum());
		// The ending comic is flagged only in story mode after opponent 7.
		Assert.Equal(vs == 0 && opponent == 7 ? 1 : 0, comicStory.IntroOutro());
	}
}
