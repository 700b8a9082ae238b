/*
 * Models a stored oxygen level that drains over time, or refills while charging is set, and turns
 * the shortfall into a priority from 0 to 10.
 */
using UnityEngine;

public class BreatheBehaviour : MonoBehaviour {

	//constants referring to variables in the inspector
	public int _maxOxygen = 10;
	public int _minOxygen = 1;
	public float _oxygenConsumptionRate = 0.05f;
	public float _oxygenRechargeRate = 1f;

	//accessed through getter functions
	public float _oxygen;
	public int _priority;
	bool _isCharging;

	// Use this for initialization
	void Start () {
		_oxygen = _maxOxygen;
		_priority = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!_isCharging) {
			consumeOxygen ();
		} else {
			rechargeOxygen ();
		}
		// Priority is the used fraction of the usable range times 10. With max 10, min 1 and
		// oxygen 5.5, (10-5.5)/9*10 gives 5.
		_priority = (int)((_maxOxygen - _oxygen)/(_maxOxygen-_minOxygen)*10);
	}

	void consumeOxygen(){
		// The level stops at the minimum or maximum, but one frame's step can pass the bound
		// before the next frame clamps it.
		if (_oxygen > _minOxygen) {
			_oxygen -= _oxygenConsumptionRate * Time.deltaTime;
		} else {
			_oxygen = _minOxygen;
		}
	}

	void rechargeOxygen(){
		if (_oxygen < _maxOxygen) {
			_oxygen += _oxygenRechargeRate * Time.deltaTime;
		} else {
			_oxygen = _maxOxygen;
		}
	}

	public void setCharging(bool state){
		_isCharging = state;
	}

	public int getPriority(){
		return _priority;
	}

	public Vector3 getTarget(){
		// A fixed point with a random depth between 0.5 and 5.
		Vector3 target = new Vector3 (2.5f, 2, Random.Range(0.5f, 5f));
		return target;
	}

	public float getOxygenPercentage(){
		// The percentage is taken against the maximum, so the floor reads 0.1 with the defaults,
		// not 0.
		float percent = _oxygen/_maxOxygen;
		return percent;
	}
}
