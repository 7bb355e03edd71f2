using UnityEngine;

/// <summary>
/// Glides the camera toward the level it was given, keeping its own z, and shakes it briefly on
/// request.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public float smoothing = 5f;
	public float shakeTime = 0.3f, shakeAmount = 0.3f;
	private Vector3 _target, _position;
	private float _shakeLeft;

	void Awake () {
		_position = transform.position;
		_target = _position;
	}
	public void changePosition(Level level)
	{
		_target = new Vector3(level.transform.position.x,level.transform.position.y,transform.position.z);
	}
	public void ShakeCamera()
	{
		_shakeLeft = shakeTime;
	}
	void Update () {
		// Each frame closes a fraction of the gap, so the camera slows as it arrives.
		float t = smoothing*Time.deltaTime;
		_position = new Vector3(Mathf.Lerp(_position.x,_target.x,t),Mathf.Lerp(_position.y,_target.y,t),_position.z);
		Vector3 shake = Vector3.zero;
		if(_shakeLeft > 0f)
		{
			_shakeLeft -= Time.deltaTime;
			shake = new Vector3(Random.Range(-shakeAmount,shakeAmount),Random.Range(-shakeAmount,shakeAmount),0f);
		}
		transform.position = _position + shake;
	}
}
