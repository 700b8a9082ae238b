/*
 * Drives the dragon's Animator each frame. A Speed parameter comes from the body's velocity scaled
 * by age, and Hit, Dash and Bash are one-shot triggers that other scripts request through the
 * public methods; each fires on the next Update.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	private Rigidbody rb;
	private Animator animator;

    private Appearance dragonAppearance;

    private bool isHit;
	private bool dashPressed;
	private bool bashPressed;
    // Use this for initialization
    void Start () {
		rb = GetComponent<Rigidbody> ();
		animator = GetComponentInChildren<Animator> ();
        dragonAppearance = GetComponent<Appearance>();
    }
	
	// Update is called once per frame
	void Update () {
		// Younger dragons animate faster: age 0 gives 1.5 and age 100 gives 1.0.
		float speedMultiplier = (0.5f*((100-dragonAppearance.age)/100.0f))+1;
		float speed = rb.velocity.magnitude;
		// Velocity is clamped to 0.01 through 1 before scaling, so Speed never reaches zero and
		// never exceeds the age multiplier.
		if (speed < 0.01f) {
			speed = 0.01f;
		}
		if (speed > 1) {
			speed = 1;
		}
		speed *= speedMultiplier;
		animator.SetFloat("Speed",speed);
		// Each flag is cleared once its trigger is set, so every request fires exactly once.
		if (isHit) {
			animator.SetTrigger("Hit");
			isHit = false;
		}
		if (dashPressed) {
			animator.SetTrigger("Dash");
			dashPressed = false;
		}
		if (bashPressed) {
			animator.SetTrigger("Bash");
			bashPressed = false;
		}
    }
		
	public void playHitAnimation(){
		isHit = true;
	}

	public void playDashAnimation(){
		dashPressed = true;
	}

	public void playBashAnimation(){
		bashPressed = true;
	}
}
