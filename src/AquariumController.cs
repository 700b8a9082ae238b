using UnityEngine;

/// <summary>
/// Holds the aquarium's swim area and reads and raises the saved aquarium state.
/// </summary>
public class AquariumController : MonoBehaviour {

	public Rect bounds;
	public float happinessStep = 0.1f;

	// The aquarium's saved oxygen, which the fish follow.
	public float oxygenPercentage {
		get { return GameData.currentGame.aquariumData.oxygen; }
	}

	public Rect getBounds(){
		return bounds;
	}

	public void addHappiness(){
		GameData.currentGame.aquariumData.happiness += happinessStep;
		if (GameData.currentGame.aquariumData.happiness > 1) {
			GameData.currentGame.aquariumData.happiness = 1;
		}
	}
}
