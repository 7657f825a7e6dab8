/*
 * Controls the remove-ads purchase. The restore button is always hidden. The buy button is hidden
 * once the user owns the item. Otherwise it shows the store price, or plain "BUY" when offline.
 */
using UnityEngine;
using UnityEngine.UI;

public class CContentAdsBuy : MonoBehaviour {
	public Text _buttonText;
	public string _productId;
	public CEffectSounds _effectSounds;
	public CPurchaseManager _purchaseManager;
	public Button _purchaseButton;
	public Button _restoreButton;
	

	void OnEnable()
	{
		ResetBuyAdsButton();
	}

	public void OnConsumableBuyButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		_purchaseManager.BuyProductID( _productId );
	}

	public void OnRestoreButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		_purchaseManager.RestorePurchase();
	}


	public void ResetBuyAdsButton()
	{
		_restoreButton.gameObject.SetActive( false );
		bool isBuyRemoveAd = CUser.user.GetDidBuyRemoveAd();
		if( isBuyRemoveAd )
		{
			_purchaseButton.gameObject.SetActive( false );
		}
		else
		{
			_purchaseButton.gameObject.SetActive( true );
			// Offline, no store price is read. Online, the localized price comes from the static
			// store controller, which must already be set up and hold _productId.
			if( Application.internetReachability == NetworkReachability.NotReachable )
			{
				_buttonText.text = "BUY";
			}
			else
			{
				_buttonText.text = CPurchaseManager.storeController.products.WithID( _productId ).metadata.localizedPriceString + " BUY";
			}
		}
	}

}
