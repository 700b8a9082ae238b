using UnityEngine;

/// <summary>
/// A light fish that swims to the dragon and follows it once called, and back home when dismissed.
/// </summary>
public class LightBuddy : MonoBehaviour {

	public float speed = 2f;
	Vector3 home;
	GameObject dragon;
	bool following;

	void Start () {
		home = transform.position;
		dragon = GameObject.Find("Dragon");
	}

	void Update () {
		Vector3 target = following ? dragon.transform.position : home;
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * speed);
	}

	public void call(){
		following = true;
	}

	public void dismiss(){
		following = false;
	}
}
