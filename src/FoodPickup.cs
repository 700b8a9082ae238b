/*
 * Food item that removes itself at load if its id is already recorded as collected. Otherwise it
 * waits for the dragon to touch it, grants 5 food and records the id. It then plays its sound,
 * hides its sprite and destroys itself two seconds later so the sound can finish. While time runs,
 * it drifts slightly each frame.
 */
using UnityEngine;

public class FoodPickup : MonoBehaviour {

    /// <summary>
    /// Key in the shared collectedObjects list, which gem and health pickups also use.
    /// </summary>
    public int id;
    private AudioSource sound;
    private SpriteRenderer sRenderer;

    bool triggered;

    private void Start() {
        if (GameData.currentGame.worldData.collectedObjects.Contains(id)) {
            // Removed at once so an already collected item never appears this session.
            DestroyImmediate(this.gameObject);
        } else {
            sound = GetComponent<AudioSource>();
            sRenderer = GetComponent<SpriteRenderer>();
            triggered = false;
        }
    }

    void OnTriggerEnter(Collider other) {
        // Blocks repeat awards during the two seconds before the object is destroyed.
        if (!triggered) {
            if (other.GetComponent<DragonController>() != null) {
                other.GetComponent<DragonController>().addFood(5);
                GameData.currentGame.worldData.collectedObjects.Add(id);
                sound.Play();
                sRenderer.enabled = false;
                Destroy(this.gameObject, 2f);
                triggered = true;
            }
        }
    }

    // Update is called once per frame
    void Update () {
        if(Time.timeScale != 0) {
            // The offset is added to the current position every frame, so movement builds up. It
            // is negative while PingPong is below 0.5 and positive above, giving a back-and-forth
            // drift whose size depends on frame rate.
            transform.position = new Vector3(transform.position.x + Mathf.Lerp(-0.001f, 0.001f, Mathf.PingPong(Time.time, 1)),
                                                transform.position.y + Mathf.Lerp(-0.002f, 0.002f, Mathf.PingPong(Time.time, 1)),
                                                transform.position.z);
        }
	}
}
