/*
 * Hides its sprite at start and places the dragon and the CameraController object on its position
 * when SpawnDragon is called. When its trigger is entered, it reports its _id to the parent's
 * SpawnController. It switches its material when told whether it is active.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
	public GameObject _Dragon;
	public float cameraZoom;
	public int _id;

	public Material activeSpawnMaterial;
	public Material inactiveSpawnMaterial;

	// Use this for initialization
	void Start ()
	{
		GetComponent<SpriteRenderer>().enabled = false;
	}

	public void SpawnDragon()
	{
		Vector3 spawnPosititon = transform.position;
		// The depth is fixed at 0.5, so the dragon and camera share it whatever the spawn's own z
		// is.
		spawnPosititon.z = 0.5f;
		_Dragon.transform.position = spawnPosititon;
		GameObject.Find("CameraController").transform.position = spawnPosititon;
		_Dragon.GetComponent<PlayerMovement>().setCamOffsetZ(cameraZoom);
	}

	void OnTriggerEnter()
	{
		transform.parent.gameObject.GetComponent<SpawnController>().setActiveSpawn(_id);
	}

	public void setActiveState(bool state)
	{
		if(state)
		{
			GetComponent<Renderer>().material = activeSpawnMaterial;
		}
		else
		{
			GetComponent<Renderer>().material = inactiveSpawnMaterial;
		}
	}
}
