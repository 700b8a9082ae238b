/*
 * Fades its Image from transparent to opaque black over the seconds passed to fadeOut, then stays
 * black.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeToBlack : MonoBehaviour {

    Image fade;
    float alpha;
    float duration;
    bool active;

    Color c = new Color(0f, 0f, 0f, 0f);

    // Use this for initialization
    void Start () {
        fade = GetComponent<Image>();
        active = false;
    }

    /// <summary>
    /// Must be called after Start has assigned fade. Each call restarts from transparent.
    /// </summary>
    public void fadeOut(float seconds) {
        duration = seconds;
        active = true;
        alpha = 0f;
        c.a = alpha;
        fade.color = c;
    }
	
	// Update is called once per frame
	void Update () {
        if (active) {
            if (alpha < 1) {
                // A duration of 0 yields infinity, which the clamp below turns into an immediate
                // jump to black.
                alpha += Time.deltaTime / duration;

                if (alpha > 1) {
                    alpha = 1;
                }

                c.a = alpha;
                fade.color = c;
            } else {
                active = false;
            }
        } 
	}
}
