/*
 * Sets the music clip to loop and plays or stops it according to the user's music setting.
 * MusicUpdate can be called again after the setting changes.
 */
using UnityEngine;

public class CBgmSounds : MonoBehaviour {
	public AudioClip _audioClip;
	public AudioSource _audioSource;
	// Use this for initialization
	void Start () {
		_audioSource.loop = true;
		_audioSource.clip = _audioClip;
		MusicUpdate();
	}

	public void MusicUpdate()
	{
		bool isOn = CUser.user.GetMusicOnOff();
		if( isOn )
		{
			_audioSource.Play();
		}
		else
		{
			_audioSource.Stop();
		}
	}
}
