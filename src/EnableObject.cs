/*
 * Hides its sprite at start. When any collider enters, it counts delay seconds down each frame,
 * then sends Enable once to every object in objectsToTrigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnableObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		//always initialize disabled
	}

	// Everything in update is okay
	public List<GameObject> objectsToTrigger;
	public float delay;
	private float timer;
	private bool triggered;
	void Update () {
		// Sent in the first frame where timer reaches zero or below. For example, a delay of 0.5
		// at 60 fps sends after about 30 frames.
		if(triggered && timer <= 0) { //if countdown complete, then send message and disable
			triggered = false;
			foreach(GameObject i in objectsToTrigger) {
				i.SendMessage ("Enable");
			}
		} else if(triggered) { //if countdown not complete, then continue to count down
			timer -= Time.deltaTime;
		}
	}

	void OnTriggerEnter (Collider other) { //on enter, start countdown
		timer = delay;
		triggered = true;
	}
}
