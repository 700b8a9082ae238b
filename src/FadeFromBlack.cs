/*
 * Fades its Image from opaque black to transparent over duration seconds once the scene starts,
 * then stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeFromBlack : MonoBehaviour {

    Image fade;
    bool active;
    float alpha;
    public float duration = 1.5f;

    Color c = new Color(0f, 0f, 0f, 1f);



    // Use this for initialization
    void Start () {
        fade = GetComponent<Image>();
        alpha = 1f;
        fade.color = c;

        active = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (active) {
            if (alpha > 0) {
                // For example, a duration of 1.5 at 60 fps removes about 0.011 alpha per frame.
                alpha -= Time.deltaTime / duration;

                // Clamping makes the last visible frame exactly transparent; the next frame ends
                // the fade.
                if (alpha < 0f) {
                    alpha = 0f;
                }

                c.a = alpha;
                fade.color = c;
                Debug.Log("Fade: " + alpha);
            } else {
                active = false;
                Debug.Log("Fade Finished");
            }
        }
	}
}
