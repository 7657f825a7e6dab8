/*
 * Runs the countdown for a weekly offer. weeklyIndex 0 reads the saved item-offer time and any
 * other value reads the gold-offer time. The buy button stays hidden while that time is in the
 * future. Once it passes, the button appears with its price.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CContentInBuy : MonoBehaviour {
	public Text _buttonText;
	public string _productId;
	public CEffectSounds _effectSounds;
	public CPurchaseManager _purchaseManager;
	public Text _informText;
	public Button _purchaseButton;

	public int weeklyIndex;

	private System.TimeSpan diff;
	// Use this for initialization
	void OnEnable () {
		_purchaseButton.gameObject.SetActive( false );
		StartCoroutine( "CountDownTimeCoroutine" );
	}

	void OnDisable()
	{
		StopCoroutine( "CountDownTimeCoroutine" );
	}

	public void OnConsumableBuyButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		_purchaseManager.BuyProductID( _productId );
	}

	IEnumerator CountDownTimeCoroutine()
	{
		System.DateTime tempTime;
		if( weeklyIndex == 0 )
		{
			// The saved value is a date string parsed by Convert.ToDateTime. A string that cannot
			// be parsed throws here and ends the coroutine.
			tempTime = System.Convert.ToDateTime( CUser.user.GetBuyWeeklyItem() );
		}
		else
		{
			tempTime = System.Convert.ToDateTime( CUser.user.GetBuyWeeklyGold() );
		}

		while( true )
		{

			diff = tempTime.Subtract( System.DateTime.Now );

			if( diff.TotalSeconds < 0 )
			{
				break;
			}

			// Updates once a second. Example: 1 day, 3 h, 5 min and 9 s shows as "1 DAYS" then
			// "03:05:09".
			_informText.text = string.Format( "{0:D1} DAYS\n {1:D2}:{2:D2}:{3:D2}",
												diff.Days,
												diff.Hours,
												diff.Minutes,
												diff.Seconds 
												);
			
			yield return new WaitForSeconds(1.0f);
		}

		_purchaseButton.gameObject.SetActive( true );
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			_buttonText.text = "BUY";
		}
		else
		{
			_buttonText.text = CPurchaseManager.storeController.products.WithID( _productId ).metadata.localizedPriceString + " BUY";
		}
	}

	/// <summary>
	/// Hides the button and reads the saved time again, so a newly stored offer time restarts the
	/// countdown.
	/// </summary>
	public void RestartButtonCoroutine()
	{
		StopCoroutine( "CountDownTimeCoroutine" );
		_purchaseButton.gameObject.SetActive( false );
		StartCoroutine( "CountDownTimeCoroutine" );
	}

}
