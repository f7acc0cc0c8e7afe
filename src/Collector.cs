/*
 * Trigger at the collection zone that reacts to objects by tag. A "Coin" adds one coin and one
 * experience point, and can trigger two threshold spawns. A "Price" records a puzzle piece, adds 5
 * experience and drops five coins. A "Prop" plays its sound and starts its prop animation. Every
 * collected object is destroyed, and musicSwitch gates all the sounds.
 */
using UnityEngine;

public class Collector : MonoBehaviour {
	
	public bool musicSwitch = true;
	
    public CoinManager coinManager;
	
	public PuzzleManager priceManager;

    public PropControls propControls;

	public Experience experience;
	
	public AudioSource sGetCoin;
	public AudioSource sGetPrice;
	public AudioSource sGetShakeCoin;
	public AudioSource sGetBulldozerCoin;
	public AudioSource sGetWallCoin;
	
	/// <summary>
	/// Counts separately from coinManager.gainCoins, so the two thresholds run independently. After
	/// 32 coins, one prize has spawned at 25 and one exchange coin at 32, leaving gainCoins at 7
	/// and this at 0.
	/// </summary>
	private int GainCoinCount 	= 0;
	
	
	
	#region Singleton implementation of class Collector
 
 	private static Collector _instance;
 
	/// <summary>
	/// Finds an existing Collector, or creates one on a new GameObject whose inspector references
	/// are all unset.
	/// </summary>
	public static Collector Instance {
		get {
			if(!_instance) {
			    // Find it if it exists.
			    _instance = FindObjectOfType(typeof(Collector)) as Collector;
			    // If not, Create a ScriptAssistant container object.
			    if(!_instance) {
			        var obj = new GameObject();
			        obj.name = "Collector";
			 		_instance = obj.AddComponent<Collector>();
			    }
			}
			return _instance;
		}
	}
 
	#endregion
	
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Coin")){
			if(musicSwitch){
				sGetCoin.Play();
			}
			coinManager.coins += 1;
			coinManager.gainCoins += 1;
			GainCoinCount += 1;
			if(coinManager.gainCoins>=25){
				coinManager.gainCoins = 0;
			    priceManager.SpawnerPrice();
			}
			if(GainCoinCount>=32){
			    priceManager.SpawnerChangeCoin();
			    GainCoinCount = 0;
			}
			
			experience.curExp += 1;
			
			PlayerPrefsCon.isSaveCoin = true;
			PlayerPrefsCon.isSaveCurExp = true;
			
			CsCoinsLoador.Instance.ScoreImageAnnimation(0);
			Destroy(other.gameObject);
		}
		if(other.CompareTag("Price")){
			if(musicSwitch){
				sGetPrice.Play();
			}
			priceManager.CountGainedPriceNumber(other.name);
			
			experience.curExp += 5f; 
			
			PlayerPrefsCon.isSavePuzzle = true;
			PlayerPrefsCon.isSaveCurExp = true;
			
			//大奖掉币
			coinManager.SpawnerCoins(5);
			
			CsCoinsLoador.Instance.ScoreImageAnnimation(1);
			Destroy(other.gameObject);
		}
		if(other.CompareTag("Prop")){
			if(musicSwitch){
				PlayPropAudio(other.transform.name);
			}
			print(other.transform.name);			
			propControls.PropAnimation(other.transform.name);
			Destroy(other.gameObject);
		} 
	}
	
	private void PlayPropAudio(string name)
	{
		switch(name)
		{
			case "BulldozerCoin":
				sGetBulldozerCoin.Play();
				break;
			case "ShakeCoin":
				sGetShakeCoin.Play();
				break;
			case "WallCoin":
				sGetWallCoin.Play();
				break;
		}
	}
	
}
