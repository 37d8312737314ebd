/*
 * Drives the menu scene through the Player the way taps would. Menu taps a language and waits 6 s
 * for the menu to slide in. MenuShown checks that the a_story button is present at its resting
 * height of 26. Each test taps a button and waits for the panels to slide. It then checks sprite
 * frames, positions, the prefs that boxMenu reads back and the scene load written to the output.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu scene, run through the player as a user taps it.</summary>
public class MenuTests
{
	StringWriter o = new StringWriter();

	/// <summary>The player after a language tap, with the menu slid in.</summary>
	Player Menu(string language = "eng")
	{
		Player p = new Player(o);
		p.Start();
		p.Run("tap " + language + "\nwait 6");
		return p;
	}
	static GameObject Go(string name) { return GameObject.Find(name); }
	static int Frame(string name) { return Go(name).GetComponent<Animation2D>().CurrentFrame; }
	static bool MenuShown() { return Go("a_story") && Mathf.Abs(Go("a_story").transform.position.y - 26) < 0.01f; }

	[Theory]
	[InlineData("eng", 0)]
	[InlineData("espanol", 1)]
	public void LanguageTapSetsEveryTextFrameAndSlidesTheMenuIn(string language, int frame)
	{
		Player p = new Player(o);
		p.Start();
		p.Run("wait 0.1");
		// Before a language is picked, the buttons sit above 32 and the logo sits left of 48.
		Assert.True(Go("a_story").transform.position.y > 32 && Go("logo").transform.position.x < 48);
		p.Run("tap " + language + "\nwait 6");
		Assert.Equal(frame, PlayerPrefs.GetInt("Language"));
		// The language index is also the frame of every text sprite: 0 for eng, 1 for espanol.
		foreach (string n in new[] { "a_about", "opt_music", "c_new_game", "strTxt", "enterName" }) Assert.Equal(frame, Frame(n));
		Assert.True(Go("logo").transform.position.x > 48);
		Assert.True(MenuShown());
		Assert.Equal("sounds/Menu/startSong", Go("muzaMenu").audio.clip.name);
	}

	[Fact]
	public void CreditsShowThreePagesAndHowToSixThenTheMenu()
	{
		Player p = Menu("espanol");
		p.Run("tap a_about\nwait 2");
		Assert.True(Go("creditsBkg") && Go("credits_fake") && !MenuShown());
		Assert.Equal("credits/credits1", Go("creditsBkg").renderer.sharedMaterial.mainTexture.name);
		p.Run("tap credits_fake");
		// The second page keeps the background but moves credits_txt0 to frame 1; the third page
		// swaps the texture and removes that text.
		Assert.Equal(1, Frame("credits_txt0"));
		p.Run("tap credits_fake");
		Assert.Equal("credits/credits3", Go("creditsBkg").renderer.sharedMaterial.mainTexture.name);
		Assert.Null(Go("credits_txt0"));
		p.Run("tap credits_fake\nwait 3");
		Assert.True(!Go("creditsBkg") && !Go("credits_fake") && MenuShown());
		p.Run("tap a_how_to\nwait 2");
		// Each tap on howTo moves it on one frame, from 0 to 5, and the sixth tap closes it.
		for (int page = 0; page < 6; page++) {
			Assert.Equal(page, Frame("howTo"));
			p.Run("tap howTo");
		}
		p.Run("wait 3");
		Assert.True(!Go("howTo") && MenuShown());
	}

	[Fact]
	public void EachSoundToggleFlipsItsPrefAndPointAndMusicMutesAtOnceThenBack()
	{
		Player p = Menu();
		p.Run("tap a_sound\nwait 3");
		AudioSource music = Go("muzaMenu").audio;
		for (int i = 0; i < 4; i++) {
			p.Run("tap slide" + i);
			Assert.Equal(1, boxMenu.SoundsPrefs(i.ToString()));
			Assert.Equal(Vector3.zero, Go("point" + i).transform.localPosition);
			// The music mutes as soon as toggle 2 is set and stays muted at toggle 3.
			Assert.Equal(i < 2 ? 1f : 0f, music.volume);
		}
		p.Run("tap slide2");
		Assert.Equal(0, boxMenu.SoundsPrefs("2"));
		// Tapping slide2 again clears its pref, moves its point to x 15.6 and restores volume 1.
		Assert.Equal(15.6f, Go("point2").transform.localPosition.x, 3);
		Assert.Equal(1f, music.volume);
		p.Run("tap back\nwait 4");
		Assert.True(MenuShown() && !Go("back") && Go("slide0").transform.position.x > 48);
	}

	[Fact]
	public void VersusBackReturnsAndVersusTheComputerLoadsTheFightWithTwoFighters()
	{
		Player p = Menu();
		p.Run("tap a_versus\nwait 2\ntap back\nwait 4");
		Assert.True(MenuShown() && Go("b_vs_cpu").transform.position.x < 0);
		p.Run("tap a_versus\nwait 2\ntap b_vs_cpu\nwait 2");
		Assert.Contains("load box_test", o.ToString());
		Assert.NotEqual(boxMenu.playerNum(), boxMenu.OpponentNum());
		Assert.Equal(new[] { 1, 0, 1 }, new[] { boxMenu.czyVs(), boxMenu.multi(), boxMenu.StateGame() });
	}

	[Theory]
	[InlineData("", "John")]
	[InlineData("Alexander the Great", "Alexande")]
	public void StoryTakesANameThenSwipesWrapTheFighterAndSelectLoadsTheComic(string typed, string name)
	{
		Player p = Menu();
		p.Run("tap a_story\nwait 2\ntap back\nwait 4");
		Assert.True(MenuShown() && Go("c_new_game").transform.position.x > 48);
		p.Run("tap a_story\nwait 2\ntap c_new_game\nwait 1\ntype " + typed + "\nwait 2");
		// An empty name becomes John, and a long name is cut to its first 8 characters.
		Assert.Equal(name, boxMenu.PlayerName());
		Assert.Equal(0, Frame("character"));
		// Bars scale by 0.01111 per point: 85 on pasek0 for fighter 0, and 87 on pasek2 after one
		// left swipe wraps from fighter 0 to fighter 7.
		Assert.Equal(0.01111f * 85, Go("pasek0").transform.localScale.x, 4);
		p.Run("swipe sliderl -40 0\nwait 2");
		Assert.Equal(7, Frame("character"));
		Assert.Equal("80", Go("sta").GetComponent<TextMesh>().text);
		Assert.Equal(0.01111f * 87, Go("pasek2").transform.localScale.x, 4);
		// Two right swipes go from 7 past the end and back to 1, which is the fighter the prefs
		// then hold.
		p.Run("swipe sliderr 40 0\nwait 2\nswipe sliderr 40 0\nwait 2\ntap select_char\nwait 0.1");
		Assert.Contains("load comic_story", o.ToString());
		Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { boxMenu.playerNum(), boxMenu.OpponentNum(), comicStory.IntroOutro(), boxing.Master() });
	}
}
