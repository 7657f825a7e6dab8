/*
 * The store behind the shop's money products. Each Menu initializes the store with the game's
 * products; the static controller answers the price lookups of the shop's buttons. A finished
 * purchase grants its contents, refreshes the shop's buttons and the menu's figures; a declined
 * or failed one grants nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class CPurchaseManager : MonoBehaviour, IStoreListener {
	/// <summary>
	/// Product ids registered in Start and matched in ProcessPurchase; remove_ads and starter_pack
	/// are non-consumable, the rest consumable.
	/// </summary>
	public const string REMOVE_ADS = "remove_ads";
	public const string STARTER_PACK = "starter_pack";
	public const string WEEKLY_ITEM = "weekly_item";
	public const string WEEKLY_GOLD = "weekly_gold";
	public const string GOLD_3000 = "gold_3000";
	public const string GOLD_10000 = "gold_10000";
	public const string GOLD_30000 = "gold_30000";

	/// <summary>
	/// Static, so price lookups work from any script once OnInitialized has run; until then it is
	/// null and BuyProductID does nothing.
	/// </summary>
	public static IStoreController storeController;
	private static IExtensionProvider extensionProvider;

	public CMenuManager _menuManager;
	public CContentAdsBuy _adsBuy;
	public CContentStarterBuy _starterBuy;
	public CContentInBuy _weeklyItemBuy;
	public CContentInBuy _weeklyGoldBuy;

	void Start () {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );
		builder.AddProduct( REMOVE_ADS, ProductType.NonConsumable );
		builder.AddProduct( STARTER_PACK, ProductType.NonConsumable );
		builder.AddProduct( WEEKLY_ITEM, ProductType.Consumable );
		builder.AddProduct( WEEKLY_GOLD, ProductType.Consumable );
		builder.AddProduct( GOLD_3000, ProductType.Consumable );
		builder.AddProduct( GOLD_10000, ProductType.Consumable );
		builder.AddProduct( GOLD_30000, ProductType.Consumable );
		UnityPurchasing.Initialize( this, builder );
	}

	/// <summary>
	/// Ids that are unknown or not purchasable are skipped without a message; the outcome arrives
	/// later through ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	public void BuyProductID( string productId )
	{
		if( storeController == null )
		{
			Debug.Log( "BuyProductID FAIL. Not initialized." );
			return;
		}

		Product product = storeController.products.WithID( productId );
		if( product != null && product.availableToPurchase )
		{
			storeController.InitiatePurchase( product );
		}
	}

	public void RestorePurchase()
	{
		if( extensionProvider == null )
		{
			return;
		}

		// Uses the Apple extension; restored purchases are delivered again through
		// ProcessPurchase.
		extensionProvider.GetExtension< IAppleExtensions >().RestoreTransactions( result => Debug.Log( "RestorePurchases : " + result ) );
	}

	public void OnInitialized( IStoreController controller, IExtensionProvider extensions )
	{
		storeController = controller;
		extensionProvider = extensions;
	}

	public void OnInitializeFailed( InitializationFailureReason error )
	{
		Debug.Log( "OnInitializeFailed : " + error );
	}

	/// <summary>
	/// Any id, including one not listed below, refreshes the menu and returns Complete, which tells
	/// the store the purchase is finished so it is not delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs args )
	{
		switch( args.purchasedProduct.definition.id )
		{
		case REMOVE_ADS:
			CUser.user.SetDidBuyRemoveAd();
			// Needs an object tagged GOOGLE_ADS in the scene that carries CGoogleAdsManager.
			GameObject.FindGameObjectWithTag( "GOOGLE_ADS" ).GetComponent< CGoogleAdsManager >().DeleteAds();
			_adsBuy.ResetBuyAdsButton();
			break;
		case STARTER_PACK:
			CUser.user.SetDidBuyStarter();
			CUser.user.UpGold( 3000 );
			UpAllItems( 10 );
			_starterBuy.ResetStarterButton();
			break;
		case WEEKLY_ITEM:
			CUser.user.SetBuyWeeklyItem();
			UpAllItems( 10 );
			_weeklyItemBuy.RestartButtonCoroutine();
			break;
		case WEEKLY_GOLD:
			CUser.user.SetBuyWeeklyGold();
			CUser.user.UpGold( 10000 );
			_weeklyGoldBuy.RestartButtonCoroutine();
			break;
		case GOLD_3000:
			CUser.user.UpGold( 3000 );
			break;
		case GOLD_10000:
			CUser.user.UpGold( 10000 );
			break;
		case GOLD_30000:
			CUser.user.UpGold( 30000 );
			break;
		}

		_menuManager.RefreshItems();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed( Product product, PurchaseFailureReason failureReason )
	{
		Debug.Log( "OnPurchaseFailed : " + product.definition.id + ", " + failureReason );
	}

	private void UpAllItems( int quantity )
	{
		// Grants the quantity to each of the four item indices 0 to 3.
		for( int i = 0; i < 4; i++ )
		{
			CUser.user.UpItems( quantity, i, 0 );
		}
	}
}
