using UnityEngine;
using UnityEngine.UI;

public class GemCounterAquarium : MonoBehaviour {

    Text gemText;

	// Use this for initialization
	void Start () {
        gemText = GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        // Re-read every frame so gem changes from any script show at once.
        gemText.text = DataController.dataController.userData.playerData.gems.ToString();
    }
}
