using UnityEngine;

/// <summary>
/// On each hazard trigger. Touching it kills the Player; GameManager respawns it after respawnTime
/// seconds.
/// </summary>
public class Hazard : MonoBehaviour {

	public float respawnTime = 1f;

	void OnTriggerEnter2D(Collider2D _collider)
	{
		if(_collider.tag == "Player")
			Messenger.Broadcast<float>("do Hazard",respawnTime);
	}
}
