using UnityEngine;

/// <summary>
/// On each floor's exit trigger. The Player is taken to a random floor from the pool, the camera
/// follows through GameManager, and every coin and clock respawns.
/// </summary>
public class FloorExit : MonoBehaviour {

	private FloorManager _floorManager;
	private LevelList _levelList;

	void Start () {
		GameObject manager = GameObject.FindWithTag("Manager");
		_floorManager = manager.GetComponent<FloorManager>();
		_levelList = manager.GetComponent<LevelList>();
	}

	void OnTriggerEnter2D(Collider2D _collider)
	{
		if(_collider.tag == "Player")
		{
			int floorNo = _floorManager.availableLevels[Random.Range(0,_floorManager.availableLevels.Count)];
			Level level = _levelList.floor[floorNo];
			_collider.transform.position = level.transform.position;
			GameManager._currentLevel = level;
			Messenger.Broadcast("respawn coin");
			Messenger.Broadcast("respawn clock");
		}
	}
}
