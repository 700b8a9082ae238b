/*
 * Hides its sprite at start. After a collider with PlayerMovement enters, it waits delay seconds
 * and then sends Enable to its parent object; other colliders are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableParent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		//always initialize disabled
	}

	//everything in update is okay
	public float delay;
	private float timer;
	private bool triggered;
	void Update () {
		if(triggered && timer <= 0) { //when countdown complete, message and disable
			triggered = false;
			// This needs a parent in the hierarchy. Each new player entry restarts the countdown
			// and can send the message again.
			transform.parent.gameObject.SendMessage ("Enable");
		} else if(triggered) { //if countdown not complete, then continue to count down
			timer -= Time.deltaTime;
		}
	}

	void OnTriggerEnter (Collider other) {
		if(other.GetComponent<PlayerMovement> () != null) { //on enter player only start
			timer = delay;
			triggered = true;
		}
	}
}
