/*
 * Reads multitouch input each frame and lets up to two fingers each drag one planet sideways. Each
 * touch is raycast into the 2D scene. A touch that begins on a planet takes the first free slot
 * (finger1, then finger2), turns on the planet's CanMove and moves the planet's x to the hit
 * point. On later frames a slot follows whichever touch is nearest to its last screen position,
 * and an ended or cancelled touch frees the slot nearest to it. Input stops when
 * PlayerMovement.DeadPlayer fires, which also frees both slots, and resumes on ShipMenu.StartGame.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public bool TouchingPlanet;

    public GameObject fingerFollowPrefab;

    public delegate void TouchPhases();
    /// <summary>
    /// In this class these events are only checked for null: the planet colour changes below run
    /// only if something has subscribed.
    /// </summary>
    public static event TouchPhases TouchEnter;

    public static event TouchPhases TouchExit;
    

    public List<GameObject> planetMarkers = new List<GameObject>();

    protected List<GameObject> TouchList = new List<GameObject>();

    public GameObject[] OldTouches;
    List<GameObject> newTouchList = new List<GameObject>();

    /// <summary>
    /// Stored as a field, so the OldTouches loop sees the result of the latest touch's raycast.
    /// </summary>
    RaycastHit2D hit;

    bool CanMove;

    /// <summary>
    /// Each slot holds whether it is in use, the planet it drags, the screen position last matched
    /// to it, and whether it has already moved this frame.
    /// </summary>
    public Finger finger1;
    public Finger finger2;

    void Start()
    {
        PlayerMovement.DeadPlayer += CantMove;
        ShipMenu.StartGame += CanMovePlanets;
        PlayerMovement.DeadPlayer += ResetPlanets;

        // CanMove gates all touch handling in Update.
        CanMove = true;

        TouchingPlanet = false;
        TouchingPlanet = false;
        

    }
    // Update is called once per frame
    void Update()
    {
        if (CanMove)
        {
            // Cleared every frame so that each slot moves its planet at most once per frame,
            // however many touches there are.
            finger1.movedThisFrame = false;
            finger2.movedThisFrame = false;


            if (Input.touchCount > 0)
            {

                foreach (Touch touch in Input.touches)
                {
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    // Only touches that land on a collider are handled, but a finger lifted or
                    // cancelled over empty space still reaches the release code below.
                    hit = Physics2D.Raycast(ray.origin, ray.direction * 100);
                    Debug.DrawLine(ray.origin, ray.direction * 100, Color.black);

                    if (hit.collider != null || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        print(hit.collider);
                        // Null when nothing was hit, which can only happen here for an ended or
                        // cancelled touch.
                        GameObject newPlanetHit = hit.collider != null ? hit.transform.gameObject : null;


                        if (newPlanetHit != null && newPlanetHit.GetComponent<PlanetMovement>() != null)
                        {
                            print("recipient");

                            // When the hit object and its parent both have PlanetMovement, the
                            // parent is dragged instead, so a child collider moves the whole
                            // planet.
                            if (newPlanetHit.transform.parent.gameObject.GetComponent<PlanetMovement>() != null)
                            {
                                newPlanetHit = newPlanetHit.transform.parent.gameObject;
                            }


                        }

                        // When both slots are busy, a third touch that begins is ignored.
                        if (touch.phase == TouchPhase.Began)
                        {

                            if (!finger1.active)
                            {
                                // A Began touch passes the outer test only by hitting a collider,
                                // so hit.collider is not null here. The check is made on the
                                // collider hit, even when the planet taken is its parent.
                                if (hit.collider.GetComponent<PlanetMovement>())
                                {
                                    finger1.active = true;
                                    finger1.planet = newPlanetHit;

                                    print("Changed Colour 1");


                                    finger1.planet.GetComponent<PlanetMovement>().CanMove = true;
                                    if (TouchEnter != null)
                                    {
                                        finger1.planet.GetComponent<PlanetMovement>().MovingPlanetColourChange();
                                    }


                                    // Only x follows the world hit point; y stays. lastPos, by
                                    // contrast, is kept in screen pixels for the matching below.
                                    finger1.planet.transform.position = new Vector2(hit.point.x, finger1.planet.transform.position.y);
                                    finger1.lastPos = touch.position;
                                    // Marking the slot as moved stops another touch in this same
                                    // frame from moving it again.
                                    finger1.movedThisFrame = true;
                                }

                            }
                            else if (!finger2.active)
                            {
                                if (hit.collider.GetComponent<PlanetMovement>())
                                {
                                    finger2.active = true;
                                    finger2.planet = newPlanetHit;

                                    print("Changed Colour 2");

                                    finger2.planet.GetComponent<PlanetMovement>().CanMove = true;
                                    if (TouchEnter != null)
                                    {
                                        finger2.planet.GetComponent<PlanetMovement>().MovingPlanetColourChange();
                                    }


                                    finger2.planet.transform.position = new Vector2(hit.point.x, finger2.planet.transform.position.y);
                                    finger2.lastPos = touch.position;
                                    finger2.movedThisFrame = true;
                                }

                            }
                            else
                            {
                                //do nothing

                            }

                        }


                        

                        // A slot follows this touch only if, among all current touches, this one
                        // is nearest to the slot's lastPos. For example, with finger1.lastPos at
                        // (100,200) and touches A at (110,205) and B at (400,50), processing B
                        // finds A nearest and skips, and processing A moves the planet. If no
                        // touch is nearer than 10000 pixels, the current touch counts as nearest.
                        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                        {
                            if (finger1.active && !finger1.movedThisFrame)
                            {

                                Touch closestPointFinger1 = touch;
                                float closestValue = 10000;


                                foreach (Touch touches in Input.touches)
                                {
                                    if (Vector2.Distance(touches.position, finger1.lastPos) < closestValue)
                                    {
                                        closestValue = Vector2.Distance(touches.position, finger1.lastPos);
                                        closestPointFinger1 = touches;
                                    }
                                }

                                if (closestPointFinger1.fingerId == touch.fingerId)
                                {
                                    // The x comes from this touch's raycast. Moved and Stationary
                                    // touches reach here only when they hit a collider, so a drag
                                    // that slides off every collider leaves the planet where it
                                    // was.
                                    finger1.planet.transform.position = new Vector2(hit.point.x, finger1.planet.transform.position.y);
                                    finger1.movedThisFrame = true;
                                    finger1.lastPos = closestPointFinger1.position;
                                }


                            }


                            // Matched on its own, so one touch can move both slots if it is
                            // nearest to both.
                            if (finger2.active && !finger2.movedThisFrame)
                            {

                                Touch closestPointFinger2 = touch;
                                float closestValue = 10000;


                                foreach (Touch touches in Input.touches)
                                {
                                    if (Vector2.Distance(touches.position, finger2.lastPos) < closestValue)
                                    {
                                        closestValue = Vector2.Distance(touches.position, finger2.lastPos);
                                        closestPointFinger2 = touches;
                                    }
                                }

                                if (closestPointFinger2.fingerId == touch.fingerId)
                                {
                                    finger2.planet.transform.position = new Vector2(hit.point.x, finger2.planet.transform.position.y);
                                    finger2.movedThisFrame = true;
                                    finger2.lastPos = closestPointFinger2.position;
                                }


                            }
                        }
                        // Releasing or cancelling frees whichever slot the touch is nearest to, and
                        // turns that planet's dragging off.
                        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            //once touch is no longer on the screen

                            if (finger1.active)
                            {

                                // Input.touches still holds the ending touch in this frame, so it
                                // can be matched to the slot it was dragging.
                                Touch closestPointFinger1 = touch;
                                float closestValue = 10000;


                                foreach (Touch touches in Input.touches)
                                {
                                    if (Vector2.Distance(touches.position, finger1.lastPos) < closestValue)
                                    {
                                        closestValue = Vector2.Distance(touches.position, finger1.lastPos);
                                        closestPointFinger1 = touches;
                                    }
                                }

                                if (closestPointFinger1.fingerId == touch.fingerId)
                                {
                                    finger1.planet.GetComponent<PlanetMovement>().CanMove = false;
                                    Debug.Log("Disable 1");
                                    if (TouchExit != null)
                                    {
                                        finger1.planet.GetComponent<PlanetMovement>().StandardPlanetColourChange();
                                    }
                                    // Only the flag is cleared; the stale planet reference is
                                    // replaced when the slot is next taken.
                                    finger1.active = false;

                                }
                            }

                            // A release nearest to both slots' last positions frees both.
                            if (finger2.active)
                            {

                                Touch closestPointFinger2 = touch;
                                float closestValue = 10000;


                                foreach (Touch touches in Input.touches)
                                {
                                    if (Vector2.Distance(touches.position, finger2.lastPos) < closestValue)
                                    {
                                        closestValue = Vector2.Distance(touches.position, finger2.lastPos);
                                        closestPointFinger2 = touches;
                                    }
                                }

                                if (closestPointFinger2.fingerId == touch.fingerId)
                                {
                                    finger2.planet.GetComponent<PlanetMovement>().CanMove = false;
                                    Debug.Log("Disable 2");
                                    if (TouchExit != null)
                                    {
                                        finger2.planet.GetComponent<PlanetMovement>().StandardPlanetColourChange();
                                    }
                                    finger2.active = false;
                                }
                            }

                        }

                        if (touch.phase == TouchPhase.Canceled && newPlanetHit != null)
                        {
                            // DontRequireReceiver lets the message go to objects that have no
                            // TouchExit method without raising an error.
                            newPlanetHit.SendMessage("TouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
                        }


                        

                    }

                    // Runs once for every touch, whether or not it hit anything. Every object in
                    // OldTouches that is not in TouchList gets TouchExit with the latest hit
                    // point.
                    foreach (GameObject planet in OldTouches)
                    {
                        if (!TouchList.Contains(planet))
                        {
                            planet.SendMessage("TouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
                        }

                    }

                }
            }
            else
            {
                //do nothing
            }
        }
    }

    void CantMove()
    {
        CanMove = false;
    }

    void CanMovePlanets()
    {
        CanMove = true;
    }
    /// <summary>
    /// Runs on DeadPlayer together with CantMove, so both slots are free when input resumes.
    /// </summary>
    void ResetPlanets()
    {
        finger1.active = false;
        finger2.active = false;

    }
}
