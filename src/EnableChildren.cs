/*
 * Hides its sprite at start. Once any collider enters, it waits delay seconds in Update and then
 * broadcasts Enable to this object and all of its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableChildren : MonoBehaviour {

	// Disable on play, no rendering
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
	}

	// Everything in update is okay
	public float delay;
	private float timer;
	private bool triggered;
	void Update () {
		// If something enters again before the message is sent, the countdown restarts from delay.
		// A delay of zero or less sends the message on the next Update.
		if(triggered && timer <= 0) { //if countdown complete, then send message and disable
			triggered = false;
			BroadcastMessage ("Enable");
		} else if(triggered) { //if countdown not complete, then continue to count down
			timer -= Time.deltaTime;
		}
	}

	void OnTriggerEnter (Collider other) { //on enter, start countdown
		timer = delay;
		triggered = true;
	}
}
