using System;
using UnityEngine;

/// <summary>
/// Shared part of the tween objects: the kind, and the state Animate keeps while the tween runs.
/// </summary>
[System.Serializable]
public class BaseTweenObject {
	public TweenType tweenType;
	public string id;
	public float duration;
	public float delay;
	public Ease ease;
	/// <summary>
	/// The Transform or Material that the tween changes.
	/// </summary>
	[NonSerialized] public UnityEngine.Object target;
	/// <summary>
	/// Seconds since the tween was added, its delay included.
	/// </summary>
	[NonSerialized] public float time;
	/// <summary>
	/// Set once the delay is over and startValue has been read from the target.
	/// </summary>
	[NonSerialized] public bool started;
}
