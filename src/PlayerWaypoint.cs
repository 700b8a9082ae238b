/*
 * Moves the player along a fixed route. When the player enters, user control is turned off and the
 * dragon is pushed each frame toward each waypoint in turn until it is within 0.1 units of the
 * last one. Optional top and bottom blinder bars grow while the route runs and shrink while it
 * does not; closing them also starts the end music. At the end, the force is zeroed, and control
 * can be restored and the trigger deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerWaypoint : MonoBehaviour {

    /// <summary>
    /// Visited in list order. It must hold at least one entry, since Update indexes
    /// positions[currentTarget].
    /// </summary>
    public List<GameObject> waypoints;
    public bool triggerActive = true;

    public bool reenableControlsWhenDone = true;
    public bool disableTriggerWhenDone;
    public bool closeBlinders;
    public bool openBlinders;

    /// <summary>
    /// Waypoint positions copied at Start, so waypoints moved later are not followed.
    /// </summary>
    private List<Vector3> positions;
    private int currentTarget;

    private bool running;

    private float blinderMaxHeight;
    private float blinderHeight;
    private float blinderWidth;

    private TouchInput inputController;
    private GameObject dragon;
    private PlayerMovement playerMovement;

    private RectTransform blinderTop;
    private RectTransform blinderBottom;
    // Use this for initialization
    void Start () {
        blinderTop = GameObject.Find("BlinderTop").GetComponent<RectTransform>();
        blinderBottom = GameObject.Find("BlinderBottom").GetComponent<RectTransform>();

        // The bar height set in the scene becomes the closed height before both bars are collapsed
        // to zero.
        blinderMaxHeight = blinderTop.rect.height;
        blinderHeight = 0f;
        blinderWidth = blinderTop.rect.width;

        blinderTop.sizeDelta = new Vector2(blinderWidth, blinderHeight);
        blinderBottom.sizeDelta = new Vector2(blinderWidth, blinderHeight);

        GetComponent<SpriteRenderer>().enabled = false;

        running = false;
        positions = new List<Vector3>();

        foreach(GameObject g in waypoints) {
            positions.Add(g.transform.position);
        }

        currentTarget = 0;
        inputController = GameObject.Find("InputController").GetComponent<TouchInput>();
        dragon = GameObject.Find("Dragon");
        playerMovement = dragon.GetComponent<PlayerMovement>();
    }
	
	// Update is called once per frame
	void Update () {
        if (running) {
            if (closeBlinders) {
                if (blinderHeight < blinderMaxHeight) {
                    // Grows 5 units per frame, so closing speed depends on frame rate. The bars
                    // can overshoot the maximum by up to 4; for example, with a maximum of 102
                    // they go from 100 to 105.
                    blinderHeight += 5;
                    blinderBottom.sizeDelta = new Vector2(blinderWidth, blinderHeight);
                    blinderTop.sizeDelta = new Vector2(blinderWidth, blinderHeight);
                }
            }

            Vector3 diff = positions[currentTarget] - dragon.transform.position;
            float dist = diff.magnitude;

            // Constant push of 0.08 toward the target, whatever the distance.
            Vector3 force = diff.normalized * 0.08f;

            playerMovement.force(force);

            if(dist < 0.1) {
                // Moves to the next waypoint; on the last one the route ends.
                if(currentTarget < positions.Count -1) {
                    currentTarget++;
                } else {
                    playerMovement.force(Vector3.zero);

                    running = false;

                    if (reenableControlsWhenDone) {
                        inputController._UserControlActive = true;
                    }

                    if (disableTriggerWhenDone) {
                        // A deactivated object no longer runs Update, so openBlinders on this same
                        // object has no effect after this.
                        this.gameObject.SetActive(false);
                    }
                }
            }
        } else {
            if (openBlinders) {
                // Runs whenever no route is active, including before the first trigger, when the
                // height is already 0.
                if (blinderHeight > 0) {
                    blinderHeight -= 5;
                    blinderTop.sizeDelta = new Vector2(blinderWidth, blinderHeight);
                    blinderBottom.sizeDelta = new Vector2(blinderWidth, blinderHeight);
                }
            }
        }
	}

    void OnTriggerEnter(Collider other) {
        Debug.Log("Hit Running: " + running + " Active: " + triggerActive);
        // Entries during a run are ignored. A new entry after a finished run restarts from the
        // first waypoint.
        if (!running) {
            if (triggerActive) {
                if (other.GetComponent<PlayerMovement>() != null) {
                    currentTarget = 0;

                    inputController._UserControlActive = false;

                    running = true;

                    if (closeBlinders) {
                        DataController.dataController.playEndMusic();
                    }
                }
            }
        }
    }
}
