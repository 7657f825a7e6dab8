/*
 * Controls the one-time starter pack. The buy button is hidden once the user has bought it.
 * Otherwise it shows the localized store price, or plain "BUY" when offline. ResetStarterButton is
 * public so the state can be refreshed while the panel is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class CContentStarterBuy : MonoBehaviour {
	public Text _buttonText;
	public string _productId;
	public CEffectSounds _effectSounds;
	public CPurchaseManager _purchaseManager;
	public Button _purchaseButton;


	void OnEnable()
	{
		ResetStarterButton();
	}

	public void OnConsumableBuyButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		_purchaseManager.BuyProductID( _productId );
	}

	public void ResetStarterButton()
	{
		bool isBuyStarter = CUser.user.GetDidBuyStarter();
		if( isBuyStarter )
		{
			_purchaseButton.gameObject.SetActive( false );
		}
		else
		{
			_purchaseButton.gameObject.SetActive( true );
			if( Application.internetReachability == NetworkReachability.NotReachable )
			{
				_buttonText.text = "BUY";
			}
			else
			{
				// Online, the price is read from the static store controller, which must already
				// be set up and hold _productId.
				_buttonText.text = CPurchaseManager.storeController.products.WithID( _productId ).metadata.localizedPriceString + " BUY";
			}
		}
	}


}
