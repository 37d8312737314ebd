/*
 * Carries a float alpha target and start value, tagging itself TweenType.TweenAlpha on
 * construction.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject {
	public float tweenValue;
	private float _startValue;

	public TweenAlphaObject() {
		tweenType = TweenType.TweenAlpha;
	}

	public float startValue {
		get{return _startValue;}
		set{_startValue = value;}
	}
}
