/*
 * Holds one touch's state: active flag, movement this frame, last position and a planet object.
 */
using UnityEngine;

public struct Finger
{
    public bool active;
    public bool movedThisFrame;
    public Vector2 lastPos;
    public GameObject planet;
}
