/*
 * Carries a Vector3 position target and start value, tagging itself TweenType.TweenPosition on
 * construction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TweenPositionObject : BaseTweenObject {
	public Vector3 tweenValue;
	private Vector3 _startValue;

	public TweenPositionObject() {
		tweenType = TweenType.TweenPosition;
	}

	public Vector3 startValue {
		get{return _startValue;}
		set{_startValue = value;}
	}
}
