/*
 * Makes the end scene's dragon wander. It pushes its Rigidbody toward a random point inside a
 * fixed rectangle and picks a new point on arrival or every _targetTimeout seconds.
 */
using UnityEngine;

public class EndSceneDragonMovement : MonoBehaviour {

	/// <summary>
	/// Rect takes x, y, width and height, so x spans 20 to 30 and y spans 75 to 81.
	/// </summary>
	Rect _bounds = new Rect(20, 75, 10, 6);

	float _targetTimer;
	Vector3 _target;
	public float _acceleration;
	Rigidbody _rb;

	//constants
	public int _targetTimeout = 10;
	
	// Use this for initialization
	void Start () {
		_rb = GetComponent<Rigidbody> ();
		_target = getRandomTarget ();
	}
	
	// Update is called once per frame
	void Update () {
		getTarget ();
		move ();
	}
	
	void getTarget(){
		//targetTimeoutcounter
		_targetTimer += Time.deltaTime;
		// The timer resets only here, so reaching a point does not restart the timeout.
		if (_targetTimer > _targetTimeout) {
			_target = getRandomTarget();
			_targetTimer = 0;
		}
	}

	Vector3 getRandomTarget(){
		float x = Random.Range (_bounds.xMin, _bounds.xMax);
		float y = Random.Range (_bounds.yMin, _bounds.yMax);
		Vector3 target = new Vector3 (x, y, Random.Range(0.5f, 2.5f));
		return target;
	}

	void move(){
		
		float dist = Vector3.Distance (transform.position, _target);
		// Within one unit the point counts as reached and a new one is chosen.
		if (dist>1.0f) {
			//move
			Vector3 dir = _target - transform.position;
			_rb.AddForce (dir.normalized * _acceleration);
			// The dragon turns toward its velocity only above 0.1, so LookRotation never gets a
			// near-zero vector.
			if (_rb.velocity.magnitude > 0.1f)
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(_rb.velocity.normalized), Time.deltaTime * 5.0f);
			// Any speed above 1 is scaled back to exactly 1.
			if (_rb.velocity.magnitude > 1f)
				_rb.velocity = _rb.velocity.normalized * 1f;
			
		} else {
			_target = getRandomTarget();
		}
	}
}
