/*
 * While the dragon is inside this trigger, its breathing flag is on and the sound plays; leaving
 * turns breathing off and stops the sound.
 */
using UnityEngine;

public class OxyFountain : MonoBehaviour {


	void OnTriggerEnter (Collider other) {
        if (other.GetComponent<DragonController>() != null) {
            other.GetComponent<DragonController>().setBreathing(true);
            GetComponent<AudioSource>().Play();
        }
    }

    void OnTriggerExit (Collider other) {
        if (other.GetComponent<DragonController>() != null) {
            other.GetComponent<DragonController>().setBreathing(false);
            GetComponent<AudioSource>().Stop();
        }
    }
}
