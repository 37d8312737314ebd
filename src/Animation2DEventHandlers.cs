/*
 * Callback types for Animation2D events: one with only the source, one adding a tap count, one
 * adding a move or drag delta.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public delegate void Animation2DEventHandler( Animation2D source );

public delegate void Animation2DDoubleClickEventHandler( Animation2D source, int tapCount );

public delegate void Animation2DMoveDragEventHandler( Animation2D source, Vector3 delta );
