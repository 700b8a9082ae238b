/*
 * Fades the screen toward black as the player nears this trigger and changes scene once close
 * enough. OnTriggerEnter starts tracking the player object; Update sets the "Fade" image alpha
 * from the distance; leaving the trigger stops tracking and clears the fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitTrigger : MonoBehaviour {

    public string scene;
    public int spawnInScene;
    public GameObject gameController;

    GameObject fade;
    Image fadeImage;
    GameObject dragon;
    Color c = new Color(0f, 0f, 0f, 0f);

    // Use this for initialization
    void Start () {
        GetComponent<SpriteRenderer>().enabled = false;
        fade = GameObject.Find("Fade");
        fadeImage = fade.GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
        if (dragon != null) {
            Vector3 diff = dragon.transform.position - transform.position;
            float dist = Mathf.Abs(diff.magnitude);

            float alpha = 0f;
            

            if (dist < 1.5f) {
                // Alpha rises linearly from 0 at distance 1.5 to 1 at distance 1. For example,
                // distance 1.25 gives 0.5.
                alpha = 1 - (dist - 1)/0.5f;
            }

            

            // Under 1 unit, the spawn id is stored for the next scene before goToScene is
            // requested, and this repeats on every frame the player stays that close.
            if (dist < 1f) {
                GameData.currentGame.dragonData.spawnID = spawnInScene;
                gameController.GetComponent<GameController>().goToScene(scene);
            }

            c.a = alpha;
            fadeImage.color = c;
        }
	}

    void OnTriggerEnter(Collider other) {
        if (other.GetComponent<PlayerMovement>() != null) {
            dragon = other.gameObject;
            c.a = 0f;
            fadeImage.color = c;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.GetComponent<PlayerMovement>() != null) {
            dragon = null;
            c.a = 0f;
            fadeImage.color = c;
        }
    }
}
