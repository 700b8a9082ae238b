/*
 * Moves the player dragon using forces that other scripts queue through force(); Update applies
 * them once and then clears them. Each frame it turns the dragon toward its velocity and applies
 * the queued input under a speed cap that a dash raises. Input is skipped while the dragon's hit
 * clock runs. The camera rig is eased toward a point ahead of the dragon, and drifts to random
 * offsets when the dragon is idle.
 */
using System;
using UnityEngine;
    public class PlayerMovement : MonoBehaviour {

	public float _topSpeed = 1f;
	public float _dashBoost = 1f;
	public float _dashTime = 1f;
	float _dashTimer;

	public float _acceleration = 12f;

	Rigidbody rb;
	Vector3 appliedForce;
	GameObject camController;

    Vector3 camOffset;
    public float camOffsetZ;

    DragonController dragonController;

    AnimationController animController;

    float idleTimer;
	// Use this for initialization
	void Start () {
        animController = GetComponent<AnimationController>();
        camOffset = new Vector3(0, 0, 0);
		rb = GetComponent<Rigidbody> ();
		appliedForce = new Vector3 (0, 0, 0);
		camController = Camera.main.transform.parent.gameObject;
        dragonController = GetComponent<DragonController>();
		_topSpeed = DataController.dataController.userData.dragonData.maxSpeed;
	}
	
	// Update is called once per frame
	void Update () {

		if (rb.velocity.magnitude > 0.1f) {
			Vector3 v = rb.velocity.normalized;
			// The depth part is replaced with half the vertical part before the rotation is built.
			v.z = v.y/2.0f;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(v), Time.deltaTime * 5.0f);
		}

		float topSpeed = _topSpeed;
		float acceleration = _acceleration;
		// During a dash the cap rises by _dashBoost and acceleration triples.
		if (_dashTimer > 0) {
			topSpeed += _dashBoost;
			acceleration *= 3;
		}

        Vector3 velocity = rb.velocity;
        
        // Steering is withheld during the hit clock, so it does not override the knockback
        // velocity set on contact.
        if (dragonController._hitClock == 0)
        {
            velocity += appliedForce * Time.deltaTime * acceleration;
            // If the predicted velocity exceeds the cap, the velocity is set directly at the cap;
            // otherwise the input is passed in as a Rigidbody force.
            if (velocity.magnitude > topSpeed)
            {
                velocity = velocity.normalized * topSpeed;
                rb.velocity = velocity;
            }
            else
            {
                rb.AddForce(appliedForce * Time.deltaTime * acceleration);
            }
        }

        //reseting force for next loop
		appliedForce = Vector3.zero;


		//camera movement

        if (rb.velocity.magnitude < 0.1f) {
            idleTimer+=Time.deltaTime;
        } else {
            idleTimer = 0f;
        }

        //Idle Timer 1
        float speed = 1.0f;
        // Until 5 seconds of idling the camera uses the plain offset at full follow speed; after
        // that it eases five times slower.
        if (idleTimer < 5f) {
            camOffset = new Vector3 (0, 0, camOffsetZ);
		} else {
			speed = 0.2f;
		}
		//Idle Timer 2
		if (idleTimer > 10f) {
			// Past 10 seconds of idling, resetting the timer to 5 produces a new random offset
			// every 5 seconds.
			camOffset = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-1f, 0f));
			idleTimer = 5f;
		}

		// The camera aims where the dragon will be after 1.2 seconds at its current velocity.
		Vector3 pos = (transform.position + rb.velocity*1.2f)+camOffset;

		camController.transform.position = Vector3.Lerp(camController.transform.position, pos, Time.deltaTime*speed);

		if (_dashTimer > 0) {
			_dashTimer -= Time.deltaTime;
		}
	}

    public void setCamOffsetZ(float z)
    {
        camOffsetZ = z;
    }

	public void force(Vector3 force){
		// Forces add up until the next Update uses and clears them.
		appliedForce += force;

	}

    public void dash() {
        animController.playDashAnimation();
		// A dash lasts _dashTime seconds, counted down at the end of Update.
		_dashTimer = _dashTime;
    }

    public void bash()
    {
        animController.playBashAnimation();
    }
}
