using UnityEngine;
using System.Collections.Generic; //for List

/// <summary>
/// Moves an object along its child "Waypoint" markers, optionally chasing the dragon when it is
/// close to both.
/// </summary>
public class WaypointMovement : MonoBehaviour {
	#region properties
	//delay x seconds after start before the movementscript should be activated
	public float startDelay;
	//allows to switch between 
	public enum _behaviourEnum {Repeat=0, Loop, Return, Once };
	public bool _followPlayer;
	private bool playerIsTarget = false;
	private GameObject _dragon; 
	private bool isEnabled;
	public _behaviourEnum _waypointBehaviour;
	
	public float _moveSpeed = 0.5f; //movement speed between the waypoints
	public float _distanceToObject = 0.1f; //distance before moving to the next waypoint
	public float _rotationSpeed = 0.000002f; //rotation speed between the waypoints - slerp
	public bool wakeOnStart = true; //enables or makes the script active

	private List<Vector3> _vectorList; //vector container that stores location of waypoint objects
	private Vector3 _targetPos; //the next way point to move to
	private int _currentWaypoint; //used to store #waypoint which fish is moving towards
	private int _behaviourType; //used to check against in loops to reduce calls to enum stuff

	public int _numberOfWaypoints = 2; //used for waypoint creation in specified direction
	public float _followDistance = 1.2f;

	#endregion

	#region startup
	//used for clamping _waypoints
	private void OnValidate(){ 
		// Start reads _vectorList[1] and Return mirrors from index 1, so fewer than two waypoints
		// would index out of range.
		if (_numberOfWaypoints < 2) {_numberOfWaypoints = 2;} 
	}

	private void Start(){
		//get the dragon 
		_dragon = GameObject.Find("Dragon");

		//setup basics ... 
		isEnabled = wakeOnStart; //read as bool ... ugly but works
		//force 'simplify' enum type into an int so it does not use enumOperator call ... faster 
		_behaviourType = (int)_waypointBehaviour; 
		_currentWaypoint = 1; //next waypoint to move to 


		//populate waypoint vector container through loop
		_vectorList = new List<Vector3>();
		foreach (Transform t in transform) 
		{//transform not null and name contains waypoint
			// Positions are copied before the markers are destroyed, so the path survives their
			// removal at runtime.
			if (t.Equals(transform) != true && t.gameObject.name.Contains("Waypoint"))
			{	//for each set of waypoints
				_vectorList.Add(t.position); //add the current position to the list
				if (t.gameObject.name.Contains("Waypoint")) 
				{ //delete all waypoints before we set the original waypoint 
					Destroy(t.gameObject);//destroy object 
				}
			}
		}// end foreach loop 

		if (_behaviourType == 2) 
		{ //setup _vectorList for return to original position (out and back in stright line)
			// Return appends the inner waypoints in reverse; with 4 points [A,B,C,D] the list
			// becomes [A,B,C,D,C,B], and the modulo wrap then goes back to A.
			for (int i = 2; i < _numberOfWaypoints; i++) 
			{ //loops from end of _waypoint array to the beginning. 
				// This indexes with the inspector count, so it must match the number of children
				// actually found.
				Vector3 _tempVector = _vectorList[_numberOfWaypoints - i];
				//only keep one waypoint at front and back
				_vectorList.Add(_tempVector); //add to vector container
			}
		}

		//_waypointManager._numberOfWaypoints will now equal the updated size of vectorContainer
		_numberOfWaypoints = _vectorList.Count; 

	
		//set position of first waypoint in vectorContainer
		transform.position = _vectorList[0]; 
		
		//get the next target
		_targetPos = _vectorList[_currentWaypoint];
	}
	#endregion 
	
	public void Enable(){
		isEnabled = true;
	}

