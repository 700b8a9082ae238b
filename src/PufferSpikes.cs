/*
 * Uses the same start push and layer 10 attack as Puffer, but sits on a child object and drives
 * the parent's Rigidbody and Animator, so the child's own collisions start the attack.
 */
using UnityEngine;

public class PufferSpikes : MonoBehaviour {
    Animator anim;
	// Use this for initialization
	void Start () {

		Rigidbody rb = transform.parent.GetComponent<Rigidbody>();
		
		Vector3 v = new Vector3 (UnityEngine.Random.Range(-1f, 1f),UnityEngine.Random.Range(-1f, 1f), 0).normalized;
		
		rb.AddForce(v*200f);
		rb.AddTorque (Vector3.up * 50);

        anim = transform.parent.GetComponent<Animator>();
	}

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.layer == 10)
        {
            anim.SetTrigger("AttackTrigger");
        }
    }
}
