/*
 * Exercises GKExtension against a peer played by this test, using a private directory named by
 * GAMEKIT_DIR and a loopback UDP socket. A peer advertises with a file named by its port, holding
 * a process id and a display name. Each datagram starts with one letter: R requests, with a name
 * when a guest sends it; A accepts; D declines; M carries data; X disconnects. The first half
 * browses and connects out, and the second half hosts and accepts. Events are logged as strings,
 * and Until pumps GameKit until the expected one appears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>GKExtension's calls and events over the GameKit stand-in. The other device is
/// this test, speaking the stand-in's protocol: an advertisement file and UDP datagrams.</summary>
public class PeerSessionTests
{
	List<string> events = new List<string>();

	[Fact]
	public void BrowseConnectTalkThenHostAcceptAndDisconnect()
	{
		Engine.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "gamekit-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAMEKIT_DIR", dir);
		GKExtension gk = new GameObject("GKExtension").AddComponent<GKExtension>();
		Assert.True(gk.Initialize());
		gk.PeerAvailable += p => events.Add("available " + p);
		gk.PeerUnavailable += p => events.Add("unavailable " + p);
		gk.ConnectionRequested += p => events.Add("requested " + p);
		gk.PeerConnected += p => events.Add("connected " + p);
		gk.ConnecionFailed += p => events.Add("failed " + p);
		gk.PeerDisconnected += p => events.Add("disconnected " + p);
		gk.DataReceived += d => events.Add("data " + d[0] + d.Length);
		using (UdpClient other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) {
			other.Client.ReceiveTimeout = 3000;
			// The socket's port is also the peer id that the extension reports.
			string id = ((IPEndPoint)other.Client.LocalEndPoint).Port.ToString();
			IPEndPoint me = null;
			Directory.CreateDirectory(dir);
			string ad = Path.Combine(dir, id);
			File.WriteAllText(ad, Process.GetCurrentProcess().Id + "\nRival\n");
			gk.StartNetworking(false, false);
			Until("available " + id);
			Assert.Equal("Rival", gk.DisplayName(id));
			Assert.Equal(new[] { id }, gk.AvailablePeers());
			gk.ConnectTo(id);
			Assert.Equal("R", Encoding.UTF8.GetString(other.Receive(ref me), 0, 1));
			Send(other, me, "D");
			Until("failed " + id);
			gk.ConnectTo(id);
			other.Receive(ref me);
			Send(other, me, "A");
			Until("connected " + id);
			gk.BroadcastData(new byte[] { 3, 0, 0, 0, 9 }, 4, true);
			// BroadcastData sends M followed by the first 4 of the 5 bytes.
			Assert.Equal(new byte[] { (byte)'M', 3, 0, 0, 0 }, other.Receive(ref me));
			Send(other, me, "M\u0007\u0000");
			// The event logs the first byte and then the length, so 7 and 2 give data 72.
			Until("data 72");
			Send(other, me, "X");
			Until("disconnected " + id);
			File.Delete(ad);
			Until("unavailable " + id);

			events.Clear();
			gk.StartNetworking(true, false);
			// Hosting writes an advertisement named by the extension's own port, which was learned
			// from its earlier datagrams.
			string mine = Path.Combine(dir, me.Port.ToString());
			Assert.True(File.Exists(mine));
			Send(other, me, "RGuest");
			Until("requested " + id);
			Assert.Equal("Guest", gk.DisplayName(id));
			gk.AcceptConnection(id);
			Assert.Equal((byte)'A', other.Receive(ref me)[0]);
			Until("connected " + id);
			gk.Disconnect();
			Assert.Equal((byte)'X', other.Receive(ref me)[0]);
			Assert.False(File.Exists(mine));
		}
		Directory.Delete(dir);
		Environment.SetEnvironmentVariable("GAMEKIT_DIR", null);
	}

	static void Send(UdpClient c, IPEndPoint to, string message)
	{
		byte[] b = Encoding.UTF8.GetBytes(message);
		c.Send(b, b.Length, to);
	}

	void Until(string e)
	{
		// At most 300 pumps 10 ms apart, about 3 s, which matches the socket's receive timeout.
		for (int i = 0; i < 300 && !events.Contains(e); i++) { GameKit.Pump(); Thread.Sleep(10); }
		Assert.Contains(e, events);
	}
}
