/*
 * Fills a danger bar and ends the game when it is full. Each frame adds deltaTime / 20, so an
 * empty bar fills in about 20 seconds. When full, PlayerDead sets the dead flag, stops the loop
 * and shows game over with reason 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CDanger : MonoBehaviour {

	public Image _dangerImage;
	// Use this for initialization
	void Start () {
		StartCoroutine( "DangerCoroutine" );
	}
	
	IEnumerator DangerCoroutine()
	{
		while( true )
		{
			if( _dangerImage.fillAmount >= 1.0f )
			{
				PlayerDead();
				yield break;
			}

			_dangerImage.fillAmount += Time.deltaTime / 20.0f;
			yield return null;
		}
	}

	/// <summary>
	/// Only empties the bar. If the coroutine is still running, it keeps filling from zero.
	/// </summary>
	public void ResetDanger()
	{
		_dangerImage.fillAmount = 0.0f;
	}

	/// <summary>
	/// If the coroutine is still running when this is called, a second copy starts and the bar
	/// fills twice as fast.
	/// </summary>
	public void RestartDanger()
	{
		_dangerImage.fillAmount = 0.0f;
		StartCoroutine( "DangerCoroutine" );
	}

	public void PlayerDead()
	{
		CPlayer.isDead = true;
		StopCoroutine( "DangerCoroutine" );
		GameObject.FindGameObjectWithTag( "GAME_MANAGER" ).GetComponent< CGameManager >().ShowGameover( 1 );
	}

	public void StopDanger()
	{
		StopCoroutine( "DangerCoroutine" );
	}
}
