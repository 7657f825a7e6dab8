/*
 * Needs 1000 G. It then makes four calls that each add 5 of item kinds 0 to 3 for 250 G, which
 * totals the 1000 checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CContentItemGoldBuy : MonoBehaviour {
	public CMenuManager _menuManager;
	public CEffectSounds _effectSounds;

	public void OnBuyButtonClick()
	{
		if( CUser.user.GetGold() < 1000 )
		{
			return;
		}

		_effectSounds.EffectPlay( Sounds.Button );
		CUser.user.UpItems( 5, 0, 250 );
		CUser.user.UpItems( 5, 1, 250 );
		CUser.user.UpItems( 5, 2, 250  );
		CUser.user.UpItems( 5, 3, 250 );
		_menuManager.SetGold();
		_menuManager.SetItems();
	}
}
