using UnityEngine;

/// <summary>
/// M toggles music mute and S toggles sound-effect mute; AudioManager hears the new flag.
/// </summary>
public class SoundToggle : MonoBehaviour {

	private bool bgmMute, sfxMute;

	void Update () {
		if(Input.GetKeyDown(KeyCode.M))
		{
			bgmMute = !bgmMute;
			Messenger.Broadcast<bool>("bgm mute",bgmMute);
		}
		if(Input.GetKeyDown(KeyCode.S))
		{
			sfxMute = !sfxMute;
			Messenger.Broadcast<bool>("sfx mute",sfxMute);
		}
	}
}
