/*
 * Runs the dialog for opening one reward bag. While the bag's timer is running, the open button
 * shows a gold price and opening charges that gold. Once the timer ends, a coroutine that checks
 * once a second makes opening free. After opening, the second panel plays the open animation and
 * calls IsDoneAnimation, which shows the special or normal reward panel. That panel's OK button
 * calls IsDoneGetItem, which refreshes items and closes the bag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CBagOpenPanel : MonoBehaviour {
	/// <summary>
	/// Gold prices for opening early, picked by SetButtonText from the value it is given.
	/// BAG_COST_480 is also paid out once as the all-pets bonus in IsDoneAnimation.
	/// </summary>
	const int BAG_COST_10 = 100;
	const int BAG_COST_20 = 200;
	const int BAG_COST_30 = 500;
	const int BAG_COST_60 = 1000;
	const int BAG_COST_180 = 2000;
	const int BAG_COST_480 = 5000;
	const int BAG_COST_1440 = 10000;

	public Image _bagImage;
	public Text _remainTimeText;
	public CBag _bag;
	public Text _openButtonText;
	public CMenuManager _menuManager;

	/// <summary>
	/// Gold charged by OnOpenButtonClick. It becomes zero once the bag timer is done or the player
	/// backs out.
	/// </summary>
	int bagOpenCost;

	public GameObject _firstPanel;
	public GameObject _secondPanel;
	public GameObject _specialPanel;
	public GameObject _normalPanel;

	public Sprite[] _easyPets;
	public Sprite[] _normalPets;
	public Sprite[] _hardPets;

	public CEffectSounds _effectSounds;


	public void OnBackButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );

		// Clearing the cost and both texts keeps a stale price from showing the next time the
		// panel opens.
		bagOpenCost = 0;
		_remainTimeText.text = string.Empty;
		_openButtonText.text = string.Empty;
		_bag.OnCloseBagPanel();
	}

	public void OnOpenButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );

		// If the player lacks the gold, nothing changes and the first panel stays up.
		if( bagOpenCost > CUser.user.GetGold() )
		{
			return;
		}
			
		// Gold is taken before the panels swap. The bag sprite is copied to the second panel
		// before that panel is enabled, so its OnEnable animation starts on the right image.
		CUser.user.DownBag( _bag.bagIndex, bagOpenCost );
		_menuManager.SetGold();
		_bag.DeleteBagImages();
		_firstPanel.SetActive( false );
		_secondPanel.GetComponent< CBagOpenSecondPanel >().bagImage.sprite = _bagImage.sprite;
		_secondPanel.SetActive( true );
	}

	void OnEnable()
	{
		// With no bag assigned, the panels keep their current state and no countdown runs.
		if( _bag == null )
		{
			return;
		}

		_firstPanel.SetActive( true );
		_secondPanel.SetActive( false );
		_specialPanel.SetActive( false );
		_normalPanel.SetActive( false );

		// The coroutine is started by its string name so OnDisable can stop it by the same name.
		StartCoroutine( "BagCostCoroutine" );
	}

	void OnDisable()
	{
		_firstPanel.SetActive( false );
		_secondPanel.SetActive( false );
		_specialPanel.SetActive( false );
		_normalPanel.SetActive( false );

		StopCoroutine( "BagCostCoroutine" );
	}

	IEnumerator BagCostCoroutine()
	{
		while( true )
		{			
			if( _bag.isBagTimeDone )
			{
				break;
			}

			yield return new WaitForSeconds( 1.0f );
		}

		bagOpenCost = 0;
		_openButtonText.text = "OPEN";
	}

	/// <summary>
	/// Maps the value to a price tier. For example, value 25 fails the &lt;10 and &lt;20 tests and
	/// passes &lt;30, giving 500 and "OPEN WITH 500 G". A value of 1440 or more matches no branch
	/// and keeps the previous bagOpenCost.
	/// </summary>
	public void SetButtonText( int value )
	{
		if( value < 10 )
		{
			bagOpenCost = BAG_COST_10;
		}
		else if( value < 20 )
		{
			bagOpenCost = BAG_COST_20;
		}
		else if( value < 30 )
		{
			bagOpenCost = BAG_COST_30;
		}
		else if( value < 60 )
		{
			bagOpenCost = BAG_COST_60;
		}
		else if( value < 180 )
		{
			bagOpenCost = BAG_COST_180;
		}
		else if( value < 480 )
		{
			bagOpenCost = BAG_COST_480;
		}
		else if( value < 1440 )
		{
			bagOpenCost = BAG_COST_1440;
		}

		_openButtonText.text = "OPEN WITH " + bagOpenCost +  " G";
	}

	public void IsDoneAnimation()
	{
		// Even bag types use the special reward panel and odd types use the normal one. Calling
		// SetItemsOnPanel both fills the panel and grants the rewards.
		if( _bag.bagType % 2 == 0 )
		{
			_effectSounds.EffectPlay( Sounds.Reward );
			_specialPanel.GetComponent< CBagOpenSpecialPanel >().SetItemsOnPanel( _bag.bagType );
			_specialPanel.SetActive( true );
		}
		else
		{
			_effectSounds.EffectPlay( Sounds.Reward );
			_normalPanel.GetComponent< CBagOpenNormalPanel >().SetItemsOnPanel( _bag.bagType );
			_normalPanel.SetActive( true );
		}

		// The done flag limits the 5000 gold bonus and the leaderboard report to the first time
		// every pet is collected.
		if( CUser.user.isAllPetCollect() && !CUser.user.GetAllPetColletDone() )
		{
			CUser.user.UpGold( BAG_COST_480 );
			_menuManager.SetGold();

			CUser.user.SetAllPetColletDone();

			GameObject.FindGameObjectWithTag( "GOOGLEPLAY_MANAGER" ).GetComponent< CGooglePlayManager >().ReportProgressAllPetCollect();
		}
	}
		
	public void IsDoneGetItem()
	{
		// The same even/odd rule as IsDoneAnimation decides which reward panel to hide.
		if( _bag.bagType % 2 == 0 )
		{
			_specialPanel.SetActive( false );
		}
		else
		{
			_normalPanel.SetActive( false );
		}
		_menuManager.RefreshItems();
		_bag.OnCloseBagPanel();
	}
}
