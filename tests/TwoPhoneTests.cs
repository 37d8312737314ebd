using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>Two player processes, each with its script, play the two-phone match over the
/// GameKit stand-in. `wait` takes no real time, so a script waits for the other side with `until`;
/// `until nothing N` runs frames for N real seconds.</summary>
public class TwoPhoneTests
{
	const string Versus = "tap eng\nwait 6\ntap a_versus\nwait 2\ntap b_vs_human\nwait 2\n";
	// The countdown shows once both sides sent ready (99); the fight is on 4 s later.
	const string Fight = "until countDown 30\nwait 4.5\n";
	const string Guard = "touch 200 40 280 40\n";

	// A ghost host is listed first, then Host; the ghost goes and the list compacts. Host declines,
	// then accepts; the guest cannot pick Host's fighter 1. In the fight the guest guards (Host's
	// cue), sees Host's punch frozen by Host's pause; once Host continues (and guards), the guest
	// can pause and its main title takes both to the menu. A rematch, roles swapped, ends with the
	// guest quitting.
	const string Guest = Versus + @"tap joingame
until 1dev 30
show deviceName0
until 2dev 30
show deviceName1
until nothing 3
show deviceName0
tap 1dev
until nothing 2
tap back
wait 2
tap b_vs_human
wait 2
tap joingame
until 1dev 30
tap 1dev
until select_char 30
swipe sliderr 40 0
wait 2
tap select_char
" + Fight + "prefs\nshow Jap\nshow Ger\n" + Guard + "until nothing 2\nshow Jap\nlift\nuntil GuardCountRight 30\n"
		+ "tap pause\ntap maintitleButton\nuntil eng 30\n" + Versus + "tap hostgame\nuntil clientName 30\ntap yes\nuntil select_char 30\ntap select_char\n"
		+ Fight + "until nothing 1\nquit\n";

	const string Host = Versus + @"tap hostgame
until clientName 30
show clientName
tap no
show hostgame
show joingame
tap hostgame
until clientName 30
tap yes
until select_char 30
swipe sliderr 40 0
wait 2
tap select_char
" + Fight + "prefs\nshow Jap\nshow Ger\nuntil GuardCountRight 30\ntouch 40 120\ntap pause\nuntil nothing 4\ntap continueButton\n"
		+ Guard + "until eng 30\nlift\n" + Versus
		+ "tap joingame\nuntil 1dev 30\ntap 1dev\nuntil select_char 30\ntap select_char\nuntil countDown 30\nuntil eng 30\nquit\n";

	[Fact]
	public void DeclineThenMatchMirrorsPunchPauseMainTitleAndQuit()
	{
		string dir = Path.Combine(Path.GetTempPath(), "twophone-" + Guid.NewGuid().ToString("N")), ghost = Path.Combine(dir, "gk", "1");
		Directory.CreateDirectory(Path.Combine(dir, "gk"));
		File.WriteAllText(ghost, Process.GetCurrentProcess().Id + "\nGhost\n");
		StringBuilder g = new StringBuilder(), h = new StringBuilder();
		DateTime end = DateTime.Now.AddSeconds(60);
		Process gp = null, hp = null;
		try {
			gp = Start(dir, "Guest", Guest, g);
			Until(g, "text=Ghost", end);
			hp = Start(dir, "Host", Host, h);
			Until(g, "text=Host", end);
			File.Delete(ghost);
			foreach (Process p in new[] { gp, hp })
				Assert.True(p.WaitForExit((int)Math.Max(0, (end - DateTime.Now).TotalMilliseconds)), "timed out:\n" + Text(h) + "\n" + Text(g));
			gp.WaitForExit(); hp.WaitForExit(); // the last output lines
		} finally {
			foreach (Process p in new[] { gp, hp })
				if (p != null && !p.HasExited) p.Kill();
			Directory.Delete(dir, true);
		}
		string ho = h.ToString(), go = g.ToString();
		Assert.Empty(Regex.Matches(ho + go, "until (?!nothing)\\S+: not reached|no active object").Cast<Match>());
		Assert.Equal("menu test menu test menu", Loads(ho));
		Assert.Equal("menu test menu test", Loads(go));
		Assert.Matches("deviceName0 .*text=Ghost\\s+deviceName1 .*text=Host\\s+.*\\s+deviceName0 .*text=Host", go);
		Assert.Matches("clientName .*text=Guest\\s+hostgame active=True.*\\s+joingame active=True", ho);
		foreach (string s in new[] { "Master=1", "multi=2", "OpponentNum=2", "playerNum=1" }) Assert.Contains(s, ho);
		foreach (string s in new[] { "Master=2", "multi=2", "OpponentNum=1", "playerNum=2" }) Assert.Contains(s, go);
		// Each fighter stands on the same spot on both screens: the guest's sides are swapped.
		Assert.Equal(Pos(ho, "Jap"), Pos(go, "Jap"));
		Assert.Equal(Pos(ho, "Ger"), Pos(go, "Ger"));
		Assert.NotEqual(Pos(go, "Jap"), Pos(go, "Ger"));
		// Host's punch still plays on the guest seconds later: Host's pause stopped its time.
		Assert.Matches("until nothing: not reached\\s+Jap .*clip=left_super_punch", go);
	}

