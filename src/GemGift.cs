/*
 * Gives one gem straight to the saved player data when tapped, then hides and destroys itself
 * after two seconds; further taps in that time are ignored.
 */
using UnityEngine;

public class GemGift : MonoBehaviour {

    private bool tapped;

    public void onTap() {
        if (!tapped) {
            Debug.Log("Gem Tapped");
            GetComponent<AudioSource>().Play();

            DataController.dataController.userData.playerData.gems++;
            GetComponent<SpriteRenderer>().enabled = false;
            Destroy(this.gameObject, 2f);
            tapped = true;
        }
    }
}
