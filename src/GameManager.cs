/*
 * Runs the Menu, Game and GameOver states from Update. A held Space or Return leaves the menu or,
 * once the game-over screen is up, starts another run, and the timer reaching zero ends a run.
 * Starting a run resets score and combo, then broadcasts messages that start the music, rebuild
 * the level pool and clear the time warnings before respawning the character. A "do Hazard"
 * message kills the character and schedules a respawn. The static _currentLevel can be changed
 * from outside, and Update moves the camera to follow it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	private SmoothFollow _camera;
    private LevelList _levelList;
    private UIManager _uiManager;
    private ScoreManager _scoreManager;
    private static GameObject _DeathParticles;
    public Level activeLevel;
    public static Level _currentLevel;
    public static GameObject Clock;
    public GameObject RespawnPoint;
    private Animator _respawnAnimator;
    private GameObject _character;
    public GameState _state = GameState.Menu;
    /// <summary>
    /// Set only once the game-over screen is shown, so a key still held from the death cannot
    /// restart the run during the one-second delay.
    /// </summary>
    private bool isUIGameOver = false;
    // Use this for initialization
    void Start () {
        
        _uiManager = GetComponent<UIManager>();
        _scoreManager = GetComponent<ScoreManager>();
        _levelList = GameObject.FindWithTag("Manager").GetComponent<LevelList>();
        _respawnAnimator = RespawnPoint.GetComponent<Animator>();
        _DeathParticles = GameObject.Find("DeathParticles");
        _character = GameObject.Find("Character");
        Clock = GameObject.FindWithTag("Clock");
        _currentLevel = _levelList.floor[0];
        activeLevel = _levelList.floor[0];
        //Init Values
        Camera.main.orthographicSize = 9.5f;
        QualitySettings.vSyncCount = 2;
        _camera = Camera.main.GetComponent<SmoothFollow>();

        Messenger.AddListener<float>("do Hazard",doDie);
        // Kept across scene loads, unlike other messages, whose listeners Messenger drops when a
        // scene loads.
        Messenger.MarkAsPermanent("do Hazard");

        changeState(GameState.Menu);
    }
    /// <summary>
    /// Hazard listener: stops input, hides the character with the death particles at its spot,
    /// breaks the combo and waits respawnTime seconds before Respawn runs.
    /// </summary>
    void doDie(float respawnTime)
    {
        Messenger.Broadcast("off input");
        _character.SetActive(false);
        _DeathParticles.transform.position = _character.transform.position;
        _camera.ShakeCamera();
        ScoreManager.Combo = 0;
        Messenger.Broadcast<bool>("play dead",false);
        StartCoroutine("Respawn",respawnTime);
    }
    public void StartGame()
    {
        _camera.changePosition(_currentLevel);
        _scoreManager.scoreStart();
        _DeathParticles.transform.position = new Vector3(0f,0f,0f);
        _character.SetActive(false);
        ScoreManager.Combo = 0;
        Messenger.Broadcast("play BGM");
        Messenger.Broadcast("add starting levels");
        Messenger.Broadcast("reset time flags");
        _uiManager.ChangeUI("Game");
        // A zero wait still goes through the Respawn coroutine, so its Game-state check applies
        // here too.
        StartCoroutine("Respawn",0f);
    }
    void changeState(GameState state)
    {
        if(state == GameState.Menu)
        {
            _state = GameState.Menu;
            _uiManager.ChangeUI("Menu");
        }
        else if(state == GameState.Game)
        {   
            _state = GameState.Game;
            StartGame();
        }   
        else if(state == GameState.GameOver)
        {
            _state = GameState.GameOver;
            Messenger.Broadcast("stop BGM");
            Messenger.Broadcast("off input");
            _character.SetActive(false);
            _DeathParticles.transform.position = _character.transform.position;
            _camera.ShakeCamera();
            _scoreManager.InitScoreUI();
            Messenger.Broadcast("clear warning text");
            Messenger.Broadcast<bool>("play dead",true);
            // One-second delay before the game-over screen; changeUItoGO sets isUIGameOver, which
            // Update requires before a restart.
            Invoke("changeUItoGO",1f);
        }
    }
    void changeUItoGO()
    {
        Messenger.Broadcast("clear warning text");
        isUIGameOver = true;
        Messenger.Broadcast("stop hazardanim");
        _uiManager.ChangeUI("GameOver");
    }

	IEnumerator Respawn(float respawnTime)
	{
		yield return new WaitForSeconds(respawnTime);
		// A respawn whose wait ends after the run is over is skipped. The character is re-enabled
		// by Respawn.RespawnChar, not here, and that method makes the same state check.
		if(_state == GameState.Game)
		{
            Messenger.Broadcast("play spawn");
			_respawnAnimator.SetTrigger("Spawn");
			_DeathParticles.transform.position = Vector3.zero;
			_currentLevel = _levelList.floor[0];
            Messenger.Broadcast("stop hazardanim");
		}
	}


	// Update is called once per frame
	void Update () {
        switch(_state)
        {
            case GameState.Menu:
                if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Return))
                {
                    _camera.changePosition(_currentLevel);
                    changeState(GameState.Game);
                }
                break;
            case GameState.Game:
                // Moves the camera only when _currentLevel points at a different level than the
                // one last followed.
                if(_currentLevel != activeLevel)
                {
                    activeLevel = _currentLevel;
                    _camera.changePosition(_currentLevel);
                }
                break;
            case GameState.GameOver:
                if(Input.GetKey("space") || Input.GetKey(KeyCode.Return))
                {
                    if(isUIGameOver)
                    {
                        isUIGameOver = false;
                        changeState(GameState.Game);
                    }
                }
                break;
        }
        // Ends the run once ScoreManager's seconds and hundredths are both at zero. The state
        // becomes GameOver, so this fires once per run.
        if(_state == GameState.Game && _scoreManager.seconds <= 0f && _scoreManager.miliseconds <= 0f)
            changeState(GameState.GameOver);
	}

}
