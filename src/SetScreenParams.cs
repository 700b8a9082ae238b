/*
 * Caps the frame rate, and when the screen is taller than the scaled resolution it shrinks both
 * sides by the same ratio before going fullscreen.
 */
using UnityEngine;

public class SetScreenParams : MonoBehaviour {
    public int targetFramerate = 30;
    public bool scaleDown = true;
    public int scaledResolution = 720;

	// Use this for initialization
	void Start () {
        Application.targetFrameRate = targetFramerate;
        int w = Screen.width;
        int h = Screen.height;
        if (h > scaledResolution)
        {
            // Example: a height of 1080 against 720 gives a ratio of 1.5, so 1920x1080 becomes
            // 1280x720 and keeps its aspect ratio.
            float ratio = (float)h / scaledResolution;
            w = (int)(w / ratio);
            h = (int)(h / ratio);
        }
        Screen.SetResolution(w, h, true);
        // A negative sleep timeout keeps the screen from dimming.
        Screen.sleepTimeout = -1;
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
