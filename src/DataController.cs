/*
 * Keeps one object alive across scene loads that owns the save data, the localized strings and the
 * background music. Awake keeps only the first instance and sets the language to English. It then
 * reads that language's section of the string asset and loads the save through Serializer into
 * userData. Completing a level, losing focus, quitting and loading a scene all write
 * GameData.currentGame back to disk. A scene load also reloads the save and picks hub or adventure
 * music by scene index. finishGame wipes the save and the preferences but keeps the unlocked wiki
 * flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

using SimpleJSON;


public class DataController : MonoBehaviour {

	public TextAsset StringAssets;
	private JSONNode strings;
	public static DataController dataController;	
	private int wikiPageId;
	public AudioSource adventureMusic, hubMusic, jingle, endMusic;
	public GameData userData;
	private int currentScene;

	private int musicPlaying = -1;
	private bool firstStart = true;
	
	void Awake()
	{
		if(dataController == null)
		{
			PlayerPrefs.SetString("Language","English");
			dataController = this;
			DontDestroyOnLoad(gameObject);
		}else{
			// Duplicates are destroyed and load nothing, so the singleton's data stays current.
			DestroyImmediate(gameObject);
			return;
		}
		
		loadStrings();
		loadData();
	}

	public int getCurrentLevel(){
		return GameData.currentGame.dragonData.level;
	}

	public void completeLevel(int level){
		GameData.currentGame.dragonData.level = level;

		// After loadData, userData refers to GameData.currentGame, so this line and the one above
		// edit the same object unless currentGame has since been replaced.
		dataController.userData.dragonData.age += 20;
		
		if(level == 2){ //Seepferdchen Level
			dataController.userData.dragonData.maxSpeed = .9f;
		}
		
		if(level == 3){ //Laternenfische -> Leuchten
			dataController.userData.dragonData.ablt_light = true;
		}

		if(level == 4){ //Kombi -> Dash
			dataController.userData.dragonData.ablt_dash = true;
		}
		
		// Multiplying shrinks both values each level, e.g. happiness 0.7 becomes 0.42 and oxygen
		// 0.05 becomes 0.025.
		dataController.userData.aquariumData.happiness *= .6f; //Decrease
		dataController.userData.aquariumData.oxygen *= .5f; //Decrease

		saveData();
	}

	private void loadData(){
		Debug.Log("Loading Gamedata");
		Serializer.Load();

		// userData points at the object Load just made current. The oxygen reset and lives floor
		// below run on every load, which includes every scene load.
		userData = GameData.currentGame;

        // Set Oxygen at the beginning of Aquarium to predefined value
        GameData.currentGame.dragonData.oxygen = 300;
			
		//Check for old Gamefile with lives == 1;
		if(userData.dragonData.lives < 3)
			userData.dragonData.lives = 3;
	}

	public void saveData(){
		Debug.Log ("Saving GameData");
		Serializer.Save();
	}

	public void resetGameData(){
		PlayerPrefs.DeleteAll();
		Debug.Log("Resetting Playerprefs");
		

		
		Serializer.newGame();
		Serializer.Save();
		
		
		Debug.Log("Resetting game data");
		Serializer.Load();
		// The Load above rereads the file just saved, replacing currentGame, so userData follows it.
		userData = GameData.currentGame;
		
		PlayerPrefs.SetString("Language","English");
	}

	void OnApplicationFocus(bool hasFocus){
		if(!hasFocus){
			saveData();
			stopMusic();
			// Reset to -1 so that playMusic on regaining focus restarts the track instead of
			// skipping it because the group id still matches.
			musicPlaying = -1;
		}else{
			playMusic();
		}
	}

	void OnApplicationQuit(){
		saveData();
	}
	
	
	void OnLevelWasLoaded(int scene){
		// Saving before reloading keeps the previous scene's in-memory changes; without it the
		// reload would revert them to the last file.
		saveData();
		loadData();
		currentScene = scene;
		playMusic();
	}

	void stopMusic(){
		AudioSource[] sound = GetComponents<AudioSource>();
		foreach(AudioSource s in sound){
			s.Stop();
		}
	}

	void playMusic(){
		//Title,Aquarium,Wiki,Cutscene1,Cutscene2,4 levels
		if(currentScene == 0 || currentScene == 1 || currentScene == 2 || currentScene == 3 || currentScene == 4 || currentScene == 10){
			if(musicPlaying != 1){
				stopMusic();
				hubMusic.Play();
				musicPlaying = 1;
				
				//Play the jingle when the game first starts
				if(firstStart){
					jingle.Play();
					firstStart = false;
				}
			}
			
		}
		
		if(currentScene == 5 || currentScene == 6 || currentScene == 7 || currentScene == 8 || currentScene == 9 || currentScene == 11){  
			if(musicPlaying != 2){
				stopMusic();
				adventureMusic.Play();
				musicPlaying = 2;
			}
		}
	}

	public void playEndMusic(){
		stopMusic();
		endMusic.Play();
	}

	public void finishGame(){
		//save
		List<int> eventlog = new List<int>();
		// resetGameData deletes all PlayerPrefs, so wiki unlock flags 0 to 24 are gathered first
		// and written back afterwards.
		for(int i=0;i<25;i++){
			if(PlayerPrefs.GetInt("unlockedWiki_" + i) == 1){
				eventlog.Add(i);
			}
		}
		
		resetGameData();

		foreach(int j in eventlog){
			PlayerPrefs.SetInt("unlockedWiki_" + j, 1);			
		}
	}

	/* Deutsch WikiHelp */
	public void setWikiPageId(int id){
		wikiPageId = id;
	}

	public int getWikiPageId(){
		return wikiPageId;
	}
	
	/* Internationalisierung */
	public void loadStrings(){
			// Uses the Language preference, which Awake sets to English before this runs.
			strings = JSON.Parse(StringAssets.text)[PlayerPrefs.GetString("Language")];
	}

	
	public string getStringAsset(string i){
			string output = strings[i];
			// An absent key gives null, and the key is returned with an STR_ERROR prefix so the
			// gap shows on screen.
			if(output == null)
				output = "STR_ERROR: " + i;
			return output;
	}



}//end of class
