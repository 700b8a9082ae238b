using UnityEngine;

/// <summary>
/// Only exposes the attack trigger to the lure.
/// </summary>
public class MonsterFish : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void attack(){
		// Needs an Animator with an "Attack" trigger.
		GetComponent<Animator>().SetTrigger("Attack");
	}
}
