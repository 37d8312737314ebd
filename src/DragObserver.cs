using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the camera that draws the touchable sprites and sends each client its touch, click,
/// drag, move and zoom calls. It follows the first finger that comes down; a second finger on
/// the same client zooms.
/// </summary>
public class DragObserver : MonoBehaviour, IDragObserverHitTest {

	private static DragObserver instance = null;

	public static DragObserver Instance {
		get {
			if(instance == null || Application.isEditor){
				instance = FindObjectOfType(typeof(DragObserver)) as DragObserver;
				if(instance == null){
					Debug.Log("[DragObserver] Cannot find script");
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Screen pixels a finger moves before a drag or move begins.
	/// </summary>
	public float MovePixels = 5f;
	/// <summary>
	/// Seconds of a still press after which lifting gives LongClick instead of Click.
	/// </summary>
	public float LongClickTime = 1f;

	private List<IDragObserverClient> clients = new List<IDragObserverClient>();
	private IDragObserverClient focused;
	private IDragObserverClient current;
	private Camera cam;
	private int finger = -1;
	private int zoomFinger = -1;
	private Vector2 downPos;
	private float downTime;
	private Vector3 lastPoint;
	private bool moved;
	private bool drag;

	public void AddClient(IDragObserverClient client) {
		if(!clients.Contains(client)) clients.Add(client);
	}

	/// <summary>
	/// Of the active clients whose HitTest takes the world point, the nearest to the camera.
	/// </summary>
	public IDragObserverClient HitTest(Vector3 position) {
		IDragObserverClient best = null;
		float bestDist = 0f;
		for(int i = clients.Count - 1; i >= 0; i--) {
			GameObject go = clients[i].GetGameObject();
			if(go == null) {
				clients.RemoveAt(i);
				continue;
			}
			if(!go.active || !clients[i].HitTest(position)) continue;
			float dist = Math.Abs(clients[i].GetDepth() - cam.transform.position.z);
			if(best == null || dist < bestDist) {
				best = clients[i];
				bestDist = dist;
			}
		}
		return best;
	}

	private Vector3 World(Vector2 screen) {
		return cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, Math.Abs(cam.transform.position.z)));
	}

	void Update() {
		cam = camera != null ? camera : Camera.main;
		if(cam == null) return;
		Touch[] touches = Input.touches;
		for(int i = 0; i < touches.Length; i++) {
			Touch t = touches[i];
			if(t.phase == TouchPhase.Began && (finger < 0 || current == null)) Down(t);
			else if(t.fingerId == finger) Track(t);
			else if(current != null) Zoom(t);
		}
	}

	private void Down(Touch t) {
		finger = t.fingerId;
		downPos = t.position;
		downTime = Time.time;
		lastPoint = World(t.position);
		moved = false;
		current = HitTest(lastPoint);
		if(current == null) return;
		if(focused != current) {
			if(focused != null && focused.GetGameObject() != null) focused.FocusOff();
			focused = current;
			current.FocusOn();
		}
		current.TouchDown();
	}

	private void Track(Touch t) {
		if(current == null) {
			if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) finger = -1;
			return;
		}
		if(t.phase == TouchPhase.Began) return;
		Vector3 point = World(t.position);
		if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) {
			if(!moved && (t.position - downPos).magnitude > MovePixels) {
				// Begin puts a dragged sprite under the finger; the deltas count from here.
				moved = true;
				lastPoint = point;
				drag = current.IsDraggableObject();
				if(drag) current.BeginDrag(); else current.BeginMove();
			} else if(moved && t.phase == TouchPhase.Moved) {
				Vector3 delta = point - lastPoint;
				lastPoint = point;
				if(drag) current.Dragging(delta); else current.Moving(delta);
			}
			return;
		}
		// Lifted or cancelled: the state is cleared before the calls, whose handlers may touch it.
		IDragObserverClient c = current;
		current = null;
		finger = -1;
		if(c.GetGameObject() == null) return;
		if(zoomFinger >= 0) {
			zoomFinger = -1;
			c.EndZoom();
		}
		if(moved) {
			if(!drag) c.EndMove();
			else if(t.phase == TouchPhase.Canceled) c.CancelDrag();
			else c.EndDrag();
		}
		c.TouchUp();
		if(t.phase == TouchPhase.Ended && !moved && HitTest(point) == c) {
			if(Time.time - downTime >= LongClickTime) c.LongClick(); else c.Click();
			if(t.tapCount > 1) c.DoubleClick(t.tapCount);
		}
	}

	private void Zoom(Touch t) {
		if(zoomFinger < 0) {
			if(t.phase == TouchPhase.Began && current.HitTest(World(t.position))) {
				zoomFinger = t.fingerId;
				current.BeginZoom();
			}
		} else if(t.fingerId == zoomFinger) {
			if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				zoomFinger = -1;
				current.EndZoom();
			} else if(t.phase == TouchPhase.Moved) {
				current.Zooming();
			}
		}
	}
}
