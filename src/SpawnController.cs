/*
 * Marks the child Spawn whose id matches as active and records that id as the saved spawn point.
 * spawnDragon then asks each matching child Spawn to place the dragon, so setActiveSpawn must be
 * called first, as GameController.Awake does.
 */
using UnityEngine;


public class SpawnController : MonoBehaviour {


	public int _activeSpawn;
	public SpawnController(){

	}
	

	
	public void setActiveSpawn(int id ){
			_activeSpawn = id;

		Spawn[] _spawns = GetComponentsInChildren<Spawn>();
		foreach(Spawn _spawn in _spawns){
			if(_spawn._id == id) 
				_spawn.setActiveState(true);
			else
				_spawn.setActiveState(false);
		}

		GameData.currentGame.dragonData.spawnID = id;
	}

	//sets the dragon and unlock status
	public void spawnDragon(){

		Spawn[] _spawns = GetComponentsInChildren<Spawn>();
		foreach(Spawn _spawn in _spawns){
			if(_spawn._id == _activeSpawn) {
				_spawn.SpawnDragon();
			}
		}
	}

}//end of class
