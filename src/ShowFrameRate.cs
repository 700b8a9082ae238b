/*
 * Adds up the time and number of frames across Update calls. Once more than two seconds have
 * passed, it writes the average frame rate and the dragon's level, speed and ability values from
 * DataController.dataController into the attached Text, then resets both counters for the next
 * period.
 */
using UnityEngine;
using UnityEngine.UI; // required when Using UI elements.

/// <summary>
/// Utility class for displaying the current frame rate in a UI object.
/// Note: This component must be attached to a GameObject with a UI Text component.
/// </summary>
[RequireComponent(typeof(Text))]
public class ShowFrameRate : MonoBehaviour {

	private float deltaTime; // The amount of time that has elapsed
	private int frames;      // The number of frames that have elapsed during this period

	private Text label;  // Reference to the label that displays the frame rate

	/// <summary>
	/// Called on the frame when a script is enabled just before any of the Update methods is called the first time.
	/// </summary>
	void Start() {
		// Retrieve the UI text componnet
		label = GetComponent<Text>();
	}

	/// <summary>
	/// Called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update() {
		deltaTime += Time.deltaTime;

		// If more than two seconds have passed, update the label with new frame rate.
		if (deltaTime > 2.0f) {
			// This runs before frames++, so the frame that passes two seconds adds its time to the
			// period being reported but is counted in the next one.
			updateLabel();
		}

		// Count the frame
		frames++;
	}

	void updateLabel()
	{
		// Average over the period: for example, 120 frames in 2.01 s gives 59.70 after F2
		// formatting.
		float frameRate = frames / deltaTime;
		string text = string.Format(" {0:F2} fps", frameRate);
		text = text + "\n Level: " + DataController.dataController.userData.dragonData.level;
		text = text + "\n Speed: " + DataController.dataController.userData.dragonData.maxSpeed;
		text = text + "\n Dash: " + DataController.dataController.userData.dragonData.ablt_dash;
		text = text + "\n Light: " + DataController.dataController.userData.dragonData.ablt_light;
		text = text + "\n Bash: " + DataController.dataController.userData.dragonData.ablt_bash;
		label.text = text;

		// Reset counters
		deltaTime = 0;
		frames = 0;
	}
}
