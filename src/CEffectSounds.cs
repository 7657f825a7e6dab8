/*
 * Plays short sound effects through one AudioSource when the user's effect setting is on.
 */
using UnityEngine;

public class CEffectSounds : MonoBehaviour {
	public AudioClip[] _audioClips;
	public AudioSource _audioSource;
	// Use this for initialization
	void Start () {
		_audioSource.loop = false;

	}

	public void EffectPlay( Sounds sound )
	{
		bool isOn = CUser.user.GetEffectOnOff();
		if( isOn )
		{
			// Clip slots in _audioClips: Button 0, GetLetter 1, Fail 2, Win 3, Wrong 4 and Reward
			// 5. All sounds share one source, so a new sound cuts off the one that is playing. Any
			// other value plays nothing.
			switch( sound )
			{
			case Sounds.Button:
				_audioSource.clip = _audioClips[0];
				_audioSource.Play();
				break;
			case Sounds.GetLetter:
				_audioSource.clip = _audioClips[1];
				_audioSource.Play();
				break;
			case Sounds.Fail:
				_audioSource.clip = _audioClips[2];
				_audioSource.Play();
				break;
			case Sounds.Win:
				_audioSource.clip = _audioClips[3];
				_audioSource.Play();			
				break;
			case Sounds.Wrong:
				_audioSource.clip = _audioClips[4];
				_audioSource.Play();		
				break;
			case Sounds.Reward:
				_audioSource.clip = _audioClips[5];
				_audioSource.Play();
				break;
			default:
				break;
			}
		}
	}
}
