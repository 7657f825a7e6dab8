/*
 * Front clouds pick a random speed from 0.1 to 0.5 units per second and move left every frame
 * without end. Back clouds instead use speed as their animator playback rate.
 */
using System.Collections;
using UnityEngine;

public class CCloud : MonoBehaviour {
	public Animator _anim;
	public float speed;
	public bool isFront;

	// Use this for initialization
	void Start () {
		if( isFront )
		{
			speed = Random.Range( 0.1f, 0.5f );
			StartCoroutine( "Move" );
		}
		else
		{
			_anim.speed = speed;
		}
	}

	IEnumerator Move()
	{
		while( true )
		{
			transform.Translate( Vector3.left * Time.deltaTime * speed );
			yield return null;
		}
	}
}
