// Stands in for the phone's native GameKit peer-to-peer plug-in behind GKExtension: registers its nine
// internal calls with Mono and runs the session between player processes on this machine, UDP on 127.0.0.1.
// A device's peer ID is its port. An advertising device has a file named by its port in the folder
// GAMEKIT_DIR (default <temp>/gamekit) holding its process id and its name, GAMEKIT_NAME (default
// machine name-pid). Messages: one kind byte, R(equest, + asker's name), A(ccept), D(eny), M(essage, + data), X (left).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

public static class GameKit {
	[return: MarshalAs(UnmanagedType.I1)] delegate bool InitFn(IntPtr instance);
	delegate void StartFn([MarshalAs(UnmanagedType.I1)] bool serverMode, [MarshalAs(UnmanagedType.I1)] bool autoAction);
	delegate void DataFn(IntPtr data, int length, [MarshalAs(UnmanagedType.I1)] bool reliable);
	delegate void PeerFn(IntPtr peerID);
	delegate void VoidFn();
	delegate IntPtr NameFn(IntPtr peerID);
	delegate IntPtr ListFn();

	[DllImport("__Internal")] static extern void mono_add_internal_call(string name, IntPtr method);
	[DllImport("__Internal")] static extern IntPtr mono_string_to_utf8(IntPtr s);
	[DllImport("__Internal")] static extern void mono_free(IntPtr p);
	[DllImport("__Internal")] static extern IntPtr mono_array_addr_with_size(IntPtr array, int size, IntPtr idx);
	[DllImport("__Internal")] static extern IntPtr mono_domain_get();
	[DllImport("__Internal")] static extern IntPtr mono_string_new(IntPtr domain, string text);
	[DllImport("__Internal")] static extern IntPtr mono_get_string_class();
	[DllImport("__Internal")] static extern IntPtr mono_array_new(IntPtr domain, IntPtr klass, IntPtr n);
	[DllImport("__Internal")] static extern void mono_gc_wbarrier_set_arrayref(IntPtr array, IntPtr slot, IntPtr value);

	static Delegate[] calls; // kept alive: Mono holds only their function pointers
	static UdpClient udp;
	static string me, adFile;
	static bool browsing;
	static int lastPoll;
	static readonly List<string> connected = new List<string>();
	static readonly List<string> seen = new List<string>();
	static readonly Dictionary<string, string> names = new Dictionary<string, string>();
	static readonly Queue<KeyValuePair<string, byte[]>> inbox = new Queue<KeyValuePair<string, byte[]>>();

	static string Folder { get { return Environment.GetEnvironmentVariable("GAMEKIT_DIR") ?? Path.Combine(Path.GetTempPath(), "gamekit"); } }
	static string Name { get { return Environment.GetEnvironmentVariable("GAMEKIT_NAME") ?? Environment.MachineName + "-" + Process.GetCurrentProcess().Id; } }

	/// <summary>Call before any GKExtension method is compiled; later calls do nothing.</summary>
	public static void Register() {
		if (calls != null)
			return;
		calls = new Delegate[] { new InitFn(Init), new StartFn(Start), new DataFn(Broadcast), new PeerFn(Accept), new PeerFn(Deny),
			new VoidFn(Disconnect), new NameFn(DisplayName), new PeerFn(ConnectTo), new ListFn(AvailablePeers) };
		string[] methods = { "InitializeGKExtension", "StartNetworking", "BroadcastData", "AcceptConnection", "DenyConnection",
			"Disconnect", "DisplayName", "ConnectTo", "AvailablePeers" };
		for (int i = 0; i < calls.Length; i++)
			mono_add_internal_call("GKExtension::native" + methods[i], Marshal.GetFunctionPointerForDelegate(calls[i]));
		udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
		udp.Client.ReceiveTimeout = 200; // a reader blocked for good can hang Mono's exit
		me = ((IPEndPoint)udp.Client.LocalEndPoint).Port.ToString();
		new Thread(Read) { IsBackground = true }.Start();
		AppDomain.CurrentDomain.ProcessExit += delegate { Disconnect(); }; // quitting ends the session
	}

	/// <summary>Hands what arrived to GKExtension's On* methods; the player calls it every frame on the main thread.</summary>
	public static void Pump() {
		while (true) {
			KeyValuePair<string, byte[]> m;
			lock (inbox) {
				if (inbox.Count == 0)
					break;
				m = inbox.Dequeue();
			}
			Handle(m.Key, m.Value);
		}
		if (browsing && Environment.TickCount - lastPoll >= 200) {
			lastPoll = Environment.TickCount;
			Poll();
		}
	}

	static void Read() {
		while (true) {
			var from = new IPEndPoint(IPAddress.Loopback, 0);
			byte[] b;
			try { b = udp.Receive(ref from); }
			catch (SocketException) { continue; } // timeout, or a datagram earlier sent to a closed port
			if (b.Length > 0)
				Enqueue(from.Port.ToString(), b);
		}
	}

