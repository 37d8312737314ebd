using UnityEngine;

/// <summary>
/// An object that can receive touch, drag, move and zoom notifications.
/// </summary>
public interface IDragObserverClient
{
    void BeginDrag();
    void Dragging( Vector3 delta );
    void EndDrag();
    void CancelDrag();
    void BeginMove();
    void Moving( Vector3 delta );
    void EndMove();
    void BeginZoom();
    void Zooming();
    void EndZoom();
    void TouchDown();
    void TouchUp();
    void Click();
    void LongClick();
    void DoubleClick( int tapCount );
    void FocusOn();
    void FocusOff();
    bool HasFocus();
    /// <summary>
    /// Returns true when the screen position falls on this client.
    /// </summary>
    bool HitTest( Vector3 position );
    /// <summary>
    /// Depth used to decide which overlapping client is on top.
    /// </summary>
    float GetDepth();
    bool IsDraggableObject();
    GameObject GetGameObject();
}

/// <summary>
/// Finds the client placed at the given position.
/// </summary>
public interface IDragObserverHitTest
{
    /// <summary>
    /// Returns the client at the position, or none when nothing is hit.
    /// </summary>
    IDragObserverClient HitTest( Vector3 position );
}
