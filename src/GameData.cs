/*
 * Holds the whole save state as serializable plain classes that Serializer writes to and reads
 * from JSON. The static currentGame is the shared instance the rest of the game edits.
 * Serializer.newGame and Load replace it, so references held elsewhere can go stale.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]

public class GameData {
	public PlayerData playerData;
	public DragonData dragonData;
	public WorldData worldData;
	public AquariumData aquariumData;
	
	public GameData(){
		playerData = new PlayerData();
		dragonData = new DragonData();
		worldData = new WorldData();
		aquariumData = new AquariumData();
	}
	
	public static GameData currentGame = new GameData(); 
	
}


[System.Serializable]
public class PlayerData{
	public int gems;
	public int food;
	public PlayerData(){
		gems = 0;
		food = 0;
	}
}


[System.Serializable]
public class DragonData{ //character stats

	public int spawnID;
	public int lives;
	public int oxygen;
	public int level; //indicator to Hub for next adventure
	public int age; //Size of Dragon
	public bool ablt_dash;
	public bool ablt_bash;
	public bool ablt_light;
	public float maxSpeed;
	
	public DragonData(){
		spawnID = 0;
		lives = 3;
		// Same value that DataController.loadData resets oxygen to on each load.
		oxygen = 300;
		level = 0;
		age = 0; //in Jahren
		// completeLevel raises this to 0.9 when level 2 is completed.
		maxSpeed = .6f;
		ablt_dash = false;
		ablt_bash = false;
		ablt_light = false;
	}
	
}


[System.Serializable]
public class WorldData{
	public List<int> collectedObjects;
	
	public WorldData(){
		collectedObjects = new List<int>();
	}
}

[System.Serializable]
public class AquariumData{

	public Collectibles collectibles;
	public float happiness;
	public float oxygen;
	
	public AquariumData(){
		happiness = .7f; //Happiness allows for conversations to unlock in the Aquarium
		oxygen = .05f;
		collectibles = new Collectibles();
	}
	
}

[System.Serializable]
public class Collectibles{
	/* collectibles */
	public bool autoOxygenator;
	
	public Collectibles(){
	}
}
