/*
 * Health item that removes itself at load if its id is already collected. Otherwise the dragon
 * touching it gains 3 health and the id is recorded. The item then plays its sound, hides its
 * sprite and is destroyed two seconds later. While time runs, it bobs vertically.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour {

    /// <summary>
    /// Key in the shared collectedObjects list, also used by food and gem pickups.
    /// </summary>
    public int id;

    private AudioSource sound;
    private SpriteRenderer sRenderer;

    bool pickedUp;

    private void Start() {
        if (GameData.currentGame.worldData.collectedObjects.Contains(id)) {
            DestroyImmediate(this.gameObject);
        } else {
            sound = GetComponent<AudioSource>();
            sRenderer = GetComponent<SpriteRenderer>();
        }
    }

    void OnTriggerEnter(Collider other) {
        // Stops repeat healing while the destroy is pending.
        if (!pickedUp) {
            if (other.GetComponent<DragonController>() != null) {
                other.GetComponent<DragonController>().addHealth(3);
                GameData.currentGame.worldData.collectedObjects.Add(id);
                sound.Play();
                sRenderer.enabled = false;
                Destroy(this.gameObject, 2f);
                pickedUp = true;
            }
        }
    }

    // Update is called once per frame

    void Update () {
        if(Time.timeScale != 0) {
            // Only y changes. Offsets accumulate per frame, with a wider range than the other
            // pickups.
            transform.position = new Vector3(transform.position.x,
                                                transform.position.y + Mathf.Lerp(-0.005f, 0.005f, Mathf.PingPong(Time.time, 1)),
                                                transform.position.z);
        }
	}
}
