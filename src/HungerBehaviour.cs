/*
 * Tracks a fish's food level, which drains over time down to a floor, and turns the shortfall into
 * a priority from 0 to 10. It also finds the nearest active food item under the object named Food.
 * Feeding refills the level up to the cap and tells the aquarium controller to add happiness.
 */
using UnityEngine;

public class HungerBehaviour : MonoBehaviour {

	public int _maxFood = 5;
	public int _minFood = 1;
	public float _foodConsumptionRate = 0.05f;

	GameObject _foodGroup;


	public float _food = 5;
	public int _priority;
	AquariumController _aquariumController;

	// Use this for initialization
	void Start () {
		// Integer division: 5/3 starts the level at 1, the minimum.
		_food = _maxFood / 3;
		_foodGroup = GameObject.Find ("Food");
		_aquariumController = GameObject.Find ("AquariumController").GetComponent<AquariumController>();
		_priority = 0;
	}
	
	// Update is called once per frame
	void Update () {	
		consumeFood ();
		// With the defaults this is (5 - food)/4*10, so food 1 gives 10 and food 3 gives 5.
		_priority = (int)((_maxFood - _food)/(_maxFood - _minFood)*10);
	}

	void consumeFood(){
		if (_food > _minFood) {
			_food -= _foodConsumptionRate * Time.deltaTime;
		} else {
			_food = _minFood;
		}
	}

	public void addFood(int amount){
		_food += amount;
		if (_food > _maxFood) {
			_food = _maxFood;
		}
		_aquariumController.addHappiness ();
	}


	public int getPriority(){
		return _priority;
	}

	public Transform GetNearestFood(){
		Transform nearest = null;
		float nearestDist = Mathf.Infinity;
		Vector3 myPos = transform.position;

		foreach (Transform food in _foodGroup.transform) {
			// Children at the world origin or inactive are skipped, and squared distances avoid a
			// square root.
			if (food.transform.position != new Vector3(0,0,0) && food.gameObject.activeSelf) {
				Vector3 posDiff = food.position - myPos;
				float curDist = posDiff.sqrMagnitude;
				if (curDist < nearestDist) {
					nearestDist = curDist;
					nearest = food;
				}
			}
		}
		// Returns null when no food qualifies.
		return nearest;
	}

	public float getFoodPercentage(){
		float percenteage = _food / _maxFood;
		return percenteage;
	}

}
