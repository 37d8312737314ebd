/*
 * Plays frame-by-frame 2D sprite animations on a textured plane and turns pointer input from a
 * drag observer into C# events. Frame data, meaning the textures and the named events of Frames,
 * comes from AnimationContainer by AnimationName and SceneDirectory. Each Frame works out its
 * world-unit scale, anchor correction and UV rectangle once, from source pixel values. Awake
 * initializes once, then Start registers with DragObserver and may autoplay. Playback then drives
 * NextFrame through InvokeRepeating, and play-mode frame changes go through SetFrame, which writes
 * the transform and material from Position plus the frame's placement; edit-mode variants do the
 * same on the shared material.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Position holds an origin which, combined with the current frame's placement, gives the
/// transform's local position. Most setters that move the object change Position and then reapply
/// the frame rather than writing the transform directly.
/// </summary>
[AddComponentMenu("Animation2D/Animation2D")]
public class Animation2D : MonoBehaviour, IDragObserverClient
{
	/// <summary>
	/// Decides whether Clone gives the copy its own material instance (Default) or leaves it on the
	/// material it was instantiated with (TheSameMaterial).
	/// </summary>
	public enum CloneMode : uint
	{
		Default,
		TheSameMaterial
	}
	
	public enum AnimationType : uint
	{
		Normal,
		Atlas
	}
	
	/// <summary>
	/// Bits stored in AnimationEvent.Flags; the values are distinct powers of two, so they combine,
	/// e.g. 3 means loop and hide after stop.
	/// </summary>
	[Flags]
	public enum AnimationFlags
	{
		EVENT_LOOP = 1,
		EVENT_HIDE_AFTER_STOPPED = 2,
		EVENT_DONT_STOP_WAV = 4
	}
	
	/// <summary>
	/// One frame of an event, converted at construction from source pixel values to world units
	/// (0.1 unit per pixel) and UV settings, so SetFrame only copies these numbers.
	/// </summary>
	[Serializable]
	public class Frame
	{
		public int TextureIndex; // index in the Textures array
		public string Name; // name of frame
		public float Opacity;
		public float ScaleX;
		public float ScaleY;
		public float Angle;
		public float AnchorX, AnchorY; // Anchor[XY] is just a small helper
		
		public string WavName; // may be null. used in event based animations
		
		public float PositionX, PositionY; 
		public float CorrectX, CorrectY; // texture is designed to rotate around its center, but in the game rotation axis is shifted from center
		/// <summary>
		/// Raw pixel anchor in world units, without the centring and frame scale that AnchorX and
		/// AnchorY get.
		/// </summary>
		public float AncX, AncY;
		
		/// <summary>
		/// Unscaled frame size in world units; SetProgressBar sizes the bar against it.
		/// </summary>
		public Vector2 OryginalSize;
		/// <summary>
		/// Fraction of the texture the frame covers; together with TextureOffset it selects the
		/// frame's rectangle inside a larger texture.
		/// </summary>
		public Vector2 TextureScale;
		public Vector2 TextureOffset;
		/// <summary>
		/// Placement relative to Position for the case with no component angle or scale; SetFrame's
		/// fast path uses it directly.
		/// </summary>
		public Vector2 FramePos;
		
		public Frame(int textureIndex, string name, int opacity, float scaleX, float scaleY, float angle, int anchorX, int anchorY, string wavName, int positionX, int positionY, int frameWidth, int frameHeight, float oryginalWidth, float oryginalHeight, float left, float top)
		{
			TextureIndex = textureIndex;
			Name = name;
			// Opacity arrives as 0..255 and is stored as 0..1, e.g. 128 becomes about 0.502.
			Opacity = opacity / 255.0f;
			
			// Source pixels map to world units at ScreenScaleX and ScreenScaleY.
			ScaleX = (oryginalWidth * scaleX) * ScreenScaleX;
			ScaleY = (oryginalHeight * scaleY) * ScreenScaleY;
			Angle = angle;
			// Offset from the frame's centre to its anchor, scaled and in world units; y changes
			// sign because source pixel y grows downward. Example: width 64, anchorX 0 and scaleX
			// 1 give (32 - 0) * 1 * 0.1 = 3.2.
			AnchorX = ((0.5f * oryginalWidth - anchorX) * scaleX) * ScreenScaleX;
			AnchorY = ((0.5f * -oryginalHeight + anchorY) * scaleY) * ScreenScaleY;
			PositionX = positionX * ScreenScaleX;
			PositionY = positionY * ScreenScaleY;
			
			AncX = anchorX * ScreenScaleX;
			AncY = anchorY * ScreenScaleY;
	
			// Rotates the anchor offset by the frame angle. At 90 degrees cos is 0 and sin is 1,
			// so CorrectX becomes AnchorY and CorrectY becomes -AnchorX. SetFrame repeats this
			// with the component's own angle added.
			float _fRadAngle = (angle * 3.1415926f) / 180.0f;
			
			float _cosAngle = (float)Math.Cos(_fRadAngle);
			float _sinAngle = (float)Math.Sin(_fRadAngle);
	
			CorrectX = AnchorX * _cosAngle + AnchorY * _sinAngle;
			CorrectY = AnchorY * _cosAngle - AnchorX * _sinAngle;
			
			// UV rectangle of the frame inside a frameWidth by frameHeight texture. UV y starts at
			// the bottom, so top is flipped: a 64x64 frame at left 128, top 0 in a 256x256 texture
			// gives scale 0.25, offset x 0.5 and offset y 1 - 0.25 - 0 = 0.75.
			TextureScale.x = oryginalWidth / frameWidth;
			TextureScale.y = oryginalHeight / frameHeight;
			TextureOffset.x = left / frameWidth;
			TextureOffset.y = (1.0f - TextureScale.y) - top / frameHeight;
			
			OryginalSize.x = oryginalWidth * ScreenScaleX;
			OryginalSize.y = oryginalHeight * ScreenScaleY;
	
			// Placement for the unrotated, unscaled case; SetFrame adds Position and mirrors y
			// through ScreenHeight.
			FramePos.x = PositionX + CorrectX - AncX;
			FramePos.y = PositionY - CorrectY - AncY;
		}
	}
	
	/// <summary>
	/// A named sequence of frames with its rate and flags; NextFrame reads Loop and HideAfterStop
	/// when it runs past either end.
	/// </summary>
	[Serializable]
	public class AnimationEvent
	{		
		public float Fps;
		public int Flags;
		public string Name; // Event has a name, neither Frames nor Animation owns it
		
		public Frame[] Frames;
		
		/// <summary>
		/// Each of these properties tests one bit of Flags.
		/// </summary>
		public bool Loop
		{
    		get { return (Flags & (int)AnimationFlags.EVENT_LOOP) != 0; }
		}
		public bool HideAfterStop
		{
    		get { return (Flags & (int)AnimationFlags.EVENT_HIDE_AFTER_STOPPED) != 0; }
		}
		public bool DontStopWav
		{
    		get { return (Flags & (int)AnimationFlags.EVENT_DONT_STOP_WAV) != 0; }
		}
		
		/// <summary>
		/// Leaves Frames null, so code that indexes Frames needs another constructor or a later
		/// assignment.
		/// </summary>
		public AnimationEvent() 
		{
			Frames = null;
			Fps = 0;
			Flags = 0;
			Name = string.Empty;
		}
		
		public AnimationEvent(string name, float fps, int flags, Frame[] frames)
		{
			Fps = fps;
			Flags = flags;
			Frames = frames;
			Name = name;
		}
		
		/// <summary>
		/// Allocates framesNo empty slots to be filled through SetFrame; a slot left unfilled stays
		/// null.
		/// </summary>
		public AnimationEvent(string name, float fps, int flags, int framesNo)
		{
			Fps = fps;
			Flags = flags;
			Name = name;
			
			Frames = new Frame[framesNo];
		}
		
		/// <summary>
		/// idx must lie within the array made by the constructor, or the indexer throws.
		/// </summary>
		public void SetFrame(int idx, Frame frame)
		{
			Frames[idx] = frame;
		}
	}
	
	/// <summary>
	/// Raised by the On* methods below, each only when at least one handler is attached; every
	/// handler gets this component as sender.
	/// </summary>
	public event Animation2DEventHandler TouchUp;
	public event Animation2DEventHandler TouchDown;
	public event Animation2DEventHandler Click;
	public event Animation2DDoubleClickEventHandler DoubleClick;
	public event Animation2DEventHandler LongClick;
	public event Animation2DEventHandler BeginMove;
	public event Animation2DMoveDragEventHandler Moving;
	public event Animation2DEventHandler EndMove;
	public event Animation2DEventHandler BeginDrag;
	public event Animation2DMoveDragEventHandler Dragging;
	public event Animation2DEventHandler EndDrag;
	public event Animation2DEventHandler CancelDrag;
	public event Animation2DEventHandler BeginZoom;
	public event Animation2DEventHandler EndZoom;
	public event Animation2DEventHandler Zooming;
	public event Animation2DEventHandler FocusOn;
	public event Animation2DEventHandler FocusOff;
	public event Animation2DEventHandler Started;
	public event Animation2DEventHandler Finished;
	public event Animation2DEventHandler FrameChanged;
	public event Animation2DEventHandler ProgressEnd;
	
	/// <summary>
	/// Starts a drag. Unless DontMoveOnDrag is set, it records the start position for CancelDrag
	/// and moves the object under the pointer. The mouse position takes the local z as depth
	/// because ScreenToWorldPoint reads z as the distance from the camera.
	/// </summary>
	void IDragObserverClient.BeginDrag()
	{
		IsDragging = true;
		if (!DontMoveOnDrag)
		{
			BeginPos = GetAbsolutePosition();
			tempVec3.x = Input.mousePosition.x;
			tempVec3.y = Input.mousePosition.y;
			tempVec3.z = transform.localPosition.z;
			
			dragVec3 = tempVec3;
			DragPosition = Camera.main.ScreenToWorldPoint(tempVec3);
			// With CorrectDrag the object keeps its offset from the pointer instead of jumping. If
			// the object sits at (5, 3) and the pointer maps to (4, 2), DragAdd is (1, 1), and
			// every later pointer point is shifted by it. Without CorrectDrag the absolute
			// position snaps to the pointer.
			if (CorrectDrag)
			{
				DragAdd = new Vector3(BeginPos.x, BeginPos.y, 0.0f) - DragPosition;
			}
			else
			{
				DragAdd = Vector3.zero;
			}
			
			// SetAbsolutePosition reapplies the current frame, so the frame's anchor offset is
			// kept.
			SetAbsolutePosition(DragPosition.x + DragAdd.x, DragPosition.y + DragAdd.y);
		}
		OnBeginDrag();
    }

    /// <summary>
    /// Moves by the DragAdd offset chosen in BeginDrag. The Dragging event is raised even when
    /// DontMoveOnDrag is set, but only for a mouse position that differs from the last one seen.
    /// </summary>
    void IDragObserverClient.Dragging(Vector3 delta)
    {
		tempVec3.x = Input.mousePosition.x;
		tempVec3.y = Input.mousePosition.y;
		tempVec3.z = trans.localPosition.z;
		
		// ignore events send in wrong order, and avoid cloning vec3 in Equals
		if (!tempVec3.Equals(dragVec3))
		{
			if (!DontMoveOnDrag)
			{
				// Storing the latest position turns a repeat of the same mouse position into a
				// no-op.
				dragVec3 = tempVec3;
				DragPosition = Camera.main.ScreenToWorldPoint(tempVec3);
				SetAbsolutePosition(DragPosition.x + DragAdd.x, DragPosition.y + DragAdd.y);
			}
			OnDragging(delta);
		}
    }

    void IDragObserverClient.EndDrag()
    {
        IsDragging = false;
        OnEndDrag();
    }

    /// <summary>
    /// Restores the absolute position saved by BeginDrag, which undoes the drag's movement when the
    /// object was moved.
    /// </summary>
    void IDragObserverClient.CancelDrag()
    {
		IsDragging = false;
		if (!DontMoveOnDrag)
		{
        	SetAbsolutePosition(BeginPos.x, BeginPos.y);
		}
		OnCancelDrag();
    }

    void IDragObserverClient.BeginMove()
    {
        OnBeginMove();
    }

    void IDragObserverClient.Moving(Vector3 delta)
    {
        OnMoving(delta);
    }

    void IDragObserverClient.EndMove()
    {
        OnEndMove();
    }

    void IDragObserverClient.BeginZoom()
    {
        OnBeginZoom();
    }

    void IDragObserverClient.Zooming()
    {
        OnZooming();
    }

    void IDragObserverClient.EndZoom()
    {
        OnEndZoom();
    }

    void IDragObserverClient.TouchDown()
    {
        OnTouchDown();
    }

    void IDragObserverClient.TouchUp()
    {
        OnTouchUp();
    }
    
    void IDragObserverClient.Click()
    {
        OnClick();
    }
    
    void IDragObserverClient.LongClick()
    {
        OnLongClick();
    }

    void IDragObserverClient.DoubleClick(int tapCount)
    {
        OnDoubleClick(tapCount);
    }

    void IDragObserverClient.FocusOn()
    {
    	// HasFocus is updated before the event, so handlers see the new state.
    	HasFocus = true;
        OnFocusOn();
    }

    void IDragObserverClient.FocusOff()
    {
	   	HasFocus = false;
        OnFocusOff();
    }

    bool IDragObserverClient.HasFocus()
    {
        return HasFocus;
    }

    /// <summary>
    /// An inactive object never hits. Bounds are recomputed on each test and reduced to their x and
    /// y extent, so the depth of the test point is ignored.
    /// </summary>
    bool IDragObserverClient.HitTest(Vector3 position)
    {
		if (!gameObject.active)
		{
			return false;
		}
		
		RecalculateBounds();
		rcBounds.xMin = bounds.min.x;
		rcBounds.yMin = bounds.min.y;
		rcBounds.xMax = bounds.max.x;
		rcBounds.yMax = bounds.max.y;
		return rcBounds.Contains(position);
    }

    float IDragObserverClient.GetDepth()
    {
        // World z of the transform, the axis that SetFrame offsets by Priority.
        return trans.position.z;
    }

    bool IDragObserverClient.IsDraggableObject()
    {
        return IsDraggable;
    }

    GameObject IDragObserverClient.GetGameObject()
    {
        return gameObject;
    }
    
    void OnClick()
    {
		if (Click != null) {
			Click(this);
		}
    }
    
    void OnDoubleClick(int tapCount)
    {
		if (DoubleClick != null) {
			DoubleClick(this, tapCount);
		}
    }
    
    void OnLongClick()
    {
		if (LongClick != null) {
			LongClick(this);
		}
    }
    
    void OnTouchUp()
    {
		if (TouchUp != null) {
			TouchUp(this);
		}
    }

    void OnTouchDown()
    {
		if (TouchDown != null) {
			TouchDown(this);
		}
    }

    void OnEndZoom()
    {
		if (EndZoom != null) {
			EndZoom(this);
		}    
    }

    void OnZooming()
    {
		if (Zooming != null) {
			Zooming(this);
		}    
    }

    void OnBeginZoom()
    {
		if (BeginZoom != null) {
			BeginZoom(this);
		}    
    }

    void OnEndMove()
    {
		if (EndMove != null) {
			EndMove(this);
		}    
    }

    void OnMoving(Vector3 delta)
    {
		if (Moving != null) {
			Moving(this, delta);
		}    
    }

    void OnBeginMove()
    {
		if (BeginMove != null) {
			BeginMove(this);
		}    
    }

    /// <summary>
    /// These raisers are public, so other code can fire the drag and lifecycle events without going
    /// through the drag observer.
    /// </summary>
    public void OnBeginDrag()
    {
		if (BeginDrag != null) {
			BeginDrag(this);
		}    
    }

    public void OnDragging(Vector3 delta)
    {
		if (Dragging != null) {
			Dragging(this, delta);
		}    
    }

    public void OnEndDrag()
    {
		if (EndDrag != null) {
			EndDrag(this);
		}    
    }

    public void OnCancelDrag()
    {
		if (CancelDrag != null) {
			CancelDrag(this);
		}    
    }

    public void OnFocusOn()
    {
		if (FocusOn != null) {
			FocusOn(this);
		}    
    }
    
    public void OnFocusOff()
    {
		if (FocusOff != null) {
			FocusOff(this);
		}    
    }

    public void OnStarted()
    {
		if (Started != null) {
			Started(this);
		}    
    }

    public void OnFinished()
    {
		if (Finished != null) {
			Finished(this);
		}    
    }

    public void OnFrameChanged()
    {
		if (FrameChanged != null) {
			FrameChanged(this);
		}    
    }
    
    public void OnProgressEnd()
    {
		if (ProgressEnd != null) {
			ProgressEnd(this);
		}
    }

	/// <summary>
	/// Reference screen in world units. y positions are mirrored about ScreenHeight (32), so source
	/// y, which grows downward, maps to Unity's upward y. ScreenScale turns one source pixel into
	/// 0.1 world units.
	/// </summary>
	public const float ScreenWidth = 48.0f;
	public const float ScreenHeight = 32.0f;
	public const float ScreenScaleX = 0.1f;
	public const float ScreenScaleY = 0.1f;
    	
	/// <summary>
	/// Key pair passed to AnimationContainer.FindAnimation to load Events and Textures.
	/// </summary>
	public string AnimationName;
	public string SceneDirectory;
	
	/// <summary>
	/// Not serialized, so after each load or instantiation they are reloaded from the container by
	/// Initialize_Internal, SetupEvents or SetFrameInEdit.
	/// </summary>
	[NonSerialized]
	public Texture[] Textures;
	[NonSerialized]
	public AnimationEvent[] Events;
	[NonSerialized]
	public AnimationEvent CurrentEvent;
	/// <summary>
	/// Index into CurrentEvent.Frames; most setters index with it unchecked, so it must stay in
	/// range.
	/// </summary>
	public int CurrentFrame;
	
	/// <summary>
	/// NextFrame uses it for the step direction, and Play() uses it for the start frame.
	/// </summary>
	public bool Forward; // true if going forward, else backward
	
	/// <summary>
	/// Added to Position.z whenever SetFrame writes the transform, offsetting this animation's
	/// depth.
	/// </summary>
	public float Priority;
	
	/// <summary>
	/// Component-wide multipliers on top of each frame. Any angle other than 0 or scale other than
	/// 1 sends SetFrame down the path that rotates the anchor again.
	/// </summary>
	public float ScaleX;
	public float ScaleY;
	public float Angle;
	/// <summary>
	/// Multiplied with each frame's opacity to give the material alpha.
	/// </summary>
	public float Opacity;
	
	/// <summary>
	/// Event and frame applied at initialization. If the event is not found, initialization falls
	/// back to frame 0 of the first event and writes those values back here.
	/// </summary>
	public string StartEventName;
	public int StartFrame;
	public bool Autoplay;
	public bool Shared;
	
	/// <summary>
	/// Makes Initialize mark the component initialized without loading anything; ForceInitialize
	/// ignores this flag.
	/// </summary>
	public bool ForbidInitialize;
	
	/// <summary>
	/// Origin of the animation in the parent's space. The transform lands at Position plus the
	/// frame's placement, with y mirrored through ScreenHeight.
	/// </summary>
	[NonSerialized]
	public Vector3 Position;
	public bool Interactive;
	public bool CorrectDrag;
	public bool IsDraggable;
	public bool DontMoveOnDrag;
	public bool IsBoxCollider;
	/// <summary>
	/// Used by RecalculateBounds instead of the renderer bounds when IsBoxCollider is set; both are
	/// scaled by the transform's local scale.
	/// </summary>
	public Vector3 ColliderSize;
	public Vector3 ColliderPos; // pos is added to center
	public bool IsDragging;
	public bool HasFocus;

	/// <summary>
	/// Cached references filled by initialization and by the edit-mode methods; in play mode mat is
	/// the per-instance material.
	/// </summary>
	public Transform trans;
	public Material mat;
	public Renderer ren;
	private bool isPaused;
    private bool initialized;
    internal bool WasPlaying;
    internal bool WasHidden;

	public bool IsPaused
	{
		get { return isPaused; }
	}
	
	/// <summary>
	/// Reading returns ScaleX only, and setting writes both axes; neither reapplies the current
	/// frame.
	/// </summary>
	public float Scale
	{
		get { return ScaleX; }
		set { ScaleX = value; ScaleY = value; }
	}
	
	/// <summary>
	/// An empty list leaves Textures unchanged; otherwise every element must be a Texture, or
	/// ToArray throws.
	/// </summary>
	public void SetTextures(ref ArrayList Texs)
	{
		if (Texs.Count == 0)
		{
			return;
		}
		
		
		Textures = (Texture[])Texs.ToArray(typeof(Texture));
	}
	
	/// <summary>
	/// Besides replacing Events, it selects the first event as current without touching
	/// CurrentFrame or the transform.
	/// </summary>
	public void SetEvents(ref ArrayList Evts)
	{
		if (Evts.Count == 0)
		{
			return;
		}
		
		Events = (AnimationEvent[])Evts.ToArray(typeof(AnimationEvent));
		CurrentEvent = Events[0];
	}
	
	void Awake()
	{
		// Awake runs before Start, so frame data and the first frame are in place before Start may
		// call Play.
		Initialize();
	}
	
	// Use this for initialization
	void Start()
    {	
        // Registration happens only if Interactive is set when Start runs; changing it later does
        // not register or unregister.
        if (Interactive)
        {
            DragObserver.Instance.AddClient(this);
        }
		
		if (Autoplay) Play(); 	// Gets called AFTER Awake	
    }
    
    /// <summary>
    /// Runs at most once per instance. With ForbidInitialize set it still marks the instance
    /// initialized, so a later Initialize does nothing and only ForceInitialize loads the data.
    /// </summary>
    public void Initialize()
    {
    	if (!initialized) 
		{
    		if (!ForbidInitialize) Initialize_Internal();
    		initialized = true;
    	}
    }

	public void ForceInitialize()
	{
		Initialize_Internal();
		initialized = true;
	}

    /// <summary>
    /// Loads frame data, caches transform, renderer and material, then applies the start frame.
    /// Position is derived back from where the transform already sits, so the object stays put.
    /// With the transform at local (10, 20) and FramePos (3, 5), Position becomes (7, 20 - (32 -
    /// 5)) = (7, -7), and SetFrame puts it back at (7 + 3, -7 + 32 - 5) = (10, 20).
    /// </summary>
    public void Initialize_Internal()
    {
		AnimationContainer.Animation2DEventFrameInfo res = AnimationContainer.Instance.FindAnimation(AnimationName, SceneDirectory);
		if (res == null)
		{
			Debug.Log("[Animation2D] GameObject " + gameObject.name + " cannot be found ( " + AnimationName + ", " + SceneDirectory + " ) ");
			return;
		}
		
				
		Events = res.Events;
		Textures = res.Textures;
    	
    	if (trans == null) trans = gameObject.transform;
    	if (ren == null) ren = gameObject.renderer;
    	
    	// A running game, in a player or in the editor's play mode, gets a per-instance material copy
    	// so that colour and UV changes do not leak to other objects. In edit mode the shared asset is
    	// edited instead.
    	if (Application.isPlaying)
		{
			mat = ren.material;
		}
		else
		{
			mat = ren.sharedMaterial;
		}
		

    	IsDragging = false;
		
		// StartFrame is not range-checked; it must be a valid index into the start event's frames.
		CurrentFrame = StartFrame;
		CurrentEvent = FindEvent(StartEventName);

        // Fallback when StartEventName matches no event: Events must then hold at least one event
        // with at least one frame. After this block CurrentEvent is set, so the next block runs
        // too and applies the frame again.
        if (CurrentEvent == null)
		{
		    CurrentEvent = Events[0];
		    CurrentFrame = 0;
			
			Frame frame = CurrentEvent.Frames[CurrentFrame];
			Position = new Vector3(
				transform.localPosition.x - frame.FramePos.x,
				transform.localPosition.y - (ScreenHeight - frame.FramePos.y),
				transform.localPosition.z);
			
			StartEventName = CurrentEvent.Name;
			StartFrame = CurrentFrame;
			
			if (Application.isPlaying)
			{
			    SetFrame(CurrentEvent.Name, CurrentFrame, false);
			}
			else
			{
			    SetFrameInEdit(frame);
			}
		}
		
		if (CurrentEvent != null)
		{
			Frame frame = CurrentEvent.Frames[CurrentFrame];
			if (Application.isPlaying)
			{
				Position = new Vector3(
					transform.localPosition.x - frame.FramePos.x,
					transform.localPosition.y - (ScreenHeight - frame.FramePos.y),
					transform.localPosition.z);

				SetFrame();
			}
			else
			{
				Position = new Vector3(
				transform.localPosition.x - frame.FramePos.x,
				transform.localPosition.y - (ScreenHeight - frame.FramePos.y),
				transform.localPosition.z);
				
				SetFrameInEdit(frame);
			}
		}
    }
    
    /// <summary>
    /// Fetches Events and Textures only when either is missing. Returns false when the container
    /// has no entry, without touching the transform.
    /// </summary>
    public bool SetupEvents()
    {
    	if ((Events != null) && (Textures != null)) 
		{
			return true;
		}
    	
		AnimationContainer.Animation2DEventFrameInfo res = AnimationContainer.Instance.FindAnimation(AnimationName, SceneDirectory);
		if (res == null)
		{
			Debug.Log("[Animation2D] GameObject " + gameObject.name + " cannot be found ( " + AnimationName + ", " + SceneDirectory + " ) ");
			return false;
		}
		
				
		Events = res.Events;
		Textures = res.Textures;
		
		return true;
    }
    
    /// <summary>
    /// Reapplies the start frame through the edit-mode path. Only the fallback case recomputes
    /// Position from the transform; the normal case keeps the current Position.
    /// </summary>
    public void InitializeAfterReset()
    {
		CurrentFrame = StartFrame;
		CurrentEvent = FindEvent(StartEventName);

        if (CurrentEvent == null)
		{
		    CurrentEvent = Events[0];
		    CurrentFrame = 0;
			
			Frame frame = CurrentEvent.Frames[CurrentFrame];
			Position = new Vector3(
				transform.localPosition.x - frame.FramePos.x,
				transform.localPosition.y - (ScreenHeight - frame.FramePos.y),
				transform.localPosition.z);
			SetFrameInEdit(frame);
			StartEventName = CurrentEvent.Name;
			StartFrame = CurrentFrame;
		}
		else
		{
			Frame frame = CurrentEvent.Frames[CurrentFrame];
			SetFrameInEdit(frame);
		}
    }



    /// <summary>
    /// Stops running playback without raising Finished and clamps startFrame into range (10 with 4
    /// frames becomes 3). It shows that frame with FrameChanged, raises Started, then schedules
    /// NextFrame every 1/Fps seconds, starting after one interval. Fps must be positive for a
    /// finite interval.
    /// </summary>
    public void Play(int startFrame)
  	{
		if (Playing)
		{
			Stop(false);
		}


		CurrentFrame = startFrame;
		if (CurrentFrame < 0)
		{
			CurrentFrame = 0;
		}
		if (CurrentFrame >= CurrentEvent.Frames.Length)
		{
			CurrentFrame = CurrentEvent.Frames.Length - 1;
		}
		
		Frame frame = CurrentEvent.Frames[CurrentFrame];
		SetFrame(frame, true);
		OnStarted();

		InvokeRepeating("NextFrame", 1.0f / CurrentEvent.Fps, 1.0f / CurrentEvent.Fps);
    }
    
    public void Play()
    {
    	// Starts at the first frame when Forward is set, otherwise at the last, so a run covers
    	// the whole event in that direction.
    	int startIndex = Forward ? 0 : (CurrentEvent.Frames.Length - 1);
		Play(startIndex);
    }
    
    /// <summary>
    /// An empty name picks the first event. Matching here takes the first event with that name,
    /// while FindEvent returns the last. An unknown name stops playback and leaves CurrentEvent
    /// null. The CurrentFrame reset is overridden by Play(), which picks the start from Forward.
    /// </summary>
    public void Play(string eventName)
    {
    	if (Playing) Stop(false);
    	
		if (StringHelper.IsNullOrEmpty(eventName)) 
		{
			if (Events.Length == 0) return;
			CurrentEvent = Events[0];
		}
		else
		{
			CurrentEvent = null;
			for (int i = 0; i < Events.Length; i++)
			{
				if (Events[i].Name.Equals(eventName))
				{
					CurrentEvent = Events[i];
					break;
				}
			}
			if (CurrentEvent == null) return;
		}
    	CurrentFrame = 0;
    	Play();
    }
  
	public void Stop()
  	{
  		Stop(true);
	}
  
  	/// <summary>
  	/// CancelInvoke cancels every pending Invoke on this component, which ends playback because
  	/// Playing reports IsInvoking.
  	/// </summary>
  	public void Stop(bool SendSignal)
  	{
		CancelInvoke();
		if (SendSignal)
		{
			OnFinished();
		}
  	}

	/// <summary>
	/// Restarts the NextFrame timer at the new rate without changing CurrentEvent.Fps, so a later
	/// Play uses the event's own rate again. The next frame comes one new interval from now.
	/// </summary>
	public void AdjustFps(float newFPS)
  	{
		CancelInvoke();
  		InvokeRepeating("NextFrame", 1.0f / newFPS, 1.0f / newFPS);
  	}
  
	public void SetFrame(string frameName)
  	{
  		SetFrame(frameName, true);
  	}
    
    /// <summary>
    /// Looks the name up in the current event only; an unknown name logs and leaves the object
    /// unchanged.
    /// </summary>
    public void SetFrame(string frameName, bool SendSignal)
    {
		Frame frame = FindFrame(CurrentEvent, frameName);
		if (frame != null)
		{
			SetFrame(frame, SendSignal);
		}
		else
		{ 
			Debug.Log("FRAME " + frameName + " is NULL!");
		}
    }

  	/// <summary>
  	/// EventName must exist: FindEvent returns null for an unknown name, and the index that follows
  	/// then fails. CurrentEvent and CurrentFrame are both replaced.
  	/// </summary>
  	public void SetFrame(string EventName, int frame, bool SendSignal)
  	{
		CurrentEvent = FindEvent(EventName);
		CurrentFrame = frame;
		SetFrame(CurrentEvent.Frames[CurrentFrame], SendSignal);
  	}

  	public void SetFrame(int frame)  /* API ONLY */
  	{
    	CurrentFrame = frame;
    	SetFrame(CurrentEvent.Frames[CurrentFrame], true);
  	}
  	
  	public void SetFrame(int frame, bool SendSignal)
  	{
    	CurrentFrame = frame;
    	SetFrame(CurrentEvent.Frames[CurrentFrame], SendSignal);
  	}

  	public void SetFrame()
  	{
    	SetFrame(CurrentEvent.Frames[CurrentFrame], false);
  	}

  	/// <summary>
  	/// Writes transform, texture and material for the frame. With no component angle and no scale,
  	/// the stored FramePos is used; otherwise the anchor is rotated by the summed angle and scaled
  	/// here. Both paths agree in the plain case: with Angle 0 and scale 1, _x and _y equal CorrectX
  	/// and CorrectY, so the rotated path also yields FramePos.
  	/// </summary>
  	public void SetFrame(Frame frame, bool SendSignal)
  	{
		if (Angle != 0 || ScaleX != 1.0f || ScaleY != 1.0f)
		{
			float fAngle = frame.Angle + Angle;
			float _fRadAngle = (fAngle * 3.1415926f) / 180.0f;
			float _cosAngle = (float)Math.Cos(_fRadAngle);
			float _sinAngle = (float)Math.Sin(_fRadAngle);
			
			float ax = frame.AnchorX * ScaleX;
			float ay = frame.AnchorY * ScaleY;
			
			float _x = ax * _cosAngle + ay * _sinAngle;
			float _y = ay * _cosAngle - ax * _sinAngle;
			
			// The texture is swapped only for an index inside Textures that holds a non-null
			// texture different from the current one; otherwise the old texture stays.
			if (frame.TextureIndex < Textures.Length)
			{
				if (mat.mainTexture != Textures[frame.TextureIndex] && (Textures[frame.TextureIndex] != null))
				{
	    			mat.mainTexture = Textures[frame.TextureIndex];	
				}
			}

	    	// y is mirrored through ScreenHeight, and z is Position.z plus Priority.
	    	tempVec3.x = Position.x + (frame.PositionX + _x - frame.AncX);
	    	tempVec3.y = Position.y + ScreenHeight - (frame.PositionY - _y - frame.AncY);
	    	tempVec3.z = Position.z + Priority;
			trans.localPosition = tempVec3;
			
			tempVec3.x = trans.localEulerAngles.x;
	    	tempVec3.y = trans.localEulerAngles.y;
	    	tempVec3.z = fAngle;
			trans.localEulerAngles = tempVec3;
			
	    	// The frame scale already holds the sprite size in world units; the component's scale
	    	// multiplies it.
	    	tempVec3.x = frame.ScaleX * ScaleX;
	    	tempVec3.y = frame.ScaleY * ScaleY;
	    	tempVec3.z = trans.localScale.z;
			trans.localScale = tempVec3;
			
			// Only alpha changes and the colour is kept: frame opacity 0.5 with component Opacity
			// 0.8 gives alpha 0.4.
			tempColor.r = mat.color.r;
	    	tempColor.g = mat.color.g;
	    	tempColor.b = mat.color.b;
			tempColor.a = (frame.Opacity * Opacity);
			mat.color = tempColor;
			
	    	mat.mainTextureOffset = frame.TextureOffset;
	    	mat.mainTextureScale = frame.TextureScale;
		}
		else
		{
			if (frame.TextureIndex < Textures.Length)
			{
				if (mat.mainTexture != Textures[frame.TextureIndex] && (Textures[frame.TextureIndex] != null))
				{
		    		mat.mainTexture = Textures[frame.TextureIndex];	
				}
			}
			tempVec3.x = Position.x + frame.FramePos.x;
	    	tempVec3.y = Position.y + ScreenHeight - frame.FramePos.y;
	    	tempVec3.z = Position.z + Priority;
			trans.localPosition = tempVec3;
			
			tempVec3.x = trans.localEulerAngles.x;
	    	tempVec3.y = trans.localEulerAngles.y;
	    	tempVec3.z = frame.Angle;
			trans.localEulerAngles = tempVec3;
			
			tempVec3.x = frame.ScaleX;
	    	tempVec3.y = frame.ScaleY;
	    	tempVec3.z = trans.localScale.z;
			trans.localScale = tempVec3;
			
			tempColor.r = mat.color.r;
	    	tempColor.g = mat.color.g;
	    	tempColor.b = mat.color.b;
			tempColor.a = (frame.Opacity * Opacity);
			mat.color = tempColor;

	    	mat.mainTextureOffset = frame.TextureOffset;
	    	mat.mainTextureScale = frame.TextureScale;
		}
        if (SendSignal)
        {
            OnFrameChanged();
        }
  	}

  	// Used only for atlas based animations, use with caution for now
  	public void SetFrameUV(int frame)  /* API ONLY */
  	{
    	CurrentFrame = frame;
    	SetFrameUV(CurrentEvent.Frames[CurrentFrame]);
  	}
  	public void SetFrameUV(Frame frame)
  	{	
    	// Changes only which part of the texture is shown; transform, colour and texture stay as
    	// they are.
    	mat.mainTextureOffset = frame.TextureOffset;
    	mat.mainTextureScale = frame.TextureScale;
	}
    
    public void SetOpacity(int opacity)  /* API ONLY */
    {
    	// Turns 0..255 into 0..1; the new value shows on the next frame applied, not at once.
    	Opacity = opacity / 255.0f;
    }
    
  	public void SetFrameInEdit()
  	{
  		SetFrameInEdit(false);
  	}
  	
  	/// <summary>
  	/// Applies the start event's start frame to the shared material, loading frame data first when
  	/// missing. Without keepPosition, Position is reset to zero, which moves the object to the
  	/// frame's own placement. The local rotation is set to 180 degrees about y before the frame
  	/// angle is written.
  	/// </summary>
  	public void SetFrameInEdit(bool keepPosition)
  	{
  		ren = gameObject.renderer;
  		mat = ren.sharedMaterial;
  		trans = gameObject.transform;
  		
    	// because it may be called FIRST!!!
    	// WARNING: This method may DIRAstICALLY change Position
    	if (Events == null || Textures == null)
    	{
			AnimationContainer.Animation2DEventFrameInfo res = AnimationContainer.Instance.FindAnimation(AnimationName, SceneDirectory);
			if (res == null)
			{
				Debug.Log("[Animation2D] " + gameObject.name + " cannot find container for " + AnimationName);
				return;
			}
			
			Events = res.Events;
			Textures = res.Textures;
    	}
		
    	AnimationEvent evt = FindEvent(StartEventName);
    	if (evt == null)
    	{
			Debug.Log("[Animation2D] Cannot find event " + StartEventName);
			return;
		}
    	
    	// The sprite is turned to face the camera and, unless keepPosition is set, placed at origin.
    	if (evt.Frames != null && evt.Frames.Length > StartFrame)
    	{
			if (!keepPosition) Position = new Vector3(0, 0, 0);
			transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));  // rotate to face camera
    		SetFrameInEdit(evt.Frames[StartFrame]);
	    }
	    else
    	{
			Debug.Log("[Animation2D] Cannot find starting frame");
		}
    }
    
    /// <summary>
    /// Edit-mode form of SetFrame on the shared material. frame.TextureIndex must lie within
    /// Textures. Depth keeps the current local z instead of Position.z plus Priority, and scale
    /// comes from the frame alone, even in the rotated branch.
    /// </summary>
    public void SetFrameInEdit(Frame frame)
    {
  		ren = gameObject.renderer;
  		mat = ren.sharedMaterial;
  		trans = gameObject.transform;

    	if (Angle != 0 || ScaleX != 1.0f || ScaleY != 1.0f)
		{
			float fAngle = frame.Angle + Angle;
			float _fRadAngle = (fAngle * 3.1415926f) / 180.0f;
			float _cosAngle = (float)Math.Cos(_fRadAngle);
			float _sinAngle = (float)Math.Sin(_fRadAngle);
			
			float ax = frame.AnchorX * ScaleX;
			float ay = frame.AnchorY * ScaleY;
			
			float _x = ax * _cosAngle + ay * _sinAngle;
			float _y = ay * _cosAngle - ax * _sinAngle;

			if (mat.mainTexture != Textures[frame.TextureIndex])
			{
    			mat.mainTexture = Textures[frame.TextureIndex];	
			}
	    	tempVec3.x = Position.x + (frame.PositionX + _x - frame.AncX);
	    	tempVec3.y = Position.y + ScreenHeight - (frame.PositionY - _y - frame.AncY);
	    	tempVec3.z = transform.localPosition.z;
			trans.localPosition = tempVec3;
			
			tempVec3.x = trans.localEulerAngles.x;
	    	tempVec3.y = trans.localEulerAngles.y;
	    	tempVec3.z = fAngle;
			trans.localEulerAngles = tempVec3;
			
	    	tempVec3.x = frame.ScaleX;
	    	tempVec3.y = frame.ScaleY;
	    	tempVec3.z = trans.localScale.z;
			trans.localScale = tempVec3;
			
			tempColor.r = mat.color.r;
	    	tempColor.g = mat.color.g;
	    	tempColor.b = mat.color.b;
			tempColor.a = (frame.Opacity * Opacity);
			mat.color = tempColor;

	    	mat.mainTextureOffset = frame.TextureOffset;
	    	mat.mainTextureScale = frame.TextureScale;
		}
		else 
		{
			if (mat.mainTexture != Textures[frame.TextureIndex])
			{
	    		mat.mainTexture = Textures[frame.TextureIndex];	
			}

			tempVec3.x = Position.x + frame.FramePos.x;
	    	tempVec3.y = Position.y + ScreenHeight - frame.FramePos.y;
	    	tempVec3.z = transform.localPosition.z;
			trans.localPosition = tempVec3;
			
			tempVec3.x = trans.localEulerAngles.x;
	    	tempVec3.y = trans.localEulerAngles.y;
	    	tempVec3.z = frame.Angle;
			trans.localEulerAngles = tempVec3;
			
			tempVec3.x = frame.ScaleX;
	    	tempVec3.y = frame.ScaleY;
	    	tempVec3.z = trans.localScale.z;
			trans.localScale = tempVec3;
			
			tempColor.r = mat.color.r;
	    	tempColor.g = mat.color.g;
	    	tempColor.b = mat.color.b;
			tempColor.a = (frame.Opacity * Opacity);
			mat.color = tempColor;
			
	    	mat.mainTextureOffset = frame.TextureOffset;
	    	mat.mainTextureScale = frame.TextureScale;
		}
    }

