/*
 * Button handler that finds the GameController and asks it to open the menu conversation.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour {

	// Use this for initialization
	public MenuButton () {
	
	}

	public void Click(){
		GameObject.Find("GameController").GetComponent<GameController>().goToMenu();
	}

}
