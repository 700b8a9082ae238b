/*
 * Forwards a dash request to the PlayerMovement on the object named Dragon.
 */
using UnityEngine;

public class DashButton : MonoBehaviour {

    PlayerMovement controls;
	// Use this for initialization
	void Start () {
        controls = GameObject.Find("Dragon").GetComponent<PlayerMovement>();
	}

    public void dash()
    {

        controls.dash();
    }
}
