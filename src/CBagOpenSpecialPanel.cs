/*
 * Grants and shows the rewards for an even bag type: gold, two random items and one pet. The bag
 * tier is value = type / 2 + 1, so types 0, 2 and 4 give tiers 1, 2 and 3. SetItemsOnPanel runs
 * the four grants in order. The second item and the pet reseed Unity's shared random generator
 * from the clock before rolling. If the rolled pet is already owned, SetPetItemOnSecondChance
 * rerolls it once, overwriting the pet image and name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CBagOpenSpecialPanel : MonoBehaviour {
	public CBagOpenPanel _bagOpenPanel;
	/// <summary>
	/// Base gold per tier. The grant is tier × 400 scaled by a random factor from 0.7 to 1.3.
	/// </summary>
	const int MONEY_VALUE = 400;
	const int FIRST_ITEM = 1;
	const int SECOND_ITEM = 1;
	const int SPECIAL_PET = 30;

	public Image[] _itemImages;
	public Text[] _itemTexts;
	public Sprite[] _itemSprites;

	public CEffectSounds _effectSounds;

	public void OnOKButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );

		_bagOpenPanel.IsDoneGetItem();
	}

	public void SetItemsOnPanel( int type )
	{
		SetMoneyOn( type );
		SetFirstItemOn( type );
		SetSecondItemOn( type );
		SetPetItemOn( type );
	}

	public void SetMoneyOn( int type )
	{
		int value = ( type / 2 ) + 1;
		// Example: type 2 gives tier 2, so the range is 560 to 1040. The cast to int drops the
		// fraction.
		int gold = (int)UnityEngine.Random.Range( value * MONEY_VALUE * 0.7f, value * MONEY_VALUE * 1.3f );
		_itemTexts[0].text = gold + " G";
		CUser.user.UpGold( gold );
	}

	public void SetFirstItemOn( int type )
	{
		int value = ( type / 2 ) + 1;
		// The integer Range excludes its upper bound, so idx is 0 to 3, one of four item kinds.
		// The count granted equals the tier.
		int idx = UnityEngine.Random.Range( 0, 4 );
		_itemImages[1].sprite = _itemSprites[ idx ];
		_itemTexts[1].text = "x " + value;
		CUser.user.UpItems( value, idx, 0 );
	}

	public void SetSecondItemOn( int type )
	{
		// Reseeds from the current millisecond plus the type, which also changes every later
		// Random call in the game.
		UnityEngine.Random.InitState( DateTime.Now.Millisecond + type );
		int value = SECOND_ITEM;
		int idx = UnityEngine.Random.Range( 0, 4 );
		_itemImages[2].sprite = _itemSprites[ idx ];
		_itemTexts[2].text = "x " + value;
		CUser.user.UpItems( value, idx, 0 );
	}

	public void SetPetItemOn( int type )
	{
		int value = ( type / 2 ) + 1;
		int idx = -1;
		bool isSpecial = false;
		UnityEngine.Random.InitState( DateTime.Now.Millisecond + type );
		// Random number from 0 to 9999. Values below 3000 (a 30% chance) ask for a special pet.
		int randomValue = UnityEngine.Random.Range( 0, 10000 );
		if( randomValue < 3000 )
		{
			isSpecial = true;
		}
		else
		{
			isSpecial = false;
		}

		// In tier 2, a special pet needs at least two of the easy row's pets 6 to 8 already owned.
		// Tier 3 checks the normal row the same way. Otherwise the roll falls back to an ordinary
		// pet.
		if( value == 2 && isSpecial )
		{
			int count = 0;
			for( int i = 6; i < 9; i++ )
			{
				if( CUser.user.isPetKeep( 0, i ) )
				{
					count++;
				}
			}

			if( count < 2 )
			{
				isSpecial = false;
			}
		}
		else if( value == 3 && isSpecial )
		{
			int count = 0;
			for( int i = 6; i < 9; i++ )
			{
				if( CUser.user.isPetKeep( 1, i ) )
				{
					count++;
				}
			}

			if( count < 2 )
			{
				isSpecial = false;
			}
		}


		switch( value )
		{
		case 1:
			if( isSpecial )
			{
				// Special pets are indexes 6 to 8. For example, 2503 % 3 = 1 gives idx 7. Ordinary
				// pets use % 6, for indexes 0 to 5. For example, 7421 % 6 = 5.
				idx = (randomValue % 3) + 6;
				_itemImages[3].sprite = _bagOpenPanel._easyPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.easyPetContent[ idx ].name;
				// Pet rows are 0 easy, 1 normal and 2 hard, matching the tier. An owned pet
				// triggers the single reroll instead of a grant.
				if( CUser.user.isPetKeep( 0, idx ) )
				{
					SetPetItemOnSecondChance( type );
					return;
				}
				else
				{
					CUser.user.SetPetUp( 0, idx );
				}
			}
			else
			{
				idx = (randomValue % 6);
				_itemImages[3].sprite = _bagOpenPanel._easyPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.easyPetContent[ idx ].name;
				if( CUser.user.isPetKeep( 0, idx ) )
				{
					SetPetItemOnSecondChance( type );
					return;
				}
				else
				{
					CUser.user.SetPetUp( 0, idx );
				}
			}

			break;
		case 2:

			if( isSpecial )
			{
				idx = (randomValue % 3) + 6;
				_itemImages[3].sprite = _bagOpenPanel._normalPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.normalPetContent[ idx ].name;
				if( CUser.user.isPetKeep( 1, idx ) )
				{
					SetPetItemOnSecondChance( type );
					return;
				}
				else
				{
					CUser.user.SetPetUp( 1, idx );
				}
			}
			else
			{
				idx = (randomValue % 6);
				_itemImages[3].sprite = _bagOpenPanel._normalPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.normalPetContent[ idx ].name;
				if( CUser.user.isPetKeep( 1, idx ) )
				{
					SetPetItemOnSecondChance( type );
					return;
				}
				else
				{
					CUser.user.SetPetUp( 1, idx );
				}
			}
				

			break;
		case 3:

			if( isSpecial )
			{
				idx = (randomValue % 3) + 6;
				_itemImages[3].sprite = _bagOpenPanel._hardPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.hardPetContent[ idx ].name;
				if( CUser.user.isPetKeep( 2, idx ) )
				{
					SetPetItemOnSecondChance( type );
					return;
				}
				else
				{
					CUser.user.SetPetUp( 2, idx );
				}
			}
			else
			{
				idx = (randomValue % 6);
				_itemImages[3].sprite = _bagOpenPanel._hardPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.hardPetContent[ idx ].name;
				if( CUser.user.isPetKeep( 2, idx ) )
				{
					SetPetItemOnSecondChance( type );
					return;
				}
				else
				{
					CUser.user.SetPetUp( 2, idx );
				}
			}

			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Repeats the pet roll with the seed offset by type twice and one, so never with the first
	/// roll's seed in the same millisecond. It grants the result without checking ownership, so no
	/// further rerolls happen.
	/// </summary>
	public void SetPetItemOnSecondChance( int type )
	{
		Debug.Log( "second chance !!");
		int value = ( type / 2 ) + 1;
		int idx = -1;
		bool isSpecial = false;
		UnityEngine.Random.InitState( DateTime.Now.Millisecond + type + type + 1 );
		int randomValue = UnityEngine.Random.Range( 0, 10000 );
		if( randomValue < 3000 )
		{
			isSpecial = true;
		}
		else
		{
			isSpecial = false;
		}

		if( value == 2 && isSpecial )
		{
			int count = 0;
			for( int i = 6; i < 9; i++ )
			{
				if( CUser.user.isPetKeep( 0, i ) )
				{
					count++;
				}
			}

			if( count < 2 )
			{
				isSpecial = false;
			}
		}
		else if( value == 3 && isSpecial )
		{
			int count = 0;
			for( int i = 6; i < 9; i++ )
			{
				if( CUser.user.isPetKeep( 1, i ) )
				{
					count++;
				}
			}

			if( count < 2 )
			{
				isSpecial = false;
			}
		}


		switch( value )
		{
		case 1:
			if( isSpecial )
			{
				idx = (randomValue % 3) + 6;
				_itemImages[3].sprite = _bagOpenPanel._easyPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.easyPetContent[ idx ].name;
				CUser.user.SetPetUp( 0, idx );
			}
			else
			{
				idx = (randomValue % 6);
				_itemImages[3].sprite = _bagOpenPanel._easyPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.easyPetContent[ idx ].name;
				CUser.user.SetPetUp( 0, idx );
			}

			break;
		case 2:

			if( isSpecial )
			{
				idx = (randomValue % 3) + 6;
				_itemImages[3].sprite = _bagOpenPanel._normalPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.normalPetContent[ idx ].name;
				CUser.user.SetPetUp( 1, idx );
			}
			else
			{
				idx = (randomValue % 6);
				_itemImages[3].sprite = _bagOpenPanel._normalPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.normalPetContent[ idx ].name;
				CUser.user.SetPetUp( 1, idx );
			}


			break;
		case 3:

			if( isSpecial )
			{
				idx = (randomValue % 3) + 6;
				_itemImages[3].sprite = _bagOpenPanel._hardPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.hardPetContent[ idx ].name;
				CUser.user.SetPetUp( 2, idx );
			}
			else
			{
				idx = (randomValue % 6);
				_itemImages[3].sprite = _bagOpenPanel._hardPets[ idx ];
				_itemTexts[3].text = CPetInfo.petInfo.hardPetContent[ idx ].name;
				CUser.user.SetPetUp( 2, idx );
			}

			break;
		default:
			break;
		}
	}
}
