/*
 * Shows one encyclopedia page at a time from a JSON asset picked by the stored language, and
 * changes page by button or horizontal swipe. populateWiki draws the page at pageId, saves it, and
 * toggles the prev, next, unlock and AR buttons. nextPage and prevPage wrap around and skip pages
 * already flagged unlocked, while unlockSection spends gems, flags the page and moves on.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class WikiController : MonoBehaviour
{
	private int pageId;
	private int numberOfPages;
	public TextAsset wikiText;
	JSONNode wikiData;
	public GameObject dayTitle;
	public GameObject title;
	public GameObject text;
	public GameObject arButton;
	public GameObject heroImage;
	public GameObject buttonNext;
	public GameObject buttonPrev;
	public GameObject buttonUnlock;
	private AudioSource sound;
	private int unlockCost;

	private int minSwipe = 8;
	private bool canSwipe = true;

	void Start ()
	{
		// wikiData is the page array for the current language, and its Count sets where paging
		// wraps.
		wikiData = JSON.Parse(wikiText.text)[PlayerPrefs.GetString("Language")];
		numberOfPages = wikiData.Count;
		pageId = 0;
		Debug.Log ("Page ID: "+pageId);
		buttonUnlock.SetActive (false);
		populateWiki ();
		sound = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// canSwipe allows one page turn per touch gesture and is reset only once every finger is
		// lifted.
		if (canSwipe) {
			for (var i = 0; i < Input.touchCount; ++i) {
				if (Input.GetTouch (i).phase == TouchPhase.Moved) {
					// A rightward drag of more than minSwipe pixels in one frame goes back, and a
					// leftward drag goes forward.
					if (Input.GetTouch (i).deltaPosition.x > minSwipe) {
						prevPage ();
						canSwipe = false;
					} else if (Input.GetTouch (i).deltaPosition.x < -minSwipe) {
						nextPage ();
						canSwipe = false;
					}
				}
			}
		}
		if (Input.touchCount == 0) {
			canSwipe = true;
		}
	}

	void populateWiki(){
		PlayerPrefs.SetInt ("WikiPage", pageId);
		int needUnlockingTo = wikiData [pageId] ["unlockCost"].AsInt;
		unlockCost = needUnlockingTo;
		int gemnum = DataController.dataController.userData.playerData.gems;
		if (pageId < 1) {
			buttonPrev.SetActive(false);
		} else {
			buttonPrev.SetActive(true);
		}
		// With 5 pages, only pageId 4 is greater than 3, so only the last page hides Next.
		if (pageId > numberOfPages-2) {
			buttonNext.SetActive(false);
		} else {
			buttonNext.SetActive(true);
		}

		// An unset key reads as 0, so a page with a positive cost shows Unlock instead of Next
		// until it is flagged, and Unlock is enabled only if there are enough gems.
		if (PlayerPrefs.GetInt ("unlockedWiki_"+pageId) == 0 && needUnlockingTo>0) {
			buttonNext.SetActive(false);
			buttonUnlock.SetActive(true);
			if (gemnum < needUnlockingTo){
				buttonUnlock.GetComponent<Button>().interactable = false;
			} else {
				buttonUnlock.GetComponent<Button>().interactable = true;
			}
			buttonUnlock.GetComponentInChildren<Text> ().text = "Unlock "+unlockCost + "    ";
		} else {
			buttonUnlock.SetActive(false);
		}

		title.GetComponent<Text> ().text = wikiData[pageId]["Title"];
		dayTitle.GetComponent<Text> ().text = wikiData[pageId]["Title_start"];
		text.GetComponent<Text> ().text = wikiData [pageId] ["Text"];
		// The hero sprite is looked up by page index, so the images must be named 0, 1, 2 and so
		// on.
		heroImage.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("WIkiImages/"+pageId);

		int arid = wikiData [pageId] ["ArId"].AsInt;
		if (arid != -1) {
			arButton.SetActive (true);
			GameObject.Find ("DataController").GetComponent<DataController>().setWikiPageId(pageId);
		} else {
			arButton.SetActive (false);
		}
	}

	public void StartArScene(){
		playSound ();
		Application.LoadLevel ("ArScene");
	}

	public void goToMenu(){
		playSound ();
		Application.LoadLevel("Menu");
	}

	public void nextPage(){
		playSound ();
		pageId++;
		// Modulo wraps past the last page back to page 0.
		pageId = pageId%numberOfPages;
		// Pages flagged unlocked are passed over, so paging only ever lands on unflagged pages.
		if (PlayerPrefs.GetInt ("unlockedWiki_"+pageId) == 1) {
			nextPage ();
		} else {
			populateWiki ();
		}
	}

	public void prevPage(){
		playSound ();
		pageId--;
		if (pageId < 0) {
			// Adding numberOfPages keeps the index non-negative, so -1 becomes the last page.
			pageId+=numberOfPages;
		}
		pageId = pageId%numberOfPages;
		if (PlayerPrefs.GetInt ("unlockedWiki_"+pageId) == 1) {
			prevPage ();
		} else {
			populateWiki ();
		}
	}

	public void unlockSection(){
		// Gems are checked against GameData here, while populateWiki reads DataController's value
		// to enable the button.
		if (GameData.currentGame.playerData.gems >= unlockCost) {
			PlayerPrefs.SetInt ("unlockedWiki_"+pageId, 1);
			buttonUnlock.SetActive(false);
			GameData.currentGame.playerData.gems-=unlockCost;
			nextPage ();
			Serializer.Save();
		}
	}

	public void visitWebsite(){
		Application.OpenURL ("http://www.project-site.example/");
	}

	private void playSound(){
		sound.Play ();
	}
}
