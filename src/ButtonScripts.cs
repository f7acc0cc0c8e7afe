/*
 * Turns a tapped object's name into a game action. Names containing an underscore are first
 * checked against prop prefixes and handed to PropControls with the full name. Everything else is
 * matched exactly in a switch. The collect and store planes open by tweening their scale up and
 * close by scaling to zero. Three flags guard them: the static UI_PLANE_IS_OPEN, the two per-plane
 * flags and StorePlugin.Instance.PlaneisOpen. Together they stop a second plane from opening, and
 * CoinSpawner reads two of them to divert taps from coin drops to buttons. CloseUIPlane clears
 * them all.
 */
using UnityEngine;

public class ButtonScripts : MonoBehaviour {
	
	public static bool UI_PLANE_IS_OPEN = false;
	
	public PropControls propControls;
	public RevMobPlugin revmobPlugin;
	
	public GameObject collectPlane;
	public Camera  GUICAMERA;
	public GameObject storePlane;
	
	public bool collectPlaneOpen;
	public bool storePlaneOpen;
	
	public void ButtonFunction(string btnName)
	{
		
		// A name such as "ShopButton_Plane" contains an underscore but matches none of the
		// prefixes, so it falls through to the switch below.
		if( btnName.IndexOf('_') != -1){

			if(btnName.Substring(0,4) == "Coin"){
				propControls.ExchangeCoins(btnName);
				return;
			}
			else if(btnName.Substring(0,5) == "Shake"){
				propControls.SpawnerShakeProp(btnName);
				return;
			}
			else if(btnName.Substring(0,4) == "Wall"){
				propControls.SpawnerWallProp(btnName);
				return;
			}
			else if(btnName.Substring(0,9) == "Bulldozer"){
				propControls.SpawnerBulldozerProp(btnName);
				return;
			}
		}
		switch(btnName)
		{
		    case "CollectButton":
			    // Collect is ignored while StorePlugin reports a plane as open.
			    if(!StorePlugin.Instance.PlaneisOpen){
				    ClickCollectButton();
				}
				break;
			case "ReturnButton":
				CloseUIPlane();
				break;
			case "ShopButton":
				print("Click the Shopbutton");
				if(!StorePlugin.Instance.PlaneisOpen){
					ClickShopButton();
				}
				break;
			case "AdButton":
				ClickAdButton();
				break;
			case "Cube":
				ClickReturnScene();
				break;
			
			case "BuyOne":
				PurchaseProduct1();
				break;
			case "BuyTwo":
				PurchaseProduct2();
				break;
			case "BuyThree":
				PurchaseProduct3();
				break;
			case "BuyFour":
				PurchaseProduct4();
				break;
			case "BuyBulldozer":
				PurchaseBulldozer();
				break;
			case "BuyShake":
				PurchaseShake();
				break;
			case "BuyWall":
				PurchaseWall();
				break;
				
			
			case "musicButton":
				// Music, MoreGames and FreeCoins do nothing while either plane is open.
				if(!collectPlaneOpen && !storePlaneOpen){
				Music();
				}
				break;
			case "ShopButton_Plane":
				ClickShopButtonInPlane();
				break;
			
			case "PrizeButton_Plane":
				ClickPrizeButtonInPlane();
				break;
			
			case "SureButton":
				SureButton();
				break;
			case "MoreGames":
				if(!collectPlaneOpen && !storePlaneOpen){
				revmobPlugin.OpenLink();
				}
				break;
			
			case "FreeCoins":
			if(!collectPlaneOpen && !storePlaneOpen){
					TapjoyPlugin.ShowOffers();
				}
				break;
			
			default:
				break;
		}
	}
	
	private void SureButton()
	{
		CsAppPromptDlg.Instance.HidePromptDlg(); 
	}
	
	private void Music()
	{
		PlaySound.Instance.PlayMusic();
	}
	
	/// <summary>
	/// Opens only when no plane is open. A visible store plane is snapped to zero scale at once
	/// rather than tweened. When the 0.8 s tween ends, iTween sends "PlaneCanClick" to this
	/// GameObject.
	/// </summary>
	private void ClickCollectButton()
	{
		if( !UI_PLANE_IS_OPEN && !(collectPlaneOpen) ){
			UI_PLANE_IS_OPEN = true;
			collectPlaneOpen = true;
			StorePlugin.Instance.PlaneisOpen = true;
			if(storePlane.transform.localScale != Vector3.zero){
				storePlane.transform.localScale = Vector3.zero;
				storePlaneOpen = false;
			}
			iTween.ScaleTo (
					collectPlane,
					iTween.Hash ("scale", new Vector3(0.9411082f,1.25481f,1.25481f), 
					"time", 0.8f,
					"oncomplete","PlaneCanClick","oncompletetarget",gameObject)
			);
		}	
	}
	