// --------------------------------------------------------------------
// -------------------- SET POSITION 2D -------------------------------
// --------------------------------------------------------------------

  	public void SetAbsolutePositionInEdit(float x, float y)
  	{
		Frame frame;
    		
    	frame = CurrentEvent.Frames[CurrentFrame];
    	
    	// Solves the GetAbsolutePosition formula for Position. The absolute point is Position plus
    	// the frame position minus its raw anchor, with y mirrored, so a later GetAbsolutePosition
    	// returns (x, y).
    	Position.x = x - frame.PositionX + frame.AncX;
		Position.y = y + frame.PositionY - frame.AncY - ScreenHeight;
		SetFrameInEdit(frame);
	}

	public void SetAbsolutePositionInEdit(Vector2 vec)
	{
		SetAbsolutePositionInEdit(vec.x, vec.y);
	}

  	public Vector2 GetAbsolutePositionInEdit()
  	{
		// Besides returning a value, it resets CurrentEvent and CurrentFrame to the start values,
		// falling back to frame 0 of the first event. It also recomputes Position from the
		// transform, as Initialize_Internal does.
		CurrentFrame = StartFrame;
		CurrentEvent = FindEvent(StartEventName);
		Frame frame = null;
		
        if (CurrentEvent == null)
		{
		    CurrentEvent = Events[0];
		    CurrentFrame = 0;
			
			StartEventName = CurrentEvent.Name;
			StartFrame = CurrentFrame;
		}
		
		frame = CurrentEvent.Frames[CurrentFrame];
		Position = new Vector3(
			transform.localPosition.x - frame.FramePos.x,
			transform.localPosition.y - (ScreenHeight - frame.FramePos.y),
			transform.localPosition.z);

			
		// The absolute point leaves out the rotated anchor correction: Position plus frame
		// position minus raw anchor, with y mirrored.
		return new Vector2(Position.x + frame.PositionX - frame.AncX,
							Position.y + ScreenHeight - frame.PositionY + frame.AncY);
  	}

	/// <summary>
	/// Applies a frame to any GameObject that has a renderer and a shared material, as if Position
	/// were zero. It always takes the rotated path, multiplies the given scale in, keeps the
	/// object's local z and forces the y rotation to 180. Textures must contain frame.TextureIndex.
	/// </summary>
	public static void SetUVFrame(GameObject go, Frame frame, Texture[] Textures, float Angle, float ScaleX, float ScaleY, float Opacity)
  	{		
    	if (go == null) return;
    	
    	Vector3 tempVec3;
    	Color tempColor;
    	Renderer ren = go.renderer;
    	Material mat = ren != null ? ren.sharedMaterial : null;
    	Transform trans = go.transform;
  		
    	if (ren == null || mat == null || trans == null) return;

		Vector3 Position = Vector3.zero;
		float fAngle = frame.Angle + Angle;
		float _fRadAngle = (fAngle * 3.1415926f) / 180.0f;
		float _cosAngle = (float)Math.Cos(_fRadAngle);
		float _sinAngle = (float)Math.Sin(_fRadAngle);
		
		float ax = frame.AnchorX * ScaleX;
		float ay = frame.AnchorY * ScaleY;
		
		float _x = ax * _cosAngle + ay * _sinAngle;
		float _y = ay * _cosAngle - ax * _sinAngle;

		if (mat.mainTexture != Textures[frame.TextureIndex])
		{
    		mat.mainTexture = Textures[frame.TextureIndex];	
		}
    	tempVec3.x = Position.x + (frame.PositionX + _x - frame.AncX);
    	tempVec3.y = Position.y + ScreenHeight - (frame.PositionY - _y - frame.AncY);
    	tempVec3.z = trans.localPosition.z;
		trans.localPosition = tempVec3;
		
		tempVec3.x = trans.localEulerAngles.x;
    	tempVec3.y = 180; // because all plane placed by default points to camera. rotate to 180 to face camera
    	tempVec3.z = fAngle;
		trans.localEulerAngles = tempVec3;
		
    	tempVec3.x = frame.ScaleX * ScaleX;
    	tempVec3.y = frame.ScaleY * ScaleY;
    	tempVec3.z = trans.localScale.z;
		trans.localScale = tempVec3;
		
		tempColor.r = mat.color.r;
    	tempColor.g = mat.color.g;
    	tempColor.b = mat.color.b;
		tempColor.a = (frame.Opacity * Opacity);
		mat.color = tempColor;
		
    	mat.mainTextureOffset = frame.TextureOffset;
    	mat.mainTextureScale = frame.TextureScale;
  	}
  	
    public void NextFrame()
    {
    
		// Timer callback from InvokeRepeating. Past the last frame, or before the first when going
		// backward, a looping event wraps and raises Finished on every wrap while playback
		// continues. A non-looping event stays on its end frame, stops the timer, hides if flagged
		// and raises Finished. With 3 frames, forward and looping, the frames shown run 1, 2, 0,
		// 1, and Finished fires at the switch to 0.
		if (Forward)
		{
			if (++CurrentFrame >= CurrentEvent.Frames.Length)
			{
				if (CurrentEvent.Loop)
				{
		    		CurrentFrame = 0;

		    		SetFrame(CurrentEvent.Frames[CurrentFrame], true);
		    		OnFinished();
				}
				else
				{
		    		// The end frame is already on screen, so it is not applied again.
		    		CurrentFrame = CurrentEvent.Frames.Length - 1;
		    		CancelInvoke();
		    		if (CurrentEvent.HideAfterStop)
		    		{
		    			Hide();
		    		}
		    		OnFinished();
				}
	    	}
	    	else
	    	{
		    	SetFrame(CurrentEvent.Frames[CurrentFrame], true);
	    	}
    	}
    	else
    	{
			if (--CurrentFrame < 0)
			{
				if (CurrentEvent.Loop)
				{
		    		CurrentFrame = CurrentEvent.Frames.Length - 1;

		    		SetFrame(CurrentEvent.Frames[CurrentFrame], true);
		    		OnFinished();
				}
				else
				{
		    		CurrentFrame = 0;
		    		CancelInvoke();
		    		if (CurrentEvent.HideAfterStop)
		    		{
		    			Hide();
		    		}
		    		OnFinished();
				}
	    	}
	    	else
	    	{
	    		SetFrame(CurrentEvent.Frames[CurrentFrame], true);
	    	}
    	}
  	}
  
  	public bool Playing
  	{
    	get
    	{
			// True while any Invoke is pending on this component, not only NextFrame.
			return (IsInvoking());
    	}
  	}
  
  	public void SetAbsolutePosition(float x, float y)
  	{
    	Frame frame;
    		
    	frame = CurrentEvent.Frames[CurrentFrame];
    	
    	// Example: with frame PositionX 4 and AncX 1, x 10 gives Position.x 7, and
    	// GetAbsolutePosition then returns 7 + 4 - 1 = 10. The frame is reapplied at once.
    	Position.x = x - frame.PositionX + frame.AncX;
		Position.y = y + frame.PositionY - frame.AncY - ScreenHeight;
		SetFrame();
  	}

	public void SetAbsolutePosition(Vector3 vec)
	{
		SetAbsolutePosition(vec.x, vec.y);
	}

	public void SetAbsolutePosition(Vector2 vec)
	{
		SetAbsolutePosition(vec.x, vec.y);
	}

	public void SetAbsolutePositionUV(float x, float y)
	{
		Frame frame;
    		
    	frame = CurrentEvent.Frames[CurrentFrame];
    	
    	// Updates Position only; the object does not move until a frame is applied.
    	Position.x = x - frame.PositionX + frame.AncX;
		Position.y = y + frame.PositionY - frame.AncY - ScreenHeight;
	}

	public void SetAbsolutePositionUV(Vector2 vec)
	{
		SetAbsolutePositionUV(vec.x, vec.y);
	}

	/// <summary>
	/// Reused return buffer; callers get a copy because Vector2 is a struct.
	/// </summary>
	private Vector2 tempAbsVec;

	public Vector2 GetAbsolutePosition()
	{

		Frame frame = CurrentEvent.Frames[CurrentFrame];
		tempAbsVec.x = Position.x + frame.PositionX - frame.AncX;
		tempAbsVec.y = Position.y + ScreenHeight - frame.PositionY + frame.AncY;
		return tempAbsVec;
	}
	
	public float GetAbsolutePositionX()
	{
		return GetAbsolutePosition().x;
	}
	
	public float GetAbsolutePositionY()
	{
		return GetAbsolutePosition().y;
	}

  	public void ResetPosition()
  	{
		// Places the object at frame 0 of the first event with Position zero and makes that the
		// start. The local position set here equals the FramePos mapping, and SetFrameInEdit then
		// rewrites it, keeping this z. The other branch reuses the stored start event and frame.
		Position = Vector3.zero;
		if (Events.Length > 0 && Events[0].Frames.Length > 0)
		{
			Frame frame = Events[0].Frames[0];
			transform.localPosition = new Vector3(frame.PositionX + frame.CorrectX - frame.AncX,
							ScreenHeight - (frame.PositionY - frame.CorrectY - frame.AncY),
							Position.z + Priority);
			SetFrameInEdit(frame);
			StartEventName = Events[0].Name;
			StartFrame = 0;
		}
		else
		{
			Frame frame = FindEvent(StartEventName).Frames[StartFrame];
			transform.localPosition = new Vector3(frame.PositionX + frame.CorrectX - frame.AncX,
							ScreenHeight - (frame.PositionY - frame.CorrectY - frame.AncY),
							Position.z + Priority);
			SetFrameInEdit(frame);
		}
  	}
  
  // doesnt use Dictionary because Dictionary is much slower because must compute hashcode and do a lot of other stuff for small arrays (>10 frames)
  // also wont use Dictionary<string, Frame> because:
  //1.  indexer does same thing on array as proposed writing
  //2.  string comparing wont improve performance since don't know eventname by frame index
  // can use Dictionary<Frame, Frame> instead, but ok its too much
	public AnimationEvent FindEvent(string eventName)
  	{
		// Scans every event and keeps the last name match, so with duplicate names the later event
		// wins. Returns null when nothing matches or Events is empty.
		AnimationEvent ret = null;
  		for (int i = 0; i < Events.Length; i++)
  		{
			if (Events[i].Name == eventName)
			{
    			ret = Events[i];
			}
  		}
  		return ret;
  	}
  	
	public Frame FindFrame(string frameName)
  	{
		return FindFrame((AnimationEvent)null, frameName);
	}
	
	public Frame FindFrame(string eventName, string frameName)
	{
		AnimationEvent evt = FindEvent(eventName);
		if (evt == null) return null;
		return FindFrame(evt, frameName);
	}
  	
	public Frame FindFrame(AnimationEvent evt, string name)
  	{
		// A null event means the current event; returns the first frame with that name, or null.
		if (evt == null) 
		{
			evt = CurrentEvent;
			if (evt == null) return null;
		}

  		for (int i = 0; i < evt.Frames.Length; i++)
  		{
			if (evt.Frames[i].Name == name)
			{
    			return evt.Frames[i];
			}
  		}
  		return null;
  	}

	public Frame FindFrameFromEvents(string frameName)
  	{
  		// Searches events in array order and returns the first frame with that name, whichever
  		// event holds it.
  		for (int i = 0; i < Events.Length; i++)
  		{
			Frame f = FindFrame(Events[i], frameName);
			if (f != null)
			{
				return f;
			}
  		}
  		return null;
  	}

	public Frame GetCurrentFrame()
  	{
		// Returns null instead of throwing for a missing event, missing frames or an index past
		// the end.
		if (CurrentEvent != null && CurrentEvent.Frames != null && CurrentFrame < CurrentEvent.Frames.Length)
		{
  			return CurrentEvent.Frames[CurrentFrame];
		}
		return null;
  	}
  	
  	public bool HasEvent(string eventName)
  	{
  		return (FindEvent(eventName) != null);
  	}
  	
  	public void Hide()
  	{
		// Deactivating the GameObject also makes HitTest report no hit.
		gameObject.active = false;
  	}
  	
  	public void Show()
  	{
		gameObject.active = true;
  	}
  	
  	public void SetProgressBar(float percent, bool vertical, bool increment)
  	{
		SetProgressBar(percent, vertical, increment, true);
	}
  	
    public void SetProgressBar(float percent, bool vertical, bool increment, bool signal)
    {
		// Shows percent of the current frame as a bar. Size and UV extent shrink by the same
		// fraction, and the centre moves by half the lost length, so one edge stays put. At 50
		// percent horizontally, width halves, the left half of the texture shows, and the centre
		// shifts left by 0.25 of the full width, keeping the left edge. Values outside 0..100
		// change nothing.
		if (percent <= 100 && percent >= 0)
		{
			Frame frame = CurrentEvent.Frames[CurrentFrame];
			float fSizeScale = percent / 100.0f;

			if (vertical)
			{
				if (increment)
				{
					// Vertically the UV offset is kept, so the bottom part of the frame's texture
					// remains, and the bottom edge stays fixed.
					tempVec3.x = trans.localScale.x;
					tempVec3.y = frame.OryginalSize.y * fSizeScale;
					tempVec3.z = trans.localScale.z;
					trans.localScale = tempVec3;
					
					tempVec2.x = frame.TextureScale.x;
					tempVec2.y = frame.TextureScale.y * fSizeScale;
					// renderer.material is the per-instance material, and the position below is
					// written in world space, not local space.
					renderer.material.mainTextureScale = tempVec2;
					
					renderer.material.mainTextureOffset = frame.TextureOffset;
					
					tempVec3.x = (Position.x + frame.PositionX - frame.AncX);
					tempVec3.y = (Position.y + ScreenHeight - (frame.PositionY - frame.AncY))
								- 0.5f * frame.OryginalSize.y * (1 - fSizeScale);
					tempVec3.z = Position.z + Priority;
					trans.position = tempVec3;
				}
				else
				{
					tempVec3.x = trans.localScale.x;
					tempVec3.y = frame.OryginalSize.y * fSizeScale;
					tempVec3.z = trans.localScale.z;
					trans.localScale = tempVec3;
					
					tempVec2.x = frame.TextureScale.x;
					tempVec2.y = frame.TextureScale.y * fSizeScale;
					renderer.material.mainTextureScale = tempVec2;
					
					renderer.material.mainTextureOffset = frame.TextureOffset;
					
					tempVec3.x = (Position.x + frame.PositionX - frame.AncX);
					tempVec3.y = (Position.y + ScreenHeight - (frame.PositionY - frame.AncY))
								- 0.5f * frame.OryginalSize.y * (1 - fSizeScale);
					tempVec3.z = Position.z + Priority;
					trans.position = tempVec3;
				}
			}
			else
			{
    			if (increment)
    			{
					tempVec3.x = frame.OryginalSize.x * fSizeScale;  // fix scaled horizontal progress bar
					tempVec3.y = trans.localScale.y;
					tempVec3.z = trans.localScale.z;
					trans.localScale = tempVec3;
				
					tempVec2.x = frame.TextureScale.x * fSizeScale;
					tempVec2.y = frame.TextureScale.y;
					renderer.material.mainTextureScale = tempVec2;
				
					renderer.material.mainTextureOffset = frame.TextureOffset;
					
					tempVec3.x = (Position.x + frame.PositionX - frame.AncX)
								- 0.5f * frame.OryginalSize.x * (1 - fSizeScale);
					tempVec3.y = (Position.y + ScreenHeight - (frame.PositionY - frame.AncY));
					tempVec3.z = Position.z + Priority;
					trans.position = tempVec3;
				}
				else
				{
					tempVec3.x = frame.OryginalSize.x * fSizeScale; // fix scaled horizontal progress bar
					tempVec3.y = trans.localScale.y;
					tempVec3.z = trans.localScale.z;
					trans.localScale = tempVec3;
					
					tempVec2.x = frame.TextureScale.x * fSizeScale;
					tempVec2.y = frame.TextureScale.y;
					renderer.material.mainTextureScale = tempVec2;
					
					renderer.material.mainTextureOffset = frame.TextureOffset;
					
					tempVec3.x = (Position.x + frame.PositionX - frame.AncX)
								- 0.5f * frame.OryginalSize.x * (1 - fSizeScale);
					tempVec3.y = (Position.y + ScreenHeight - (frame.PositionY - frame.AncY));
					tempVec3.z = Position.z + Priority;
					trans.position = tempVec3;
				}
			}
		}
		// ProgressEnd fires only at exactly 0 or 100 and only when signal is set.
		if (percent == 100 || percent == 0)
		{
    		if (signal)
    		{
    			OnProgressEnd();
    		}
		}
    }
    
    public static Animation2D Clone(Animation2D Source, string name, CloneMode mode)
    {
    	return Clone(Source, name, Source.transform.position, mode);
    }
    
    public static Animation2D Clone(Animation2D Source, string name)
    {
    	return Clone(Source, name, Source.transform.position, CloneMode.Default);
    }
    
    public static Animation2D Clone(Animation2D Source, string name, Vector3 vec)
    {
    	return Clone(Source, name, vec, CloneMode.Default);
    }
    
    public static Animation2D Clone(Animation2D Source, string name, Vector3 vec, CloneMode mode)
    {
		// Instantiates the whole GameObject under the same parent and names it; an empty name
		// becomes the source name plus _clone. Position is copied with z taken from vec. In
		// Default mode the copy gets its own material, so later colour and UV changes do not reach
		// the source.
		GameObject go = (GameObject)Instantiate(Source.gameObject, vec, Source.transform.rotation);
		go.transform.parent = Source.gameObject.transform.parent;
		if (StringHelper.IsNullOrEmpty(name))
		{
			name = Source.gameObject.name + "_clone";
		}
		go.name = name;
		
		Animation2D anim = go.GetComponent("Animation2D") as Animation2D;
		anim.Position = Source.Position;
		anim.Position.z = vec.z;
    	
    	if (mode == CloneMode.TheSameMaterial)
    	{
			// pass
		}
		else
		{
    		CloneMaterial(ref anim);
		}
		return anim;
    }
    
    public static void CloneMaterial(ref Animation2D anim)
    {
    	// clone its material!
		Material mat = anim.gameObject.renderer.sharedMaterial;
		Material mat2 = null; 
		if (mat == null)
		{
			return;
		}
		mat2 = (Material)Instantiate(mat);
		mat2.name = "Material_" + anim.gameObject.name;
		anim.gameObject.renderer.material = mat2;
		anim.mat = mat2;
    }
    
    public void SetExternalMaterialInEdit(Material newMat)
    {
    	// Sets the shared material, so every renderer that shares it is affected.
    	renderer.sharedMaterial = newMat;
    	mat = newMat;
    }
    
	private Rect rcBounds;
	private Bounds bounds;

    public Bounds RecalculateBounds()
    {
    	// With IsBoxCollider, the box is offset from the transform's world position by ColliderPos
    	// and sized by ColliderSize, both scaled by the local scale. Otherwise the renderer's
    	// world bounds are used. The result is kept in bounds for HitTest.
    	if (IsBoxCollider)
    	{
    		bounds.center = trans.position + Vector3.Scale(ColliderPos, trans.localScale);
    		bounds.size = Vector3.Scale(ColliderSize, trans.localScale);
    	}
    	else
    	{
    		bounds = ren.bounds;
    	}
    	
    	return bounds;
    }

	/// <summary>
	/// Drag state: BeginPos is the absolute position that CancelDrag restores, DragAdd the offset
	/// from pointer to object, dragVec3 the last mouse position.
	/// </summary>
	private Vector2 BeginPos;
	private Vector3 DragPosition;
	private Vector3 DragAdd;
	/// <summary>
	/// Scratch values shared across methods; each use writes every component it reads before
	/// assigning.
	/// </summary>
	private Vector3 tempVec3;
	private Vector2 tempVec2;

	private Vector3 dragVec3;
	private Color tempColor;
}
