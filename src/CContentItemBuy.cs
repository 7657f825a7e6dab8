/*
 * Lets the player choose one of nine quantity/price steps for a single item kind and buy it with
 * gold. The two arrays are paired by index, for example index 5 is 10 items for 500 G.
 */
using UnityEngine;
using UnityEngine.UI;

public class CContentItemBuy : MonoBehaviour {
	public int itemIdx;
	public Text _quantityText;
	public Text _buttonText;
	public CMenuManager _menuManager;
	public CEffectSounds _effectSounds;

	private int currIdx;
	private int maxIdx;

	private int[] quantity = {
		1, 2, 3, 4, 5, 10, 20, 50, 100
	};

	private int[] cost = {
		50, 100, 150, 200, 250, 500, 1000, 2500, 5000
	};
	// Use this for initialization
	void Start () {
		currIdx = 0;
		_quantityText.text = quantity[ currIdx ].ToString();
		_buttonText.text = cost[ currIdx ] + " G BUY";
		// With the check in OnPlusButtonClick, currIdx stops at maxIdx - 1 = 8, the last index of
		// both arrays.
		maxIdx = 9;
	}

	public void OnMinusButtonClick()
	{
		if( currIdx <= 0 )
		{
			return;
		}

		_effectSounds.EffectPlay( Sounds.Button );
		currIdx--;
		_quantityText.text = quantity[ currIdx ].ToString();
		_buttonText.text = cost[ currIdx ] + " G BUY";
	}

	public void OnPlusButtonClick()
	{
		if( currIdx >= ( maxIdx - 1 ) )
		{
			return;
		}

		_effectSounds.EffectPlay( Sounds.Button );
		currIdx++;
		_quantityText.text = quantity[ currIdx ].ToString();
		_buttonText.text = cost[ currIdx ] + " G BUY";
	}

	public void OnBuyButtonClick()
	{
		// If the player is short of gold, the click is ignored with no sound.
		if( CUser.user.GetGold() < cost[ currIdx ] )
		{
			return;
		}

		_effectSounds.EffectPlay( Sounds.Button );
		// Passes the quantity, the item kind and the gold price to the user record, then refreshes
		// the gold and item displays.
		CUser.user.UpItems( quantity[ currIdx ], itemIdx, cost[ currIdx ] );
		_menuManager.SetGold();
		_menuManager.SetItems();
	}
}
