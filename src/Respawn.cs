/*
 * Puts the Character object back at the RespawnPoint and re-enables it, but only while GameManager
 * is in the Game state, so a respawn after game over does nothing.
 */
using UnityEngine;

public class Respawn : MonoBehaviour {
	private GameObject characterObject,_RespawnPoint;
	private GameManager _gameManager;

	void Start()
	{
		_gameManager = GameObject.FindWithTag("Manager").GetComponent<GameManager>();
		characterObject = GameObject.Find("Character");
		if(characterObject == null)
			Debug.Log("Player Not Found");
		_RespawnPoint = GameObject.Find("RespawnPoint");
	}
    public void RespawnChar()
    {
    	if(_gameManager._state == GameState.Game)
    	{
	        characterObject.SetActive(true);
	        characterObject.transform.position = _RespawnPoint.transform.position;
    	}
    }
}
