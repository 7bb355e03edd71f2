/*
 * Plays background music and sound effects on one AudioSource in response to Messenger messages
 * registered in Start, so other components trigger sounds by broadcasting names such as "play
 * jump" instead of holding a reference. The "bgm mute" and "sfx mute" flags gate playback. Muting
 * music only blocks the next "play BGM" and does not stop music already playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public bool bgmMute, sfxMute;
    public AudioClip[] CoinGet;
    public AudioClip ClockGet;
    public AudioClip Dead;
    public AudioClip DeadGame;
    public AudioClip Jump;
    public AudioClip Spawn;
	private AudioSource _audioSource;

	// Use this for initialization
	void Start () {
		_audioSource = GetComponent<AudioSource>();
		Messenger.AddListener("play BGM",playBGM);
		Messenger.AddListener("stop BGM",stopBGM);
		Messenger.AddListener("play coin",playCoinGet);
		Messenger.AddListener<bool>("play dead",playDeath);
		Messenger.AddListener("play jump",playJump);
		Messenger.AddListener("play clock",playClock);
		Messenger.AddListener("play spawn",playSpawn);
		Messenger.AddListener<bool>("bgm mute",muteBGM);
		Messenger.AddListener<bool>("sfx mute",muteSFX);
    }
    void muteSFX(bool muted)
    {
    	sfxMute = muted;
    }
    void muteBGM(bool muted)
    {
    	bgmMute = muted;
    }

	void playBGM()
	{

		if(!bgmMute)
			_audioSource.Play();
	}
	void stopBGM()
	{
		_audioSource.Stop();

	}
	void playJump()
	{
		if(!sfxMute)
			_audioSource.PlayOneShot(Jump);
	}
	void playSpawn()
	{
		if(!sfxMute)
			_audioSource.PlayOneShot(Spawn);
	}
	void playClock()
	{
		if(!sfxMute)
			_audioSource.PlayOneShot(ClockGet);
	}
    /// <summary>
    /// ScoreManager.Combo picks the clip: combo n plays CoinGet[n-1]. With five clips, combo 3
    /// plays index 2 and any combo of 5 or more plays the last clip. Obtainables increments Combo
    /// before broadcasting, so the first coin arrives as combo 1.
    /// </summary>
    void playCoinGet()
    {
    	if(!sfxMute)
    	{
	        int _comboNo = ScoreManager.Combo;
	        if(_comboNo <= CoinGet.Length-1)
	            _audioSource.PlayOneShot(CoinGet[_comboNo-1]);
	        else
	            _audioSource.PlayOneShot(CoinGet[CoinGet.Length-1]);
	    }
    }
    void playDeath(bool isGameOver)
    {
    	if(!sfxMute)
    	{
	        if(isGameOver)
	        {
	            _audioSource.PlayOneShot(DeadGame);
	            _audioSource.PlayOneShot(Dead);
	        }
	        else
	            _audioSource.PlayOneShot(Dead);
	    }    
    }
}