	//do update
	private void Update(){
		// Movement only starts once startDelay has counted below zero; a delay of 0 still waits
		// one frame.
		if (isEnabled && startDelay < 0) {

			// Distance is checked in x-y only, since z is forced to 0 below.
			if (Vector2.Distance ((Vector2)(transform.position), (Vector2)(_targetPos)) < _distanceToObject) {
					_currentWaypoint++; //increases the targeted waypoint 
					

					// Once deactivates on reaching the last index, but the lines below still run
					// this frame, so the modulo keeps the index in range.
					if (_behaviourType == 3 && _currentWaypoint == _numberOfWaypoints) {
						this.gameObject.SetActive(false);
					}
				
					//set currentWaypoint to 0 when it is the same as the total number of _waypoints
					//only if it need to restart its cycle
					if (_behaviourType != 0) {_currentWaypoint = _currentWaypoint % _numberOfWaypoints;}

					//reset object position to original location
					//if the fish has reached the end of its waypoint list 
					//when Once the fish will stop just before the final _waypoint
					//and when Repeat it will stop at the final waypoint
					if (_behaviourType == 0 && _currentWaypoint == _numberOfWaypoints ) {
						// Repeat teleports back to the first waypoint rather than swimming there.
						transform.position = _vectorList [0]; 
						_currentWaypoint = 1; //skips back to the start   
					}

					//assign new target based on current waypoint
					_targetPos = _vectorList [_currentWaypoint];
			}	//end if close to a waypoint

		//------------------------------------------------------------------------
		//float for following player / dragon
		float followDistance = _followDistance;
		// Doubling the range once chasing stops the fish flickering between chase and patrol at
		// the edge.
		if(playerIsTarget)
			followDistance *=2;

		//check dragon position for follow behaviour
		if (_followPlayer) {
			//check distance
			if ((this.transform.position-_dragon.transform.position).magnitude < followDistance
				&& (_dragon.transform.position - _vectorList[_currentWaypoint]).magnitude * 1.5f <followDistance){
					// The chase only starts when the dragon is within two thirds of the range from
					// the current waypoint, keeping the fish near its route.
					_targetPos = _dragon.transform.position;
					playerIsTarget = true;
			}else{
				playerIsTarget = false;
				_targetPos = _vectorList[_currentWaypoint];
			}
		}
		//------------------------------------------------------------------------

		//Rotation align 
			var desiredPos = _targetPos; //private var used just to stop fish going crazy
			// Flattening the target to the fish's own z keeps LookRotation in the x-y plane.
			desiredPos.z = transform.position.z; //stop fish from twirling 
			var desiredRot = Quaternion.LookRotation(desiredPos - transform.position, Vector3.forward);
			transform.rotation = Quaternion.Slerp(transform.rotation, desiredRot, Time.deltaTime * (_rotationSpeed));

      
      
			Vector3 position = transform.position;
			position.z = 0;
			// Writes the world position into localPosition, which only matches when the parent
			// sits at the origin.
			transform.localPosition = position;

			// Moving along the local forward means the fish travels where it faces, so a slow turn
			// rate curves the path.
			transform.Translate(Vector3.forward * _moveSpeed * Time.deltaTime, Space.Self); //now move the fishy 

		//if NOT enabled -> countdown until true
		}else if (isEnabled) {
			// The delay counts down only while enabled, so a fish woken later by Enable still
			// waits its full delay.
			startDelay -= Time.deltaTime;
		}

	} //end update



	/// <summary>
	/// Editor helper: keeps the first _numberOfWaypoints markers, removes the surplus, and adds
	/// spheres spaced 0.2 units along +x.
	/// </summary>
	public void createWaypoints(){
		//check if too many waypoints exist
		List<GameObject> waypoints = new List<GameObject> (); //create container for all old waypoints
		int currentWaypoints = 0;

		foreach (Transform t in transform) 
		{//transform not null and name contains waypoint
			if (t.Equals(transform) != true && t.gameObject.name.Contains("Waypoint"))
			{	//if _waypoints already exist
				//then use all available waypoints until the number of _waypoints is reached
				if (currentWaypoints > _numberOfWaypoints - 1){
					waypoints.Add(t.gameObject); //add the current object to the list
				}else{
					//used as a counter to tell when all 'trailing' waypoints should be removed
					//in the following loop 
					currentWaypoints++; 
				}
			}
		}


		//loops through all old waypoints
		foreach(GameObject g in waypoints)
		{//destory after cycling through all waypoints
			// DestroyImmediate is used because this runs in the editor, where a deferred Destroy
			// does not apply.
			DestroyImmediate(g);
		}//end foreach - destory all old waypoints

		//loop for creating waypoints
		for(var i = 0; i < _numberOfWaypoints; i++)
		{
			// Only indices past the existing markers are created, so markers the user has placed
			// keep their positions.
			if(i > currentWaypoints-1){
				GameObject w = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				w.transform.SetParent(transform); //secret object that will only be visible in virtual world via ctrl + B
				//set the size
				w.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
				//set the location of each waypoint
				Vector3 position = transform.position;
				position.x += (i+1)*0.2f;
				w.transform.position = position;
				//give it a name
				w.name = ("Waypoint_" + i);
			}
		}
	}

} //end class
