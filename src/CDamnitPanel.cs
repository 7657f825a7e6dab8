/*
 * Plays the two film animations, "Film0" and "Film1", each time the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDamnitPanel : MonoBehaviour {

	public Animator _anim;
	public Animator _anim2;

	void OnEnable()
	{
		_anim.Play( "Film0" );
		_anim2.Play( "Film1" );
	}

	void OnDisable()
	{
	}

}
