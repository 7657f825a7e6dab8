/*
 * Labels a consumable store product's button with its localized price, or plain "BUY" when
 * offline, and forwards clicks to the purchase manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CContentBuy : MonoBehaviour {
	public Text _buttonText;
	public string _productId;
	public CEffectSounds _effectSounds;
	public CPurchaseManager _purchaseManager;

	// Use this for initialization
	void OnEnable () {
		// The price lookup needs the static store controller to be set up and to contain
		// _productId.
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			_buttonText.text = "BUY";
		}
		else
		{
			_buttonText.text = CPurchaseManager.storeController.products.WithID( _productId ).metadata.localizedPriceString + " BUY";
		}
	}
	
	public void OnConsumableBuyButtonClick()
	{
		_effectSounds.EffectPlay( Sounds.Button );
		_purchaseManager.BuyProductID( _productId );
	}
}
