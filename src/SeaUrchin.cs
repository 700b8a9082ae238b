/*
 * Gives the urchin a random starting spin between -180 and 179 degrees, and plays its attack
 * animation and sound on every collision.
 */
using UnityEngine;

public class SeaUrchin : MonoBehaviour {

    private Animator anim;

    void Start()
    {
        transform.Rotate(0f, 0f, Random.Range(-180, 180), Space.Self);
        anim = GetComponent<Animator>();
    }

    void OnCollisionEnter(Collision other)
    {
        anim.SetTrigger("AttackTrigger");

        GetComponent<AudioSource>().Play();
    }
}
