/*
 * Hides its sprite at start and sets the player's camera Z offset through setCamOffsetZ when the
 * player enters or leaves. It picks one of two values by which side of the zone, along its up
 * axis, the player is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomCameraTo : MonoBehaviour {

	public float ZoomAToB;
	public float ZoomBToA = -2;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		//always initialize disabled
	}
	
	// There should be no triggering or updates, only player interaction
	void OnTriggerEnter (Collider other) {
		if(other.GetComponent<PlayerMovement> () != null) { //on player enter trigger zoom
			Vector3 direct1 = transform.position + transform.up;
			Vector3 direct2 = transform.position - transform.up;
			float zoom = ZoomAToB;
			// The point one unit below wins, giving ZoomBToA. With the zone at the origin and up
			// along Y, a player at y -0.5 is 0.5 from it and 1.5 from the point above. Equal
			// distances keep ZoomAToB.
			if(Mathf.Abs((other.transform.position - direct2).magnitude) < Mathf.Abs((other.transform.position - direct1).magnitude)) {
				zoom = ZoomBToA;
			}
			other.GetComponent<PlayerMovement> ().setCamOffsetZ (zoom);
		}
	}
	void OnTriggerExit (Collider other) {
		if(other.GetComponent<PlayerMovement> () != null) { //on player exit trigger zoom
			// The points are swapped on exit, so leaving on the upper side also gives ZoomBToA.
			// Crossing upward sets ZoomBToA both times, and crossing downward sets ZoomAToB.
			Vector3 direct1 = transform.position - transform.up;
			Vector3 direct2 = transform.position + transform.up;
			float zoom = ZoomAToB;
			if(Mathf.Abs((other.transform.position - direct2).magnitude) < Mathf.Abs((other.transform.position - direct1).magnitude)) {
				zoom = ZoomBToA;
			}
			other.GetComponent<PlayerMovement> ().setCamOffsetZ (zoom);
		}
	}
}
