using UnityEngine;

/// <summary>
/// Static settings: store product ids and service keys.
/// </summary>
public class CommonData : MonoBehaviour {
	
    public  static string PUBLIC_KEY = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	
	public static string GAME_NAME = "cointycoon";
	
	public static string PREFIX = "com.meltalix.";
	
	/// <summary>
	/// Yields "com.meltalix.cointycoon.". Static initializers run in textual order, so GAME_NAME
	/// must stay declared above this line.
	/// </summary>
	public static string SKU_PREFIX = "com.meltalix."+GAME_NAME+".";
		
	/// <summary>
	/// ButtonScripts passes these ids directly to GoogleIABPlugin.PurchaseProduct.
	/// </summary>
	public static string BUY60COINS ="one";
	
    public static string BUY360COINS = "two";    
	
	public static string BUY900COINS = "three";	
	
	public static string BUY2500COINS = "four";
	
	public static string WALLCOINS = "wall";
	
	public static string SHAKECOINS = "shake";
	
	public static string PUSHCOINS = "pushcoin";
	//Tapjoy AppId and AppKey
	public static string TAPJOY_APPID = "YOUR_TAPJOY_APP_ID";
	public static string TAPJOY_APPKEY = "YOUR_TAPJOY_APP_KEY";
	
	//RevMob AppId
	public static string REVMOB_APPID = "";
	
	#region Singleton implementation of class CommonData
 
 	private static CommonData _instance;
	public GUIStyle RevMobErrorStyle;
	public string RevMobErrorStr = "Unable to connect!";
	public int RevMobeLable_Height = 30;
	public int DistanceBottom = 100;
	
	public static CommonData Instance {
		get {
			if(!_instance) {
			    // Find it if it exists.
			    _instance = FindObjectOfType(typeof(CommonData)) as CommonData;
			    // If not, Create a ScriptAssistant container object.
			    if(!_instance) {
			        // This fallback needs a GameObject named "ScriptControls" in the scene.
			        GameObject obj = GameObject.Find("ScriptControls");
			      	_instance = obj.AddComponent<CommonData>();
			    }
			}
			return _instance;
		}
	}
 
	#endregion
    // Use this for initialization
	void Start () {
	    
	}
	// Update is called once per frame
	void Update () {
	}
}
