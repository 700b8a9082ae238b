/*
 * Hides its sprite at start and only prints a message when a collider carrying PlayerMovement
 * enters.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		//always initiailize diabled
	}

	//No update needed

	void OnTriggerEnter (Collider other) {
		if(other.GetComponent<PlayerMovement> () != null) { //send end command on player enter
			print ("Initiate level ending"); //Placeholder, just prints testing message
		}
	}
}