	/// <summary>The guest's list of devices, here advertised by this process: a device that goes leaves no row behind.</summary>
	[Fact]
	public void TheDeviceListCompactsWhenADeviceGoes()
	{
		string dir = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAMEKIT_DIR", dir);
		Player p = new Player(new StringWriter());
		try {
			p.Start();
			p.Run(Versus + "tap joingame");
			for (int i = 0; i < 3; i++) {
				File.WriteAllText(Path.Combine(dir, (i + 1).ToString()), Process.GetCurrentProcess().Id + "\n" + "ABC"[i] + "\n");
				p.Run("until " + (i + 1) + "dev 5");
			}
			File.Delete(Path.Combine(dir, "1"));
			p.Run("until nothing 1");
			Assert.Equal("B C", Rows());
			File.Delete(Path.Combine(dir, "3"));
			p.Run("until nothing 1");
			Assert.Equal("B", Rows());
		} finally {
			GKExtension.Instance.Disconnect();
			Environment.SetEnvironmentVariable("GAMEKIT_DIR", null);
			Directory.Delete(dir, true);
		}
	}

	/// <summary>The rows shown, by name; "?" where only a row's name or only its button shows.</summary>
	static string Rows()
	{
		var rows = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 4; i++) {
			UnityEngine.GameObject name = UnityEngine.GameObject.Find("deviceName" + i), button = UnityEngine.GameObject.Find((i + 1) + "dev");
			if (name || button) rows.Add(name && button ? name.GetComponent<UnityEngine.TextMesh>().text : "?");
		}
		return string.Join(" ", rows);
	}

	static Process Start(string dir, string name, string script, StringBuilder output)
	{
		string file = Path.Combine(dir, name + ".txt");
		File.WriteAllText(file, script);
		string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "player.exe");
		Process p = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + file + "\"") {
			UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
		p.StartInfo.EnvironmentVariables["GAMEKIT_DIR"] = Path.Combine(dir, "gk");
		p.StartInfo.EnvironmentVariables["GAMEKIT_NAME"] = name;
		DataReceivedEventHandler add = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
		p.OutputDataReceived += add;
		p.ErrorDataReceived += add;
		p.Start();
		p.BeginOutputReadLine();
		p.BeginErrorReadLine();
		return p;
	}

	static void Until(StringBuilder output, string text, DateTime end)
	{
		while (!Text(output).Contains(text) && DateTime.Now < end) Thread.Sleep(50);
		Assert.Contains(text, Text(output));
	}

	static string Text(StringBuilder output) { lock (output) return output.ToString(); }

	static string Loads(string output)
	{
		return string.Join(" ", Regex.Matches(output, "^load box_(\\w+)", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value));
	}

	static string Pos(string output, string fighter) { return Regex.Match(output, fighter + " active=True pos=(\\(.*?\\))").Groups[1].Value; }
}