	/// <summary>
	/// All flags are cleared before the 0.8 s shrink tweens finish, so a new open can begin while
	/// the planes are still shrinking.
	/// </summary>
	public void CloseUIPlane()
	{
		collectPlaneOpen = false;
		storePlaneOpen = false;
		UI_PLANE_IS_OPEN = false;
		StorePlugin.Instance.CloseLoading();
		StorePlugin.Instance.PlaneisOpen = false;
		iTween.ScaleTo (collectPlane,Vector3.zero,0.8f);
		iTween.ScaleTo (storePlane,Vector3.zero,0.8f);
	}
	
	private void ClickShopButton()
	{
		if( !UI_PLANE_IS_OPEN && !(storePlaneOpen) ){
			UI_PLANE_IS_OPEN = true;
			storePlaneOpen = true;
			StorePlugin.Instance.PlaneisOpen = true;
			if(collectPlane.transform.localScale != Vector3.zero){
				collectPlane.transform.localScale = Vector3.zero;
				collectPlaneOpen = false;
			}
			iTween.ScaleTo (
				storePlane, 
				iTween.Hash  ( "scale" ,  new Vector3(0.9430097f,1.257345f,1.257345f) ,
					"time",0.8f,
					"oncomplete" , "PlaneCanClick",
					"oncompletetarget" ,gameObject)					
				);
		}
	}
	
	/// <summary>
	/// Switches from the collect plane to the store plane without checking any flags. It leaves
	/// collectPlaneOpen and storePlaneOpen unchanged, so they still describe the plane that was
	/// opened first.
	/// </summary>
	private void ClickShopButtonInPlane()
	{
		UI_PLANE_IS_OPEN = true;
		iTween.ScaleTo (collectPlane,Vector3.zero,0.8f);
		iTween.ScaleTo (
				storePlane, 
				iTween.Hash  ( "scale" ,  new Vector3(0.9430097f,1.257345f,1.257345f) ,
					"time",0.8f,
					"oncomplete" , "PlaneCanClick",
					"oncompletetarget" ,gameObject)					
				);
		
	}
	
	/// <summary>
	/// Mirror of ClickShopButtonInPlane: shrinks the store plane and grows the collect plane to its
	/// open scale, with the same per-plane flags left untouched.
	/// </summary>
	private void ClickPrizeButtonInPlane()
	{
		UI_PLANE_IS_OPEN = true;
		iTween.ScaleTo (storePlane,Vector3.zero,0.8f);
		iTween.ScaleTo (
					collectPlane,
					iTween.Hash ("scale", new Vector3(0.9411082f,1.25481f,1.25481f), 
					"time", 0.8f,
					"oncomplete","PlaneCanClick","oncompletetarget",gameObject)
			);
	}
	
	private void ClickAdButton()
	{
	}
	
	private void ClickReturnScene()
	{
		// Reloads the scene by its name.
		Application.LoadLevel("CoinPusher");
	}
	
	/// <summary>
	/// Each Purchase method passes one product id string from CommonData to GoogleIABPlugin.
	/// </summary>
	private void PurchaseProduct1()
	{
		GoogleIABPlugin.PurchaseProduct(CommonData.BUY60COINS);
	}
	
	private void PurchaseProduct2()
	{
		GoogleIABPlugin.PurchaseProduct(CommonData.BUY360COINS);
	}
	
	private void PurchaseProduct3()
	{
		GoogleIABPlugin.PurchaseProduct(CommonData.BUY900COINS);
	}
	
	private void PurchaseProduct4()
	{
		GoogleIABPlugin.PurchaseProduct(CommonData.BUY2500COINS);
	}

	private void PurchaseBulldozer()
	{
		GoogleIABPlugin.PurchaseProduct(CommonData.PUSHCOINS);
	}

	private void PurchaseShake()
	{
		GoogleIABPlugin.PurchaseProduct(CommonData.SHAKECOINS);
	}

	private void PurchaseWall()
	{
		GoogleIABPlugin.PurchaseProduct(CommonData.WALLCOINS);
	}

}