	static void Enqueue(string peer, byte[] b) {
		lock (inbox) inbox.Enqueue(new KeyValuePair<string, byte[]>(peer, b));
	}

	static void Handle(string peer, byte[] b) {
		switch ((char)b[0]) {
			case 'R':
				names[peer] = Encoding.UTF8.GetString(b, 1, b.Length - 1);
				if (adFile != null) GKExtension.OnConnectionRequested(peer); else Send(peer, "D");
				break;
			case 'A':
				if (!connected.Contains(peer)) connected.Add(peer);
				GKExtension.OnPeerConnected(peer);
				break;
			case 'D':
				GKExtension.OnConnectionFailed(peer);
				break;
			case 'M':
				if (connected.Contains(peer)) {
					var data = new byte[b.Length - 1];
					Array.Copy(b, 1, data, 0, data.Length);
					GKExtension.OnDataReceived(data);
				}
				break;
			case 'X':
				if (connected.Remove(peer)) GKExtension.OnPeerDisconnected(peer);
				break;
		}
	}

	/// <summary>Browsing: the advertising devices of live processes, then what changed since the last look.</summary>
	static void Poll() {
		var now = new List<string>();
		if (Directory.Exists(Folder))
			foreach (string f in Directory.GetFiles(Folder)) {
				string id = Path.GetFileName(f);
				string[] l;
				try { l = File.ReadAllLines(f); }
				catch (IOException) { continue; }
				if (id == me || l.Length < 2 || !Alive(l[0]))
					continue;
				names[id] = l[1];
				now.Add(id);
			}
		foreach (string id in seen.ToArray())
			if (!now.Contains(id)) { seen.Remove(id); GKExtension.OnPeerUnavailable(id); }
		foreach (string id in now)
			if (!seen.Contains(id)) { seen.Add(id); GKExtension.OnPeerAvailable(id); }
	}

	static bool Alive(string pid) {
		int n;
		if (!int.TryParse(pid, out n)) return false;
		try { using (Process.GetProcessById(n)) return true; }
		catch (ArgumentException) { return false; }
	}

	static void Send(string peer, string kind, byte[] data = null) {
		byte[] k = Encoding.UTF8.GetBytes(kind);
		var b = new byte[k.Length + (data == null ? 0 : data.Length)];
		k.CopyTo(b, 0);
		if (data != null) data.CopyTo(b, k.Length);
		udp.Send(b, b.Length, new IPEndPoint(IPAddress.Loopback, int.Parse(peer)));
	}

	static void Unadvertise() {
		if (adFile != null) File.Delete(adFile);
		adFile = null;
	}

	static string Str(IntPtr s) {
		IntPtr u = mono_string_to_utf8(s);
		string r = Marshal.PtrToStringAnsi(u);
		mono_free(u);
		return r;
	}

	static bool Init(IntPtr instance) { return true; }

	static void Start(bool serverMode, bool autoAction) {
		if (serverMode) {
			Directory.CreateDirectory(Folder);
			adFile = Path.Combine(Folder, me);
			File.WriteAllText(adFile, Process.GetCurrentProcess().Id + "\n" + Name + "\n");
		} else {
			browsing = true;
			lastPoll = Environment.TickCount - 1000;
		}
	}

	/// <summary>
	/// The reliable flag is ignored: each peer gets one UDP datagram with no resend or ordering,
	/// unlike GameKit's reliable send mode, which retransmits until the data arrives in order.
	/// </summary>
	static void Broadcast(IntPtr data, int length, bool reliable) {
		var b = new byte[length];
		Marshal.Copy(mono_array_addr_with_size(data, 1, IntPtr.Zero), b, 0, length);
		foreach (string p in connected)
			Send(p, "M", b);
	}

	static void Accept(IntPtr peerID) {
		string p = Str(peerID);
		if (!connected.Contains(p)) connected.Add(p);
		Enqueue(p, new[] { (byte)'A' }); // PeerConnected here too
		Send(p, "A");
	}

	static void Deny(IntPtr peerID) { Send(Str(peerID), "D"); }

	static void ConnectTo(IntPtr peerID) { Send(Str(peerID), "R" + Name); }

	static void Disconnect() {
		foreach (string p in connected)
			Send(p, "X");
		connected.Clear();
		seen.Clear();
		browsing = false;
		Unadvertise();
	}

	static IntPtr DisplayName(IntPtr peerID) {
		string n;
		return names.TryGetValue(Str(peerID), out n) ? mono_string_new(mono_domain_get(), n) : IntPtr.Zero;
	}

	static IntPtr AvailablePeers() {
		IntPtr a = mono_array_new(mono_domain_get(), mono_get_string_class(), (IntPtr)seen.Count);
		for (int i = 0; i < seen.Count; i++)
			mono_gc_wbarrier_set_arrayref(a, mono_array_addr_with_size(a, IntPtr.Size, (IntPtr)i), mono_string_new(mono_domain_get(), seen[i]));
		return a;
	}
}
