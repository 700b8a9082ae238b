/*
 * Gem item that removes itself at load if its id is already collected. Otherwise the dragon
 * touching it gains one gem and the id is recorded. The item then plays its sound, hides its
 * sprite and is destroyed two seconds later. While time runs, it drifts each frame.
 */
using UnityEngine;

public class GemPickup : MonoBehaviour {

    /// <summary>
    /// Key in the shared collectedObjects list, also used by food and health pickups.
    /// </summary>
    public int id;

    private AudioSource sound;
    private SpriteRenderer sRenderer;

    bool triggered;

    private void Start() {
        if (GameData.currentGame.worldData.collectedObjects.Contains(id)) {
            // Removed at once so a collected gem never appears again.
            DestroyImmediate(this.gameObject);
        } else {
            sound = GetComponent<AudioSource>();
            sRenderer = GetComponent<SpriteRenderer>();
            triggered = false;
        }
    }

    void OnTriggerEnter(Collider other) {
        // Stops repeat awards while the destroy is pending.
        if (!triggered) {
            if (other.GetComponent<DragonController>() != null) {
                other.GetComponent<DragonController>().addGems(1);
                GameData.currentGame.worldData.collectedObjects.Add(id);
                sound.Play();
                sRenderer.enabled = false;
                Destroy(this.gameObject, 2f);
                triggered = true;
            }
        }
    }

    // Update is called once per frame
    void Update() {
        if (Time.timeScale != 0) {
            // Offsets accumulate each frame, moving the gem slightly back and forth with the
            // PingPong cycle; paused time (timeScale 0) freezes it.
            transform.position = new Vector3(transform.position.x + Mathf.Lerp(-0.001f, 0.001f, Mathf.PingPong(Time.time, 1)),
                                                transform.position.y + Mathf.Lerp(-0.002f, 0.002f, Mathf.PingPong(Time.time, 1)),
                                                transform.position.z);
        }
    }
}
