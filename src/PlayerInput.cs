using UnityEngine;

/// <summary>
/// Mouse or tap target for the dragon; setDragon must run before the first press or Update
/// dereferences null.
/// </summary>
public class PlayerInput : MonoBehaviour {

	private Vector3 _targetPos;
	public float _maxDistance = .6f;
	public float _targetPosZ;
	private GameObject _dragon;

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0)) {
			//set targetPos to world Position of clicked point on screen
			Vector3 clickPoint = Input.mousePosition;
			// Camera depth 1.2 units, then z is overwritten to the play plane.
			clickPoint.z = 1.2f;

			_targetPos = Camera.main.ScreenToWorldPoint(clickPoint);
			_targetPos.z = _targetPosZ; //Resetting _targetPos._z to be the same as _dragon._z (in Editor this is 0)

			// do a runaway check when selecting a position
			Vector3 direction = (_targetPos -_dragon.transform.position).normalized;
			float distance = Vector3.Distance(_targetPos, _dragon.transform.position);
			float distY = Mathf.Abs(_targetPos.y - _dragon.transform.position.y);
			
			if(distY > _maxDistance){
				// Vertical reach is capped: a target 1.2 up with a max of 0.6 is scaled by half
				// toward the dragon.
				float div = distY/_maxDistance;
				_targetPos = (_targetPos -_dragon.transform.position)/div + _dragon.transform.position;
			}

			RaycastHit hit;
			// The ray uses the unscaled direction and distance, then clamps the target to the
			// first hit on layer 8.
			if(Physics.Raycast(_dragon.transform.position, direction, out hit, distance, (1<<8))){ //solids layer
				_targetPos = hit.point;
				_targetPos.z = _targetPosZ; //Resetting _targetPos._z to be the same as _dragon._z (in Editor this is 0)
			}
		}
	}

	/*
	 * passes the dragon to PlayerInput
	 * gets the targeted location 
	 */

	public void setDragon(GameObject dragon){
		_dragon = dragon; //get the dragon
		_targetPos = _dragon.transform.position; //set the target to the dragons position
	}

	public Vector3 getTarget(){
		return _targetPos;
	}
	
	public void setTarget(Vector3 target){
		_targetPos = target;
	}

}
