/*
 * Trigger that makes the MonsterFish on its grandparent attack whenever an object carrying
 * PlayerMovement enters it.
 */
using UnityEngine;

public class MonsterLure : MonoBehaviour {

	public MonsterFish fishController;
	// Use this for initialization
	void Start () {
		fishController = transform.parent.parent.GetComponent<MonsterFish>();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.GetComponent<PlayerMovement>() != null)
			fishController.attack();
	}
}
