using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the scene's tweens (moves, scales, fades) along Ease curves and reports each end by id.
/// </summary>
public class Animate : MonoBehaviour {

	private static Animate instance = null;

	public static Animate Instance {
		get {
			if(instance == null || Application.isEditor){
				instance = FindObjectOfType(typeof(Animate)) as Animate;
				if(instance == null){
					Debug.Log("[Animate] Cannot find script");
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Raised once with the tween id after the end value is set, or when a tween of another id
	/// replaces it; a tween restarted under the same id raises nothing for the old run.
	/// </summary>
	public event AnimateEventHandler Finished;

	// One list per kind; a new tween replaces the one on the same target in its list, and a replaced
	// tween of another id has ended: it reports Finished once the new tween is in place.
	private List<BaseTweenObject> moves = new List<BaseTweenObject>();
	private List<BaseTweenObject> scales = new List<BaseTweenObject>();
	private List<BaseTweenObject> alphas = new List<BaseTweenObject>();

	/// <summary>
	/// Straight move of t.position lasting 1/speed seconds.
	/// </summary>
	public void MoveTo(string id, Transform t, Vector3 to, float speed) {
		MoveTo(id, t, to, 1f / speed, 0f, Ease.Linear);
	}

	public void MoveTo(string id, Transform t, Vector3 to, float duration, float delay, Ease ease) {
		TweenPositionObject tw = new TweenPositionObject();
		tw.tweenValue = to;
		Add(moves, tw, id, t, duration, delay, ease);
	}

	public void ScaleTo(string id, Transform t, Vector3 scale, float duration, float delay, Ease ease) {
		TweenPositionObject tw = new TweenPositionObject();
		tw.tweenValue = scale;
		Add(scales, tw, id, t, duration, delay, ease);
	}

	public void AlphaTo(string id, Material material, float alpha, float duration, float delay, Ease ease) {
		TweenAlphaObject tw = new TweenAlphaObject();
		tw.tweenValue = alpha;
		Add(alphas, tw, id, material, duration, delay, ease);
	}

	private void Add(List<BaseTweenObject> list, BaseTweenObject tw, string id, UnityEngine.Object target, float duration, float delay, Ease ease) {
		tw.id = id;
		tw.target = target;
		tw.duration = duration;
		tw.delay = delay;
		tw.ease = ease;
		BaseTweenObject old = list.Find(delegate(BaseTweenObject o) { return o.target == target; });
		list.Remove(old);
		list.Add(tw);
		if(old != null && old.id != id && Finished != null) Finished(old.id);
	}

	void Update() {
		Step(moves);
		Step(scales);
		Step(alphas);
	}

	/// <summary>
	/// Works on a copy, since Finished handlers add and replace tweens.
	/// </summary>
	private void Step(List<BaseTweenObject> list) {
		foreach(BaseTweenObject tw in list.ToArray()) {
			if(!list.Contains(tw)) continue;
			if(!tw.target) {
				list.Remove(tw);
				continue;
			}
			tw.time += Time.deltaTime;
			if(tw.time < tw.delay) continue;
			float k = tw.duration > 0f ? Math.Min(1f, (tw.time - tw.delay) / tw.duration) : 1f;
			Set(list, tw, k);
			if(k >= 1f) {
				list.Remove(tw);
				if(Finished != null) Finished(tw.id);
			}
		}
	}

	/// <summary>
	/// Reads the start value on the first call, then puts the target at k (0..1) of the way.
	/// </summary>
	private void Set(List<BaseTweenObject> list, BaseTweenObject tw, float k) {
		if(tw.tweenType == TweenType.TweenAlpha) {
			TweenAlphaObject a = (TweenAlphaObject)tw;
			Material m = (Material)tw.target;
			Color c = m.color;
			if(!tw.started) a.startValue = c.a;
			c.a = k >= 1f ? a.tweenValue : a.startValue + (a.tweenValue - a.startValue) * Curve(tw.ease, k);
			m.color = c;
		} else {
			TweenPositionObject p = (TweenPositionObject)tw;
			Transform t = (Transform)tw.target;
			if(!tw.started) p.startValue = list == scales ? t.localScale : t.position;
			Vector3 v = k >= 1f ? p.tweenValue : p.startValue + (p.tweenValue - p.startValue) * Curve(tw.ease, k);
			if(list == scales) t.localScale = v; else t.position = v;
		}
		tw.started = true;
	}

	/// <summary>
	/// The ease's curve at k (0..1), from 0 to 1; Elastic and Back overshoot. OutIn runs the Out
	/// curve to the middle, then the In curve.
	/// </summary>
	private static float Curve(Ease ease, float k) {
		if(ease == Ease.Linear) return k;
		int n = (int)ease - 1;
		int kind = n / 4;
		switch(n % 4) {
			case 0: return In(kind, k, false);
			case 1: return 1f - In(kind, 1f - k, false);
			case 2: return k < 0.5f ? In(kind, 2f * k, true) / 2f : 1f - In(kind, 2f - 2f * k, true) / 2f;
			default: return k < 0.5f ? (1f - In(kind, 1f - 2f * k, false)) / 2f : 0.5f + In(kind, 2f * k - 1f, false) / 2f;
		}
	}

	/// <summary>
	/// Penner's In curves in Ease's order: Quad, Cubic, Quart, Quint, Sine, Expo, Circ, Elastic,
	/// Back, Bounce. InOut uses Penner's wider Elastic period and stronger Back.
	/// </summary>
	private static float In(int kind, float k, bool inOut) {
		switch(kind) {
			case 0: return k * k;
			case 1: return k * k * k;
			case 2: return k * k * k * k;
			case 3: return k * k * k * k * k;
			case 4: return 1f - (float)Math.Cos(k * Math.PI / 2);
			case 5: return k <= 0f ? 0f : (float)Math.Pow(2, 10 * (k - 1));
			case 6: return 1f - (float)Math.Sqrt(1 - k * k);
			case 7:
				if(k <= 0f || k >= 1f) return k;
				float p = inOut ? 0.45f : 0.3f;
				return -(float)(Math.Pow(2, 10 * (k - 1)) * Math.Sin((k - 1 - p / 4) * 2 * Math.PI / p));
			case 8:
				float s = inOut ? 1.70158f * 1.525f : 1.70158f;
				return k * k * ((s + 1f) * k - s);
			default: return 1f - OutBounce(1f - k);
		}
	}

	private static float OutBounce(float k) {
		if(k < 1f / 2.75f) return 7.5625f * k * k;
		if(k < 2f / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
		if(k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
		k -= 2.625f / 2.75f;
		return 7.5625f * k * k + 0.984375f;
	}
}
