/*
 * Logs a message whenever any collider enters this object's trigger.
 */
using UnityEngine;

public class triggerTester : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		Debug.Log("TriggerTester: Triggered!");
	}
}
