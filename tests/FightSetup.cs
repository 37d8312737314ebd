using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The fight scene reached in-process with the prefs that the menu sets, for the fight, HUD and camera tests.</summary>
public static class FightSetup
{
	static boxing Box { get { return Camera.main.GetComponent<boxing>(); } }
	static readonly string[] punches = { "left_jab", "right_jab", "left_hook", "right_hook" };

	/// <summary>box_test for story (vs 0, at stage num) or versus (vs 1), before its first frame.</summary>
	public static Player Load(TextWriter o, int player, int opponent, int vs = 0, int num = 0)
	{
		Player p = new Player(o);
		p.Start();
		UnityEngine.Random.seed = 1; // the computer's rolls, the same each run
		Application.LoadLevel("box_test");
		p.Frames(1);
		boxMenu.playerNum(player); boxMenu.OpponentNum(opponent); boxMenu.czyVs(vs); boxMenu.Num(num); boxing.Master(0);
		return p;
	}

	public static void Until(Player p, Func<bool> done)
	{
		for (int n = 0; !done() && n < 900; n++) p.Frames(1);
		Assert.True(done());
	}

	/// <summary>Waits for the computer's next punch and brings its glove where that punch lands.</summary>
	public static void ComputerHits(Player p)
	{
		Until(p, () => Array.IndexOf(punches, Box.actualAnim2) < 0);
		Until(p, () => Array.IndexOf(punches, Box.actualAnim2) >= 0);
		string a = Box.actualAnim2, hand = Box.pla2Name + (a.StartsWith("left") ? "LHand" : "RHand");
		p.Run("reach " + hand + " " + Box.pla1Name + (a.EndsWith("jab") ? "Head" : "Body") + "\nreach " + hand + " " + Box.pla2Name + "Target");
	}
}
