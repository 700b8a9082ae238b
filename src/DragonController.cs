/*
 * Holds the dragon's health, oxygen, gems and food, loaded from saved data at start and copied to
 * the UI and game data whenever they change. Update runs a single breath clock: while breathing,
 * oxygen rises by 5 per breath interval; otherwise one unit is lost per oxygen interval, and at
 * zero oxygen a choke counter slowly drains health. A hit starts a short clock during which
 * further hits are ignored. Each first-time event opens a tutorial dialog once, remembered through
 * PlayerPrefs flags. Zero health fades out, saves and reloads the scene, on the first death only
 * after its dialog ends.
 */
using UnityEngine;
    public class DragonController : MonoBehaviour {

	public int _lives = 100;
	public int _oxygen = 100;
	public int _gems;
	public int _food;
    AnimationController animController;

    GameData gameData;

	public float _oxygenDuration = 6.0f;

	public float _breathDuration = 0.1f;

	public int _maxLives = 100;
	public int _maxOxygen = 300;

	GameObject _UIController;
	UIController _ui;

    FadeToBlack _fade;

	/// <summary>
	/// Seconds left before the next hit can land. Zero means hits count, and PlayerMovement ignores
	/// steering input while this is not zero.
	/// </summary>
	public float _hitClock;

	float _breathClock;

	/// <summary>
	/// Counts oxygen ticks spent at zero. The first health loss comes after 11 ticks, and every
	/// later one after 6, because the counter resets to 5.
	/// </summary>
	private int _chokeCounter;

    bool isBreathing = false;

    DialogController _DialogController;
    bool playerDied;
    bool _DieAtConversationEnd;
	// Use this for initialization
	void Start () {
        GetComponentInChildren<Animator>().speed = 1.0f;
          _UIController = GameObject.Find ("UIController");
        gameData = GameObject.Find("DataController").GetComponent<DataController>().userData;
		_gems = DataController.dataController.userData.playerData.gems;
		_food = DataController.dataController.userData.playerData.food;
        _DialogController = GameObject.Find("DialogController").GetComponent<DialogController>();
        _fade = GameObject.Find("Fade").GetComponent<FadeToBlack>();
        print("health: " + gameData.dragonData.lives);
        animController = GetComponent<AnimationController>();
        _lives = gameData.dragonData.lives;
        _oxygen = gameData.dragonData.oxygen;
		_breathClock = 0f;
		_hitClock = 0f;
		_ui = _UIController.GetComponent<UIController>();
		_ui.updateHealth(_lives);
		_ui.updateOxygen(_oxygen);
		_ui.updateGems(_gems);
		_ui.updateFood(_food);
		_chokeCounter = 10;

	}
	
	// Update is called once per frame
	void Update () {
		if (_hitClock > 0) {
			_hitClock -= Time.deltaTime;
		} else {
			// Setting exactly 0 matters, because hit() and PlayerMovement both test for equality
			// with 0.
			_hitClock = 0f;
		}

        // While breathing, the clock adds 5 oxygen every _breathDuration. Otherwise it removes 1
        // every _oxygenDuration; at 6 seconds, 100 oxygen lasts about 10 minutes.
        if (isBreathing)
        {
            if (_breathClock > 0)
            {
                _breathClock -= Time.deltaTime;
            }
            else {
                _breathClock = _breathDuration;
                addOxygen(5);
            }
        }
        else
        {
            if (_breathClock > 0)
            {
                _breathClock -= Time.deltaTime;
            }
            else
            {
                _breathClock = _oxygenDuration;
                decreaseOxygen();
            }
        }

	}

	public void hit (int damage) {
		// While the 0.5 second hit clock runs, further hits are ignored. Only the first hit ever
		// opens the hit dialog.
		if (_hitClock == 0f) {
            GetComponent<AudioSource>().Play();
            if (PlayerPrefs.GetInt("FirstHit") == 0)
            {
                _DialogController.beginConversation(10, gameObject, true);
                PlayerPrefs.SetInt("FirstHit", 1);
            }
            
			decreaseLife (damage);
			_hitClock = 0.5f;
            animController.playHitAnimation();
        }
	}

    public void endConversation(bool isFinished)
    {
        // Finishes a death that decreaseLife deferred until this conversation ended.
        if (_DieAtConversationEnd)
        {
            die();
            _DieAtConversationEnd = false;
        }
    }

	void decreaseOxygen(){
		if (_oxygen > 0) {
			_oxygen -= 1;
			_ui.updateOxygen (_oxygen);
		} else {
			_chokeCounter -= 1;
			if (_chokeCounter < 0) {
				decreaseLife (1);
				_chokeCounter = 5;
			}
		}

        // The low-oxygen tutorial opens once oxygen drops below 100, checked on every oxygen tick.
        if (_oxygen < 100 && PlayerPrefs.GetInt("FirstLowOxygen") == 0)
        {
            _DialogController.beginConversation(11, gameObject, true);
            PlayerPrefs.SetInt("FirstLowOxygen", 1);
        }
    }

	void decreaseLife(int damage){
		// Health is clamped at 0, and the UI and the current game data are updated.
		if (_lives > 0) {
			_lives -= damage;
			if (_lives < 0 ){
				_lives = 0;
			}
			_ui.updateHealth (_lives);
            GameData.currentGame.dragonData.lives = _lives;
        }

        // On the very first death the dialog plays and death waits for endConversation; later
        // deaths happen at once. Repeated calls at zero come back here, but die() acts only once.
        if (_lives == 0)
        {
            if (PlayerPrefs.GetInt("FirstDeath") == 0)
            {
                _DialogController.beginConversation(15, gameObject, true);
                PlayerPrefs.SetInt("FirstDeath", 1);
                _DieAtConversationEnd = true;
            }
            else
            {
                die();
            }

        }
	}

    public void die(){

        // The flag stops the death sequence from repeating. The animator slows almost to a stop,
        // and the scene reloads 1.6 seconds later, just after the 1.5 second fade.
        if (!playerDied)
        {
            GetComponentInChildren<Animator>().speed = 0.01f;
            playerDied = true;
            Debug.Log("Player Died!");
            _fade.fadeOut(1.5f);
            Serializer.Save();
            Invoke("reloadLevel", 1.6f);
        }

    }

	void reloadLevel(){
		// Reloads the current scene from scratch.
		Application.LoadLevel (Application.loadedLevel);
	}

    public void setBreathing(bool state) {
        isBreathing = state;
    }

	public void addHealth(int l){
        if (_lives < _maxLives) {
            // Example: 95 plus 10 with a maximum of 100 sets 100. A dragon already at full health
            // leaves the UI and data untouched, but the tutorial check still runs.
            if (_lives+l <= _maxLives) { //lower or equals than max
                _lives += l;
            }
            else { //set to max
                _lives = _maxLives;
            }
			_ui.updateHealth (_lives);
            GameData.currentGame.dragonData.lives = _lives;
            
        }

        if (PlayerPrefs.GetInt("FirstHealthPickup") == 0)
        {
            _DialogController.beginConversation(12, gameObject, true);
            PlayerPrefs.SetInt("FirstHealthPickup", 1);
        }

	}

	public void addGems(int m){
		_gems += m;
		_ui.updateGems (_gems);

        if (PlayerPrefs.GetInt("FirstGemPickup") == 0)
        {
            _DialogController.beginConversation(17, gameObject, true);
            PlayerPrefs.SetInt("FirstGemPickup", 1);
        }

        // Gems, like food below, are saved right away on every pickup.
        DataController.dataController.userData.playerData.gems = _gems;
        Serializer.Save();
	}

	public void addFood(int m){
		_food += m;
		DataController.dataController.userData.playerData.food = _food;
        Serializer.Save();
		_ui.updateFood (_food);

        if (PlayerPrefs.GetInt("FirstFoodPickup") == 0)
        {
            _DialogController.beginConversation(13, gameObject, true);
            PlayerPrefs.SetInt("FirstFoodPickup", 1);
        }
	}

	public void addOxygen(int o){
		// This sets the clock to the short breath interval. When not breathing, the next oxygen
		// loss therefore comes after 0.1 seconds instead of a full interval.
		_breathClock = _breathDuration;
		// Oxygen, UI and game data are updated only while oxygen is below the maximum.
		if (_oxygen < _maxOxygen) {
            _oxygen = Mathf.Min(_oxygen + o, _maxOxygen);
			_ui.updateOxygen (_oxygen);
            GameData.currentGame.dragonData.oxygen = _oxygen;
            
        }

        if (PlayerPrefs.GetInt("FirstOxygenPickup") == 0)
        {
            _DialogController.beginConversation(14, gameObject, true);
            PlayerPrefs.SetInt("FirstOxygenPickup", 1);
        }

	}
}
