/*
 * Stores GameData.currentGame as JSON in savedGame.ad under the persistent data path and reads it
 * back. Load falls back to a fresh GameData when the file is missing, when parsing throws
 * ArgumentException or when parsing yields null. In those cases currentGame is replaced by a new
 * game.
 */
using UnityEngine;
using System.IO;
using System;

public class Serializer {
public Serializer(){}	
	public static Serializer instance = new Serializer();

	public static void Save()
	{
		string json = JsonUtility.ToJson(GameData.currentGame);
		File.WriteAllText(Application.persistentDataPath + "/savedGame.ad", json);
		Debug.Log(Application.persistentDataPath + "/savedGame.ad");
	}
	
	public static void newGame()
	{
		GameData.currentGame = new GameData();
	}
	
	public static void Load(){
		
		if(File.Exists(Application.persistentDataPath + "/savedGame.ad")){
			GameData loaded = null;
			try{
				loaded = JsonUtility.FromJson<GameData>(File.ReadAllText(Application.persistentDataPath + "/savedGame.ad"));
			}catch(ArgumentException){
				loaded = null;
			}
			
			if(loaded !=null){
				GameData.currentGame = loaded;
			}else{
				Debug.Log("No Save File Found! New Game");
				newGame();
			}
		}else{
			Debug.Log("No Save File Found! New Game");
			newGame();
		}
		
		
	}
	
}
