/*
 * Resizes the health and oxygen bars in proportion to the values passed in, and writes the gem and
 * food counts into text labels; each update call sets the UI directly and keeps no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public GameObject _healthBar;
	public GameObject _oxygenBar;
	public GameObject _gemCounter;
	public GameObject _foodCounter;

	public float maxLives = 10;
	public float maxOxygen = 100;
	public int maxGems = 99;
	public int maxFood = 99;

	private float barWidth = 240;
	private float barHeight = 58;


	void Start ()
	{
	}

	public void updateHealth (int l){
		// Width scales linearly with maxLives and the height stays fixed; for example, l = 5 of 10
		// gives 0.5 × 240 = 120.
		float width = ((float)l / maxLives) * barWidth;
		RectTransform rectTransform = _healthBar.GetComponent<RectTransform>();
		rectTransform.sizeDelta = new Vector2(width, barHeight);
	}

	public void updateOxygen (int o){
		float width = ((float)o / maxOxygen) * barWidth;
		RectTransform rectTransform = _oxygenBar.GetComponent<RectTransform>();
		rectTransform.sizeDelta = new Vector2(width, barHeight);
		// Flashing uses the literal 100, not maxOxygen, both as its threshold and as the divisor
		// of the fraction passed to Flash.
		if (o < 100) {
			_oxygenBar.GetComponent<Flash>().shouldFlash(true, (float)o/100);
		} else {
			_oxygenBar.GetComponent<Flash>().shouldFlash(false, 0);
		}
	}

	public void updateGems (int m){
		// At or above maxGems the cap gets a plus, so 99 and 150 both show "99+".
		if (m < maxGems) {
			_gemCounter.GetComponent<Text> ().text = m.ToString ();
		} else {
			_gemCounter.GetComponent<Text> ().text = maxGems+"+";
		}
	}

	public void updateFood (int f){
		if (f < maxFood) {
			_foodCounter.GetComponent<Text> ().text = f.ToString ();
		} else {
			_foodCounter.GetComponent<Text> ().text = maxFood+"+";
		}
	}
}
