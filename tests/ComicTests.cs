/*
 * Runs the comic story scene as the menu's fighter select leaves it. Comic sets the fighter,
 * language, intro or ending and player name, loads comic_story and runs 0.1 s. Caption reads the
 * script's own private tekst fields by reflection, so each test compares the shown GUIText with
 * what the script holds. The tests then advance time with waits and check the background material,
 * the music, the captions and which scene load the player writes to the output.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The comic story, with the prefs that the menu's fighter select sets.</summary>
public class ComicTests
{
	static Player Comic(StringWriter o, int player, int language, int introOutro)
	{
		Player p = new Player(o);
		p.Start();
		boxMenu.playerNum(player); boxMenu.Language(language); comicStory.IntroOutro(introOutro); boxMenu.PlayerName("Ana");
		Application.LoadLevel("comic_story");
		p.Run("wait 0.1");
		return p;
	}

	/// <summary>What the script itself holds as its caption n.</summary>
	static string Caption(int n)
	{
		object story = Object.FindObjectOfType(typeof(comicStory));
		// GetField gives null for a field that does not exist, so a caption number the script
		// lacks fails here with a NullReferenceException.
		return (string)typeof(comicStory).GetField("tekst" + n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(story);
	}

	[Fact]
	public void IntroShowsFourCaptionsAsThePansEndAndALaterTapLoadsTheFight()
	{
		StringWriter o = new StringWriter();
		Player p = Comic(o, 3, 0, 0);
		GUIText tekst = GameObject.Find("tekst").guiText;
		Assert.Equal("comic_story/Materials/4eng_intro", GameObject.Find("bkg").renderer.sharedMaterial.name);
		p.Run("touch 240 160\nlift\nwait 0.2");
		Assert.Equal("sounds/ComicStory/4eng_intro", GameObject.Find("muza").audio.clip.name);
		Assert.True(GameObject.Find("muza").audio.isPlaying);
		string[] seen = new string[4];
		seen[0] = tekst.text;
		for (int i = 1; i < 4; i++) {
			// The first caption changes after 10.2 s and each later one after 11.15 s, so the
			// fourth is read 32.5 s after the first tap.
			p.Run(i == 1 ? "wait 10.2" : "wait 11.15");
			seen[i] = tekst.text;
		}
		Assert.Equal(new[] { Caption(1), Caption(2), Caption(3), Caption(4) }, seen);
		Assert.Equal(4, new HashSet<string>(seen).Count);
		Assert.DoesNotContain("load box_test", o.ToString());
		p.Run("touch 240 160\nlift\nwait 0.13");
		Assert.Contains("load box_test", o.ToString());
	}

	[Fact]
	public void EndingShowsTwoCaptionsInSpanishThenTheMenu()
	{
		StringWriter o = new StringWriter();
		Player p = Comic(o, 1, 0, 1);
		string english = GameObject.Find("tekst").guiText.text;
		boxMenu.Language(1);
		Application.LoadLevel("comic_story");
		p.Run("wait 0.1");
		GUIText tekst = GameObject.Find("tekst").guiText;
		Assert.Equal("comic_story/Materials/2jap_end", GameObject.Find("bkg").renderer.sharedMaterial.name);
		Assert.NotEqual(english, tekst.text);
		Assert.Equal(Caption(1), tekst.text);
		p.Run("wait 10.2");
		Assert.Equal(Caption(2), tekst.text);
		p.Run("wait 7.5");
		Assert.Equal(new Vector3(21, 31.8f, 0), GameObject.Find("Main Camera").transform.position);
		// LastIndexOf skips the output of the first, English load, so only the scene change after
		// the reload counts.
		int from = o.ToString().LastIndexOf("load comic_story");
		Assert.DoesNotContain("load box_menu", o.ToString().Substring(from));
		p.Run("wait 0.5");
		Assert.Contains("load box_menu", o.ToString().Substring(from));
	}
}
