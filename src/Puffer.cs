/*
 * At start, sends the puffer off with a random push in the x-y plane and a spin, and fires its
 * attack animation when it touches anything on layer 10.
 */
using System;
using UnityEngine;
    public class Puffer : MonoBehaviour {

    Animator anim;

	// Use this for initialization
	void Start () {
		Rigidbody rb = GetComponent<Rigidbody>();
		
		// Normalizing gives the same push strength in any direction.
		Vector3 v = new Vector3 (UnityEngine.Random.Range(-1f, 1f),UnityEngine.Random.Range(-1f, 1f), 0).normalized;
		
		rb.AddForce(v*200f);
		rb.AddTorque (Vector3.up * 50);

        anim = GetComponent<Animator>();

	}

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.layer == 10)
        {
            anim.SetTrigger("AttackTrigger");
        }
    }
}
