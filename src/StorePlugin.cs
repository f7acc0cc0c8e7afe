using UnityEngine;

/// <summary>
/// Grants what the billing service reports paid, by CommonData's sku, and hides the loading sign on
/// either answer.
/// </summary>
public class StorePlugin : MonoBehaviour {

	#region Singleton implementation of class StorePlugin
 
 	private static StorePlugin _instance = null;
	public static StorePlugin Instance {
		get {
			if(!_instance) {
			    // Find it if it exists.
			    _instance = FindObjectOfType(typeof(StorePlugin)) as StorePlugin;
			    // If not, Create a ScriptAssistant container object.
			    if(!_instance) {
			        var obj = new GameObject();
			        obj.name = "StorePluginContainer";
			      	_instance = obj.AddComponent<StorePlugin>();
			    }
			}
			return _instance;
		}
	}
	#endregion
	
	/// <summary>
	/// True while a panel is open; ButtonScripts sets and clears it.
	/// </summary>
	public bool PlaneisOpen;
	
	public GameObject loading;
	public CoinManager coinManager;
	
	void Start () 
	{
		// Set, not added, so a reloaded scene's plugin takes over from the old one.
		GoogleIABPlugin.purchaseSucceeded = PurchaseSucceeded;
		GoogleIABPlugin.purchaseFailed = PurchaseFailed;
	}
	
	public void CloseLoading()
	{
		loading.SetActiveRecursively(false);
	}
	
	private void PurchaseFailed(string sku)
	{
		CloseLoading();
	}
	
	private void PurchaseSucceeded(string sku)
	{
		CloseLoading();
		if(sku == CommonData.BUY60COINS)
			AddCoins(60);
		else if(sku == CommonData.BUY360COINS)
			AddCoins(360);
		else if(sku == CommonData.BUY900COINS)
			AddCoins(900);
		else if(sku == CommonData.BUY2500COINS)
			AddCoins(2500);
		else if(sku == CommonData.SHAKECOINS)
			PropControls.Instance.SpawnerShakeProp("Purchase");
		else if(sku == CommonData.WALLCOINS)
			PropControls.Instance.SpawnerWallProp("Purchase");
		else if(sku == CommonData.PUSHCOINS)
			PropControls.Instance.SpawnerBulldozerProp("Purchase");
	}
	
	private void AddCoins(float number)
	{
		coinManager.coins += number;
		PlayerPrefsCon.isSaveCoin = true;
	}
}
