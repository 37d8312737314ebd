/*
 * Carries a Vector3 rotation target and start value, tagging itself TweenType.TweenRotation on
 * construction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TweenRotationObject : BaseTweenObject {
	public Vector3 tweenValue;
	private Vector3 _startValue;

	public TweenRotationObject() {
		tweenType = TweenType.TweenRotation;
	}

	public Vector3 startValue {
		get{return _startValue;}
		set{_startValue = value;}
	}
}
