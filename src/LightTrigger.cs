/*
 * When the player leaves this trigger with the light ability unlocked, calls or dismisses the
 * LightBuddy depending on which side they exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightTrigger : MonoBehaviour {

    LightBuddy lightBuddy;

    // Use this for initialization
    void Start () {
        lightBuddy = GameObject.Find("LightBuddy").GetComponent<LightBuddy>();
        GetComponent<SpriteRenderer>().enabled = false;
    }
	
	void OnTriggerExit (Collider other) {
        if (other.GetComponent<PlayerMovement>() != null && DataController.dataController.userData.dragonData.ablt_light) {
            // a and b lie one unit below and above the trigger along its own up axis. Exiting
            // nearer a calls the buddy, nearer b dismisses it, and a tie counts as a.
            Vector3 a = transform.position - transform.up;
            Vector3 b = transform.position + transform.up;

            bool left = true;

            if (Mathf.Abs((other.transform.position - b).magnitude) < Mathf.Abs((other.transform.position - a).magnitude)) {
                left = false;
            }

            if (left) {
                lightBuddy.call();
            } else {
                lightBuddy.dismiss();
            }
        }
    }
}
