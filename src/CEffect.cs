/*
 * Destroys its own GameObject _waitSeconds after it starts, which clears away a spawned effect.
 */
using System.Collections;
using UnityEngine;

public class CEffect : MonoBehaviour {

	public float _waitSeconds;

	// Use this for initialization
	void Start () {
		StartCoroutine( "EffectCoroutine" );
	}

	IEnumerator EffectCoroutine()
	{
		yield return new WaitForSeconds( _waitSeconds );

		Destroy( gameObject );
	}
}
