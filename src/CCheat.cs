/*
 * While the player is alive, pressing the space key triggers the same action as the player's
 * change button.
 */
using UnityEngine;

public class CCheat : MonoBehaviour {
	public CPlayer _player;

	// Update is called once per frame
	void Update () {
		if( CPlayer.isDead )
		{
			return;
		}

		if( Input.GetKeyDown( "space" ) )
		{
			_player.OnChangeButtonClick(); 
		}
	}
}
