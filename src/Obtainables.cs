/*
 * A coin or clock pickup, chosen by its object tag. When the player touches a coin, it adds one
 * gold and one combo step. A clock adds bonusTime to the timer, clears the time warnings and
 * reports its level isInLevelNo as cleared. Either one hides itself one frame later, and comes
 * back at its local origin when "respawn coin" or "respawn clock" is broadcast.
 */
using UnityEngine;
using System.Collections;

public class Obtainables : MonoBehaviour {

	private ScoreManager _scoremanager;
	public float bonusTime = 5f;
	public float journeyTime = 1f;
	public int isInLevelNo;
	private ParticleSystem _particleSystem;
	private SpriteRenderer _spriteRenderer;
	private BoxCollider2D _boxCollider;
	private TrailRenderer trail;
	private Animator _animator;
	private IEnumerator _getAnim;

	// Use this for initialization
	void Start () {
		_scoremanager = GameObject.FindWithTag("Manager").GetComponent<ScoreManager>();
		_particleSystem = GetComponent<ParticleSystem>();
		_spriteRenderer = GetComponent<SpriteRenderer>();
		_boxCollider = GetComponent<BoxCollider2D>();
		trail = GetComponent<TrailRenderer>();
		trail.sortingLayerName = "ForGround";
		trail.enabled = false;
		_animator = GetComponent<Animator>();
		if(gameObject.tag == "Gold")
			Messenger.AddListener("respawn coin",Activate);
		else if(gameObject.tag == "Clock")
			Messenger.AddListener("respawn clock",Activate);
	}

	void OnTriggerEnter2D(Collider2D _collider)
	{
        if(_collider.tag == "Player")
        {
            if(gameObject.tag == "Gold")
            {
                _scoremanager.addGold(1);
                _particleSystem.Play();
                ScoreManager.Combo++;
                Messenger.Broadcast("play coin");
                trail.enabled = true;
                _animator.enabled = false;
                // The coroutine is stored so Activate can stop a pending hide that would otherwise
                // undo a respawn.
                StartCoroutine(_getAnim = GetAnim());
            }
            else if(gameObject.tag == "Clock")
            {
				Messenger.Broadcast("clear warning text");
				Messenger.Broadcast("reset time flags");
                _scoremanager.addTime(bonusTime);
                Messenger.Broadcast("play clock");
				Messenger.Broadcast<int>("remove level from list",isInLevelNo);
                Messenger.Broadcast("level cleared");
                // The bonus is truncated for this message: 5.5 seconds is sent as 5.
                Messenger.Broadcast<int>("up time",(int)bonusTime);
                _animator.enabled = false;
                trail.enabled = true;
                StartCoroutine(_getAnim = GetAnim());
            }
        }
	}

	IEnumerator GetAnim(){
		// The collider is turned off first, so trigger contacts during the waiting frame cannot
		// collect the pickup twice.
		_boxCollider.enabled = false;
		yield return null;
		Deactivate();
	}
	public void Activate()
	{
		if(_getAnim != null)
			StopCoroutine(_getAnim);
		transform.localPosition = Vector3.zero;
		_spriteRenderer.enabled=true;
		_boxCollider.enabled=true;
		_animator.enabled = true;
	}
	void Deactivate()
	{
		StopCoroutine(_getAnim);
		trail.enabled = false;
		_spriteRenderer.enabled=false;
		_boxCollider.enabled=false;
		
	}
}
