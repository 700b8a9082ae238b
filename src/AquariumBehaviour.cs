/*
 * Steers an aquarium fish and tracks how it is doing. Each Update adjusts happiness from the
 * HungerBehaviour food level and from the fish's own oxygen, which follows the controller's oxygen
 * level. It then picks a target and pushes the Rigidbody toward it. A target type of 0 means no
 * target, 1 means a random point inside the controller's bounds, and 3 means the nearest food. A
 * timer forces a new choice when a target is held too long.
 */
using UnityEngine;

public class AquariumBehaviour : MonoBehaviour {
	GameObject aquariumController;
	float _targetTimer;
	Vector3 _target;
	/// <summary>
	/// 0 means no target, 1 a random wander point, 3 food.
	/// </summary>
	int _targetType;

	public float oxygenRequirement = 0.7f;
	public float foodRequirement = 0.6f;
	public float _oxygenPercentage = 1.0f;
	public float happiness = 1.0f;

	//constants
	public int _targetTimeout = 10;
	public float _maxVelocity = 0.2f;
	public float _acceleration = 5;

	Rect _bounds;
	HungerBehaviour stomach;
	Rigidbody _rb;

	// Use this for initialization
	void Start () {
		stomach = GetComponent<HungerBehaviour> ();
		aquariumController = GameObject.Find ("AquariumController");
		_bounds = aquariumController.GetComponent<AquariumController>().getBounds();
		_rb = GetComponent<Rigidbody> ();
		_target = transform.position;
		_targetTimer = 0f;
	}

	public float getFoodPercentage(){
		return stomach._food;
	}

	public float getOxygenPercentage(){
		return _oxygenPercentage;
	}

	public float getHappiness(){
		return happiness;
	}

	// Update is called once per frame
	void Update () {
		// Each need below its requirement drains 0.01 per second and otherwise restores 0.005.
		// With both needs unmet the total loss is 0.02 per second; the result is then clamped to 0
		// through 1.
		if (stomach._food < foodRequirement) {
			happiness -= 0.01f*Time.deltaTime;
		} else {
			happiness += 0.005f*Time.deltaTime;
		}

		if (_oxygenPercentage < oxygenRequirement) {
			happiness -= 0.01f*Time.deltaTime;
		} else {
			happiness += 0.005f*Time.deltaTime;
		}

		if (happiness<0){
			happiness = 0;
		}

		if (happiness>1){
			happiness = 1;
		}



		getTarget ();
		move ();

		// Fish oxygen moves by 0.001 per frame, not per second. It falls while the aquarium is
		// below 0.6 and rises otherwise, clamped to 0 through 1.
		if (aquariumController.GetComponent<AquariumController> ().oxygenPercentage < 0.6f) {
			_oxygenPercentage -=  0.001f;
			if (_oxygenPercentage <0){
				_oxygenPercentage = 0;
			}
		} else {
			_oxygenPercentage +=  0.001f;
			if (_oxygenPercentage >1){
				_oxygenPercentage = 1;
			}
		}

	}

	void getTarget(){
		//targetTimeoutcounter
		_targetTimer += Time.deltaTime;
		// After the timeout the target is dropped, and invalidateTarget restarts the timer at a
		// random 0 to 1 seconds, which offsets the next timeout.
		if (_targetTimer > _targetTimeout) {
			invalidateTarget ();
		}

		//overriding
		if (_targetType == 3) { //do not override food
			if (stomach.GetNearestFood () != null) {
				_target = stomach.GetNearestFood ().position;
				_targetType = 3;
			} else {
				invalidateTarget ();
			}
		}

		// Food takes over an empty or wander target only when hunger priority is above 2.
		if (_targetType < 2 && stomach.getPriority() > 2 &&stomach.GetNearestFood () != null) {
			_target = stomach.GetNearestFood ().position;
			_targetType = 3;
		}
			
		//reached destination or timeout
		if (_targetType == 0) {
			_target = getRandomTarget ();
		}

	}

	void move(){

		float dist = Vector3.Distance (transform.position, _target);
		// Within 0.3 units a wander target counts as reached. A food target is kept until the food
		// is gone or the timer runs out.
		if (dist>0.3f) {
			//move
			Vector3 dir = _target - transform.position;
			_rb.AddForce (dir.normalized * _acceleration);
			if (_rb.velocity.magnitude > 0.1f)
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(_rb.velocity.normalized), Time.deltaTime * 5.0f);
			// Any speed above 1 is cut back to exactly 1.
			if (_rb.velocity.magnitude > 1f)
				_rb.velocity = _rb.velocity.normalized;
		} else {
			if (_targetType == 1)
				invalidateTarget ();
		}
	}

	Vector3 getRandomTarget(){
		float x = Random.Range (_bounds.xMin, _bounds.xMax);
		float y = Random.Range (_bounds.yMin, _bounds.yMax);
		// Depth is random between -0.5 and 1.5, independent of the bounds rectangle.
		Vector3 target = new Vector3 (x, y, Random.Range(-0.5f, 1.5f));
		_targetType = 1;
		return target;
	}

	public void invalidateTarget(){
		_targetTimer = Random.Range(0f, 1f);
		_targetType = 0;
	}
}
