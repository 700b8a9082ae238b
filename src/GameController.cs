/*
 * Sets up a play scene and handles pausing and leaving it. Awake raises lives to at least 3 and
 * oxygen to at least 6, then has SpawnController place the dragon at the saved spawn. Start
 * unpauses and sizes the dragon by its age. Once dash is unlocked, Start shows conversation 50 a
 * single time, guarded by a PlayerPrefs flag. goToMenu opens conversation 49 and marks the menu
 * request, so endConversation saves and loads the Aquarium only when that conversation finishes.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	private bool isPaused;
	private AudioSource sound;
	private DialogController dc;
	private bool menuPressed;
	
	void Awake()
	{
		int spawnID = GameData.currentGame.dragonData.spawnID;
		if(GameData.currentGame.dragonData.lives < 3)
			GameData.currentGame.dragonData.lives = 3;

		if(GameData.currentGame.dragonData.oxygen < 6)
			GameData.currentGame.dragonData.oxygen = 6;
		SpawnController _sc = GameObject.Find("SpawnController").GetComponent<SpawnController>();
		//Spawns the dragon where it left off

		_sc.setActiveSpawn(spawnID);
		_sc.spawnDragon();
	}

	// Use this for initialization
	void Start () {
		setPaused(false);
		menuPressed = false;
		dc = GameObject.Find("DialogController").GetComponent<DialogController>();
		GameObject.Find("Dragon").GetComponent<Appearance>().age = DataController.dataController.userData.dragonData.age;

		if(DataController.dataController.userData.dragonData.ablt_dash && PlayerPrefs.GetInt("dialogShown50") == 0){
			Invoke("showDashDialog",.5f);
		}

		sound = GetComponent<AudioSource>();
	}
	
	void showDashDialog(){
		PlayerPrefs.SetInt("dialogShown50",1);
		dc.beginConversation(50,this.gameObject, true);
	}

	public void endConversation(bool isFinished){
		if(isFinished && menuPressed){
			Serializer.Save();
			SceneManager.LoadScene("Aquarium");
		}
		// Cleared on every end so that a later, unrelated conversation does not trigger the menu
		// exit.
		menuPressed = false;
	}

	public void goToMenu(){
		playSound();
		menuPressed = true;
		dc.beginConversation(49,this.gameObject, true);
	}

	public void goToScene(string scene){//only one scene item
		Serializer.Save();
		SceneManager.LoadScene(scene);
	}

	public void setPaused(bool p){
		isPaused = p; 
		if(isPaused){
			Time.timeScale = 0;
		}else{
			Time.timeScale = 1;
		}
	}
	public bool getPauseState(){
		return isPaused; 
	}

	private void playSound(){
		sound.Play();
	}

}//end of class
