/*
 * Flips an Image between its starting colour and a fixed light blue while flashing is on. Each
 * flip happens once more than interval seconds have passed. When flashing is switched off, the
 * starting colour is restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flash : MonoBehaviour {

    bool flash;
    float interval;
    float flashTimer;
    bool show;

    Image image;
    Color normalColor;
    Color flashColor;
    
	// Use this for initialization
	void Start () {
        interval = 0.3f;
        show = true;
        image = GetComponent<Image>();

        // Captured once at Start; any later colour change is overwritten when flashing stops.
        normalColor = image.color;
        flashColor = new Color(0.54f, 0.68f, 0.89f);
    }

    /// <summary>
    /// Also replaces the 0.3 s interval set in Start.
    /// </summary>
    public void shouldFlash(bool f, float i) {
        flash = f;
        interval = i;
    }
	
	// Update is called once per frame
	void Update () {
        if (flash) {
            flashTimer += Time.deltaTime;

            if (flashTimer > interval) {
                show = !show;
                // The timer is set to zero rather than reduced, so time beyond the interval is
                // dropped and flips drift with frame rate.
                flashTimer = 0f;

                if (show) {
                    image.color = normalColor;
                } else {
                    image.color = flashColor;
                }
            }
        } else {
            // Restores the normal colour only if the last flip left it showing the flash colour.
            if (!show) {
                show = true;
                image.color = normalColor;
            }
        }
	}
}
