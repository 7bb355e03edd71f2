using UnityEngine;

/// <summary>
/// Every floor of the tower; the index is the floor number, and floor[0] holds the RespawnPoint.
/// </summary>
public class LevelList : MonoBehaviour {

	public Level[] floor;
}
