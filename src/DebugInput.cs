using UnityEngine;

/// <summary>
/// Only caches the DialogController; Update does nothing.
/// </summary>
public class DebugInput : MonoBehaviour {

	public GameObject _DialogControllerObject;
	private DialogController _DialogController;

	// Use this for initialization
	void Start () {
		// Throws in Start if the object field is left unset.
		_DialogController = _DialogControllerObject.GetComponent<DialogController>();	
	}


	// Update is called once per frame
	void Update () {
	
	}
}
