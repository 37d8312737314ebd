/// <summary>
/// Callback types for received bytes, a peer identified by string, and events without arguments.
/// </summary>
public delegate void DataReceivedHandler( byte[] data );

public delegate void PeerEventHandler( string peerID );

public delegate void SimpleEventHandler();
