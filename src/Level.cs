using UnityEngine;

/// <summary>
/// Sits on each floor's root object. Its position is where the character enters the floor and
/// where the camera looks.
/// </summary>
public class Level : MonoBehaviour {
}
