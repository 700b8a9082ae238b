using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// On-screen joystick: the first finger that moves past the threshold owns the stick until it
/// lifts.
/// </summary>
public class TouchInput : MonoBehaviour {

	public float maxControlMovement;
	public float minControlMovement;
	public GameObject _dragon; //dragon will be easier to pass as game scene only has dragon as a player
	private GameObject _controlStick; 
	private GameObject _controlBase;
	private GameObject _controlTop;
	private GameObject _dashL;
	private GameObject _dashR;
	private GameObject _bashL;
	private GameObject _bashR;

	public GameObject _DragonModel;

	public AudioClip dashSound;
	public AudioClip bashSound;
	private AudioSource dashSource;
	private AudioSource bashSource;

	private bool _illuminationActive;
	private PlayerMovement _playerMovement;

	private Vector2 _stickStart; //vector2 because movement only occures on a flat x-y
	private Vector2 _stickLocation;
	private bool _controlStickActive;

	private int _stickTouchID;

	public float _dashRechargeTime;
	private float _dashTimer;

	public bool _UserControlActive = true;

	private CanvasGroup controlGroup;

	private bool canDash;
	private bool canBash;

	// Use this for initialization
	void Start () {
		//get game objects for later use
		_bashL = GameObject.Find("Bash_L");
		_dashL = GameObject.Find("Dash_L");
		_bashR = GameObject.Find("Bash_R");
		_dashR = GameObject.Find("Dash_R");
		_controlStick = GameObject.Find("ControlStick"); //entire assembley that contains the movement control
		_controlBase = GameObject.Find("Stick_base"); //'rotation' point of the stick
		_controlTop = GameObject.Find("Stick_top"); //starting point of the stick

		_controlStick.SetActive(false); //disable all visuals
		_playerMovement = _dragon.GetComponent<PlayerMovement>(); //get the playermovement script
		// -1 means no finger owns the stick.
		_stickTouchID = -1; // set the id of the controller to a value unattainable for a point
		controlGroup = _controlStick.transform.parent.GetComponent<CanvasGroup>();

		// Hide all elements
		activateButtons(0);

		// Changes the shared material, which affects every renderer using it.
		_DragonModel.GetComponent<Renderer>().sharedMaterial.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
		dashSource = AddAudio(dashSound,false,false,1f);
		bashSource = AddAudio(bashSound,false,false,1f);

		// Abilities are read once, so unlocks during a scene show only after a reload.
		canDash = DataController.dataController.userData.dragonData.ablt_dash;
		canBash = DataController.dataController.userData.dragonData.ablt_bash;
	}
	
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol) {
		AudioSource newAudio = (AudioSource) gameObject.AddComponent (typeof(AudioSource));
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
	
	// Update is called once per frame
	void Update () {
		//test if user input is grated 
		if (_UserControlActive == true) {
			for (int i = 0; i < Input.touchCount; i++) {
				//Moving 
				if (Input.GetTouch (i).phase == TouchPhase.Moved) {
			
					// stick is inactive || the stick contains order top the processed finger is assigned to the on stick movement 
					if (Input.GetTouch (i).fingerId == _stickTouchID || _stickTouchID == -1) {

						//check if stick is active - no: then activate the stick
						if (Input.GetTouch (i).deltaPosition.magnitude > minControlMovement) {
							// Starting at position minus delta puts the stick origin where the
							// drag began.
							enableControlStick (Input.GetTouch (i).fingerId, Input.GetTouch (i).position - Input.GetTouch (i).deltaPosition);
						}

						//calculate difference between stick start and finger position
						_stickLocation = Input.GetTouch (i).position;

					}
				}
				//Touch Ended or Canceled - check if its our touch 
				if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {
					if (Input.GetTouch (i).fingerId == _stickTouchID) {	
						disableControlStick ();
					}
				}
			}

			//if stick is active
			if (_controlStickActive == true) {
				//add difference to stick image position which will move the stick
				Vector3 _tmpLocation = _stickLocation - _stickStart;

				//clamp to max distance
				if (_tmpLocation.magnitude > maxControlMovement) {
					// Clamping keeps the force passed below at magnitude 1 or less.
					_tmpLocation = _tmpLocation.normalized * maxControlMovement;
				}

				//set the control stick to the correct position
				_controlTop.transform.localPosition = _tmpLocation;

				//calculate angle and convert it to positive (only needed for image rotation)
				var _angle = Vector2.Angle (new Vector2 (1, 0), new Vector2 (_tmpLocation.x, _tmpLocation.y));
				// Vector2.Angle is 0–180, so below the x-axis it is negated for a full turn.
				_angle = (_tmpLocation.y > 0 ? _angle : -_angle);
			
				//calculate control base rotation
				var _newRot = Quaternion.AngleAxis (_angle, Vector3.forward);
				_controlBase.transform.localRotation = _newRot;

				//calculate magnitude and move base image
				_controlBase.transform.localScale = new Vector3 ((_tmpLocation / 10).magnitude, 1, 1);

				_playerMovement.force(_tmpLocation / maxControlMovement);

				if (controlGroup.alpha < 1) {
					controlGroup.alpha += 0.1f;
				}
			} else { //not active
				if (controlGroup.alpha > 0) {
					controlGroup.alpha -= 0.1f;
				}else{
					// Buttons hide only once the fade has reached zero.
					activateButtons(0);
				}
			}
			if(_dashTimer > 0 ){ //check if dash is ready 
				_dashTimer -= Time.deltaTime;
			}else{ //timer ran out
				// Snapping to exactly 0 is what lets the equality checks in dash and bash succeed.
				_dashTimer = 0;
			}
		}else{ // user input is disabled
			disableControlStick();

			if (controlGroup.alpha > 0) {
				controlGroup.alpha -= 0.1f;
			}
		}
	} //end of update 

	private void enableControlStick(int id, Vector2 position){
		// Later moves by the same finger do not reset the origin.
		if(_controlStickActive == false){ //only excecute once when touch has moved
			//set the finger that all control movement is based on
			_stickTouchID = id;
			_stickStart = position;

			//set all images to enabled & show them ... only when we start
			_controlStick.SetActive(true);

			_controlStickActive = true; //only excecute once when touch has moved

			_controlStick.transform.position = _stickStart;

			//show correct buttons
			if(_stickStart.x < (Screen.width / 2f)){
				activateButtons(2);
			}else{
				activateButtons(1);
			}
		}
	}

	//Show control buttons for when user has touched screen
	//side = 0:none, 1:left, 2:right
	private void activateButtons(int side){
		switch (side) {
		case 0:
			_dashL.SetActive(false);
			_bashL.SetActive(false);
			_dashR.SetActive(false);
			_bashR.SetActive(false);
			break;

		case 1:
			if(canDash)
				_dashL.SetActive(true);
			if(canBash)
				_bashL.SetActive(true);
			_dashR.SetActive(false);
			_bashR.SetActive(false);
			break;

		case 2:
			_dashL.SetActive(false);
			_bashL.SetActive(false);
			if(canDash)
				_dashR.SetActive(true);
			if(canBash)
				_bashR.SetActive(true);
			break;
		}
	}
		
	//function disables all control activity
	private void disableControlStick(){
		_controlTop.transform.localPosition = new Vector3(0,0,0); 
		_controlBase.transform.localScale = new Vector3(1,1,1);
		// Releasing the stick also stops the dragon.
		_playerMovement.force(new Vector3(0,0,0));

		//make the control sitck disapear
		_controlStick.SetActive(false);

		//set the active state to false
		_controlStickActive = false;

		//set the touch id to unknown / not being used
		_stickTouchID = -1; 
	}

	public void dashClicked(){
		if(_dashTimer == 0){ //check if dash is ready
			dashSource.Play();
			_playerMovement.dash();
			_dashTimer = _dashRechargeTime;
		}
	}

	public void bashClicked(){
		// Bash shares the dash cooldown, so using either blocks both.
		if(_dashTimer == 0){ //check if dash is ready
			bashSource.Play();
			_playerMovement.bash();
			_dashTimer = _dashRechargeTime;
		}
	}
}
