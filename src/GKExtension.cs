/*
 * A scene component that bridges C# to peer networking functions implemented natively through
 * InternalCall methods. Calls such as StartNetworking, BroadcastData, ConnectTo and AvailablePeers
 * pass their arguments straight to the native side. In the other direction, native code invokes
 * the static On* methods, which reach the single instance through Instance and raise its private
 * events. Instance finds the component in the scene and initializes it on first use, so networking
 * calls should follow a successful Initialize, whether from Start or from Instance.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

public class GKExtension : MonoBehaviour {
    /// <summary>
    /// Cached by the Instance getter; Unity's null check also treats a destroyed component as null,
    /// which triggers a fresh search.
    /// </summary>
    private static GKExtension instance = null;

    /// <summary>
    /// Set only by Initialize, from the native init result.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Receives this component as a plain object; its boolean result becomes Initialized.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static bool nativeInitializeGKExtension(object instance);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static void nativeStartNetworking(bool serverMode, bool autoAction);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static void nativeBroadcastData(byte[] data, int length, bool reliable);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static void nativeAcceptConnection(string peerID);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static void nativeDenyConnection(string peerID);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static void nativeDisconnect();

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static string nativeDisplayName(string peerID);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static void nativeConnectTo(string peerID);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern private static string[] nativeAvailablePeers();
    
    /// <summary>
    /// Adding replaces rather than appends: clearing dataReceived first drops every earlier
    /// handler, so only the most recently added handler gets data, while remove behaves normally.
    /// </summary>
    public event DataReceivedHandler DataReceived { 
        add {
            dataReceived = null;
            dataReceived += value;
        }
        remove { dataReceived -= value; } }
    private event DataReceivedHandler dataReceived;


    /// <summary>
    /// Each peer and session event below follows the same single-handler pattern as DataReceived.
    /// </summary>
    public event PeerEventHandler PeerAvailable { add { peerAvailable = null; peerAvailable += value; } remove { peerAvailable -= value; } }
    private event PeerEventHandler peerAvailable;

    public event PeerEventHandler PeerUnavailable { add { peerUnavailable = null; peerUnavailable += value; } remove { peerUnavailable -= value; } }
    private event PeerEventHandler peerUnavailable;

    public event PeerEventHandler PeerConnected { add { peerConnected = null; peerConnected += value; } remove { peerConnected -= value; } }
    private event PeerEventHandler peerConnected;

    public event PeerEventHandler PeerDisconnected { add { peerDisconnected = null; peerDisconnected += value; } remove { peerDisconnected -= value; } }
    private event PeerEventHandler peerDisconnected;

    public event PeerEventHandler ConnectionRequested { add { connectionRequested = null; connectionRequested += value; } remove { connectionRequested -= value; } }
    private event PeerEventHandler connectionRequested;

    /// <summary>
    /// Raised by OnConnectionFailed.
    /// </summary>
    public event PeerEventHandler ConnecionFailed { add { connecionFailed = null; connecionFailed += value; } remove { connecionFailed -= value; } }
    private event PeerEventHandler connecionFailed;

    public event SimpleEventHandler SessionLost { add { sessionLost = null; sessionLost += value; } remove { sessionLost -= value; } }
    private event SimpleEventHandler sessionLost;

    public static GKExtension Instance {
        get {
            if (instance == null) {
                // Searches loaded scenes for an active GKExtension when nothing is cached.
                instance = (GKExtension)FindObjectOfType(typeof(GKExtension));
                if (instance == null) {
                    UnityEngine.Debug.Log("[GKExtension] You must have one instance of iPhoneEnhacement component");
                    // Pauses the editor and returns null, so every caller, including the On*
                    // callbacks, must handle a null instance.
                    Debug.Break();
                    return null;
                }
                // Initializes the found instance before returning it, so native setup does not
                // wait for Start.
                instance.Initialize();
            }
            return instance;
        }
    }

    public bool Initialized { get { return initialized; } }
    
    // Use this for initialization
    public void Start () {
        // When Instance has already initialized this component, this call only returns true.
        Initialize();
    }

    public bool Initialize() {
        UnityEngine.Debug.Log("INIT");
        // Makes repeated calls cheap: once native init has succeeded, it is never run again.
        if (initialized == true)
            return true;
        try {
            initialized = nativeInitializeGKExtension(this);
        }
        catch (System.Exception ex) {
            // Any exception is logged and counted as failure; because initialized stays false, a
            // later call will retry the native init.
            UnityEngine.Debug.Log("[GKExtension] " + ex.ToString());
            initialized = false;
        }
        return initialized;
    }

    /// <summary>
    /// None of these wrappers checks Initialized; they call the native functions directly.
    /// </summary>
    public void StartNetworking(bool serverMode, bool autoAction) {
        nativeStartNetworking(serverMode, autoAction);
    }

    public void BroadcastData(byte[] data, int length, bool reliable) {
        nativeBroadcastData(data, length, reliable);
    }

    public void AcceptConnection(string peerID) {
        nativeAcceptConnection(peerID);
    }

    public void DenyConnection(string peerID) {
        nativeDenyConnection(peerID);
    }

    public string[] AvailablePeers() {
        return nativeAvailablePeers();
    }

    public void Disconnect() {
        nativeDisconnect();
    }

    public string DisplayName(string peerID) {
        return nativeDisplayName(peerID);
    }

    public void ConnectTo(string peerID) {
        nativeConnectTo(peerID);
    }

    /// <summary>
    /// Called from native code. Each On* goes through Instance and does nothing when the scene has
    /// no instance or no handler is attached.
    /// </summary>
    public static void OnDataReceived(byte[] data) {
        // The Instance getter runs up to three times per callback, and on the first run it may
        // search the scene and initialize the component.
        if (GKExtension.Instance != null && GKExtension.Instance.dataReceived != null)
            GKExtension.Instance.dataReceived(data);
    }

    public static void OnPeerAvailable(string peerID) {
        if (GKExtension.Instance != null && GKExtension.Instance.peerAvailable != null)
            GKExtension.Instance.peerAvailable(peerID);
    }

    public static void OnPeerUnavailable(string peerID) {
        if (GKExtension.Instance != null && GKExtension.Instance.peerUnavailable != null)
            GKExtension.Instance.peerUnavailable(peerID);
    }

    public static void OnPeerConnected(string peerID) {
        if (GKExtension.Instance != null && GKExtension.Instance.peerConnected != null)
            GKExtension.Instance.peerConnected(peerID);
    }

    public static void OnPeerDisconnected(string peerID) {
        if (GKExtension.Instance != null && GKExtension.Instance.peerDisconnected != null)
            GKExtension.Instance.peerDisconnected(peerID);
    }

    public static void OnConnectionRequested(string peerID) {
        if (GKExtension.Instance != null && GKExtension.Instance.connectionRequested != null)
            GKExtension.Instance.connectionRequested(peerID);
    }

    public static void OnConnectionFailed(string peerID) {
        // Uses the connecionFailed field behind the ConnecionFailed event.
        if (GKExtension.Instance != null && GKExtension.Instance.connecionFailed != null)
            GKExtension.Instance.connecionFailed(peerID);
    }

    public static void OnSessionLost() {
        if (GKExtension.Instance != null && GKExtension.Instance.sessionLost != null)
            GKExtension.Instance.sessionLost();
    }
}
