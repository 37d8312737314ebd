/*
 * Checks the fight HUD and the pause menu with fighter 0 against fighter 1 in story mode. Fight
 * waits for gameStart, Frame reads a sprite's current frame, and Go finds an object by name,
 * giving null where it is absent. Bars are read as localScale.x, where 1 is full.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The fight's HUD and its pause menu.</summary>
public class HudTests
{
	StringWriter o = new StringWriter();
	static boxing Box { get { return Camera.main.GetComponent<boxing>(); } }
	static gui_box Gui { get { return Camera.main.GetComponent<gui_box>(); } }
	static GameObject Go(string name) { return GameObject.Find(name); }
	static int Frame(string name) { return Go(name).GetComponent<Animation2D>().CurrentFrame; }

	Player Fight()
	{
		Player p = FightSetup.Load(o, 0, 1);
		FightSetup.Until(p, () => Box.gameStart);
		return p;
	}

	[Fact]
	public void BarsSlideInAtTheBellAndShowGuardPointsSpecialsHealthAndTheRoundsWon()
	{
		Player p = FightSetup.Load(o, 0, 1);
		p.Run("wait 8");
		// The HUD sits 20 units up during the countdown, and at 0 once the fight runs with the
		// computer guarding.
		Assert.Equal(20, Gui.guiAll.transform.position.y, 3);
		FightSetup.Until(p, () => Box.gameStart && Box.pl2GuardState);
		Assert.Equal(0, Gui.guiAll.transform.position.y, 3);
		p.Run("tap 2\nreach MexLHand JapHead\nreach MexLHand MexTarget");
		// A jab into the guard moves the right guard counter to frame 3 and still adds 0.055 to
		// the left special bar.
		Assert.Equal(3, Frame("GuardCountRight"));
		Assert.Equal(0.055f, Gui.SuperMoveBarLeft.localScale.x, 3);
		Assert.Null(Go("RoundCountLeft"));
		Gui.HpBarLeft.localScale = new Vector3(0.06f, 1, 1);
		FightSetup.ComputerHits(p);
		// From 0.06, the computer's hit leaves 0.04.
		Assert.Equal(0.04f, Gui.HpBarLeft.localScale.x, 3);
		Assert.Equal(0.055f, Gui.SuperMoveBarRight.localScale.x, 3);
		FightSetup.Until(p, () => Box.gameStart);
		Assert.Equal(0, Frame("RoundCountRight"));
		Assert.Null(Go("RoundCountLeft"));
		// The next round begins with both health bars full and both special bars empty.
		Assert.Equal(new[] { 1f, 1f, 0f, 0f }, new[] { Gui.HpBarLeft.localScale.x, Gui.HpBarRight.localScale.x, Gui.SuperMoveBarLeft.localScale.x, Gui.SuperMoveBarRight.localScale.x });
	}

	/// <summary>From ten on, the tens digit shows too; a hit on the player clears the combo.</summary>
	[Fact]
	public void ComboOverNineShowsTwoDigitsAndAHitTakenHidesIt()
	{
		Player p = Fight();
		Gui.ComboCount = 11;
		FightSetup.Until(p, () => !Box.pl2GuardState);
		p.Run("tap 2\nreach MexLHand JapHead\nreach MexLHand MexTarget");
		// ComboCount 11 plus the landed jab makes 12: the tens sprite shows frame 1 and the units
		// sprite frame 2.
		Assert.Equal(new[] { 1, 2 }, new[] { Frame("comboCounter10"), Frame("comboCounter") });
		FightSetup.ComputerHits(p);
		Assert.Equal(0, Gui.ComboCount);
		Assert.Null(Go("combo_o"));
	}

	[Fact]
	public void PauseStopsTheFightAndContinueResumesIt()
	{
		Player p = Fight();
		p.Run("tap pause");
		Assert.True(Time.timeScale == 0 && !Box.gameStart && Go("continueButton") && Go("semi"));
		float t = Time.time;
		p.Run("wait 2");
		// With timeScale at 0, Time.time does not advance over the 2 s wait.
		Assert.Equal(t, Time.time);
		p.Run("tap continueButton");
		Assert.True(Time.timeScale == 1 && Box.gameStart && !Go("continueButton") && !Go("semi"));
		Assert.Equal(0, Gui.guiAll.transform.position.y, 3);
		FightSetup.ComputerHits(p);
		Assert.Equal(0.98f, Gui.HpBarLeft.localScale.x, 3);
	}

	[Fact]
	public void HowToShowsSixSlidesThenThePauseMenuAndMainTitleLoadsTheMenu()
	{
		Player p = Fight();
		p.Run("tap pause");
		// The point is read while continueButton is still shown, because the how-to slides hide
		// it.
		Vector2 c = Player.ScreenPoint("continueButton"); // the last slide's tap lands there and does not press it
		p.Run("tap howtoButton");
		Assert.Null(Go("continueButton"));
		for (int i = 0; i < 6; i++) {
			// At step i exactly one slide exists, and it is howTo i.
			for (int j = 0; j < 6; j++) Assert.Equal(i == j, (bool)Go("howTo" + j));
			p.Run("touch " + (int)c.x + " " + (int)c.y + "\nlift");
		}
		for (int j = 0; j < 6; j++) Assert.Null(Go("howTo" + j));
		Assert.True(Go("continueButton") && Go("semi") && Time.timeScale == 0);
		p.Run("tap maintitleButton\nwait 0.2");
		Assert.Contains("load box_menu", o.ToString());
		// Loading the menu brings timeScale back to 1 from the paused 0.
		Assert.Equal(1f, Time.timeScale);
	}
}
