/*
 * Hides its object at start when the saved level is outside the range from disableBeforeLevel up
 * to but not including disableAfterLevel; e.g. with 1 and 3, only levels 1 and 2 keep it active.
 */
using UnityEngine;

public class EnableDisableObject : MonoBehaviour {

	public int disableBeforeLevel;
	public int disableAfterLevel;

	// Use this for initialization
	void Start () {
		int cur = DataController.dataController.getCurrentLevel();
		if(cur >= disableAfterLevel){
			gameObject.SetActive(false);
			Debug.Log("disabling, progressed far enough" + cur);
		}

		if(cur < disableBeforeLevel){
			//disable all 'old' conversations
			Debug.Log("disabling, not far enough");
			gameObject.SetActive(false);
		}
	
	}

	
}
