/*
 * Declares the kinds of tween and the easing curves a tween can be given, plus the callback type
 * that reports a tween by its string id. gui_box passes EaseInOutBack, EaseOutBack and EaseInBack
 * to Animate's ScaleTo and MoveTo.
 */
using UnityEngine;  

public enum TweenType {
    TweenPosition,
    TweenRotation,
    TweenAlpha,
}

public enum Ease {
    Linear,
	EaseInQuad,
    EaseOutQuad,
    EaseInOutQuad,
    EaseOutInQuad,
    EaseInCubic,
    EaseOutCubic,
    EaseInOutCubic,
    EaseOutInCubic,
    EaseInQuart,
    EaseOutQuart,
    EaseInOutQuart,
    EaseOutInQuart,
    EaseInQuint,
    EaseOutQuint,
    EaseInOutQuint,
    EaseOutInQuint,
    EaseInSine,
    EaseOutSine,
    EaseInOutSine,
    EaseOutInSine,
    EaseInExpo,
    EaseOutExpo,
    EaseInOutExpo,
    EaseOutInExpo,
    EaseInCirc,
    EaseOutCirc,
    EaseInOutCirc,
    EaseOutInCirc,
    EaseInElastic,
    EaseOutElastic,
    EaseInOutElastic,
    EaseOutInElastic,
    EaseInBack,
    EaseOutBack,
    EaseInOutBack,
    EaseOutInBack,
    EaseInBounce,
    EaseOutBounce,
    EaseInOutBounce,
    EaseOutInBounce,
}

/// <summary>
/// Matches gui_box.animFinished, which branches on the id string given when each tween was started.
/// </summary>
public delegate void AnimateEventHandler(string id);
