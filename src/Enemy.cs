/*
 * Damages the dragon on contact and knocks it directly away from this object in the x-y plane.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

    public int damage = 1;

	// Use this for initialization
	void Start () {
	
	}

    void OnCollisionEnter(Collision other) {
		
        if (other.gameObject.GetComponent<DragonController>() != null) {
			other.gameObject.GetComponent<DragonController>().hit(damage);
			Vector3 direction = (other.transform.position - transform.position).normalized;
			// Depth is zeroed after normalizing, so the knockback speed is at most 1.
			direction.z = 0;
			other.transform.gameObject.GetComponent<Rigidbody>().velocity = direction;
		}
	}
}
