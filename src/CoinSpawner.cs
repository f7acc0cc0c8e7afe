/*
 * Runs each frame. It refills the coin stock on a timer and turns the first touch into either a
 * coin drop or a button press. It also limits drops to five per window and shows the remaining
 * drops as five indicator images. It reads the plane flags of ButtonScripts and StorePlugin and
 * the stock held by CoinManager.
 */
using UnityEngine;
public class CoinSpawner : MonoBehaviour {
	
	public float autoCoins;
	
	public CoinManager coinManager;
	
	public Transform Coin;
	
	public Camera guiCamera;
	public ButtonScripts buttonScript;
	
	public Texture tuPian;//暗的图片
	public Texture tuPianLiang;//亮的图片
	public GameObject[] tuPianGameObject;//表示显示倒计时图片数组
	
	public int inputNum; //input计数
	
	public float newTime;
	
	public bool iSProductionCoin = true;
	
	
	public float CoinTimer = 30;
	private Ray rays;
	
	void Update()
	{
		// Runs on even frames only, so each pass subtracts two frames' deltaTime.
		if(Time.frameCount % 2 == 0)
		{
			// When the countdown reaches zero it restarts at 30 and adds one coin if the stock is
			// below the autoSpawner cap. autoCoins counts every expiry, capped or not.
			if(CoinTimer<=0)
			{
				CoinTimer = 30;
				if(coinManager.coins < coinManager.autoSpawner){
					coinManager.coins++;
				}
				autoCoins ++;
			}
			else
			{
				if(coinManager.coins < coinManager.autoSpawner){
					// At 60 fps, even frames come every 1/30 s and subtract 2/60 each, so one coin
					// takes about 30 s. While the stock is at the cap, the timer is held at 30.
					CoinTimer -=Time.deltaTime * 2;
				}
				else{
					CoinTimer = 30;
				}
				if(CoinTimer<=0)
				{
					CoinTimer = 0;
				}
			}
			
			}
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began){
				Touch touch = Input.GetTouch(0);
				
				rays = Camera.mainCamera.ScreenPointToRay(touch.position);
					Debug.Log("StorePlugin Plane is Open: " + StorePlugin.Instance.PlaneisOpen + " UI_PLANE_IS_OPEN: " + ButtonScripts.UI_PLANE_IS_OPEN );
					
				RaycastHit hit;
				// The mask selects layers 8, 9 and 11. A coin drops only when the main-camera ray
				// hits an object named "CoinSpawner#", no plane is open, at least one coin is left
				// and the drop limit is not reached. A miss, or any open plane, sends the touch
				// through the GUI camera to ButtonFunction instead, which is how buttons on an
				// open plane receive taps.
				if(Physics.Raycast(rays,out hit, 200,1<<8 | 1<<9 | 1<<11)&& !StorePlugin.Instance.PlaneisOpen && !ButtonScripts.UI_PLANE_IS_OPEN)
				{
					if(hit.collider.name == "CoinSpawner#" &&  !StorePlugin.Instance.PlaneisOpen && 
							coinManager.coins >= 1 && iSProductionCoin == true)
					{
						CsTutorial.Instance.SetAnimationStop();
						// The coin appears 0.5 above and 0.8 along z from the hit point, parented
						// under the "SelfCoins" object. isSaveCoin marks the stock for saving.
						GameObject g = Instantiate(Resources.Load("Prefabs/SelfCoin")
												   ,hit.point + new Vector3(0,0.5f,0.8f)
												   ,Coin.rotation) as GameObject;
						g.name = Coin.name;
						g.transform.parent = GameObject.Find("SelfCoins").transform;
						inputNum++;
						coinManager.coins --;
						PlayerPrefsCon.isSaveCoin = true;
					}
				}
				else
				{
					rays = guiCamera.ScreenPointToRay(touch.position);
					if(Physics.Raycast (rays, out hit, 200,1<<8 | 1<<9 | 1<<11))
					{
						buttonScript.ButtonFunction(hit.collider.transform.name);
					}
				}
			}									
		}

		CoinInputControl();
	}

	/// <summary>
	/// inputNum counts drops. While it is positive, TimerElapsed accumulates time and clears the
	/// count once more than 3 s have passed, measured from the first drop after the last clear. At
	/// exactly 5, further drops are blocked until that clear.
	/// </summary>
	private void CoinInputControl() 
	{
		if(inputNum > 0)
		{
			if(TimerElapsed(3.0f))
			{
				inputNum = 0;
			}
		}
		if(inputNum == 5)
		{
			iSProductionCoin = false;
		}
		else
		{
			iSProductionCoin = true;
		}
		CoinInputNum();
	}
	
	/// <summary>
	/// The last inputNum images get the dark texture and the rest the bright one. For example,
	/// inputNum 2 leaves images 0–2 bright and 3–4 dark. tuPianGameObject needs at least five
	/// entries.
	/// </summary>
	private void CoinInputNum() //倒计时进度条状态显示方法
	{
		if(inputNum == 0)
		{
			for(int n=0;n<5;++n)
			{
				tuPianGameObject[n].renderer.material.mainTexture = tuPianLiang;
			}
		}
		else if(inputNum == 1)
		{
			for(int n=0;n<(5 - 1);++n)
			{
				tuPianGameObject[n].renderer.material.mainTexture = tuPianLiang;
			}
			tuPianGameObject[(5 - 1)].renderer.material.mainTexture = tuPian;
 
		}
		else if(inputNum == 2)
		{
			for(int n=0;n<(5 - 2);++n)
			{
				tuPianGameObject[n].renderer.material.mainTexture = tuPianLiang;
			}
			tuPianGameObject[(5 - 2)].renderer.material.mainTexture = tuPian;
			tuPianGameObject[(5 - 1)].renderer.material.mainTexture = tuPian;
		}
		else if(inputNum == 3)
		{
			for(int n=0;n<(5 - 3);++n)
			{
				tuPianGameObject[n].renderer.material.mainTexture = tuPianLiang;
			}
			tuPianGameObject[(5 - 3)].renderer.material.mainTexture = tuPian;
			tuPianGameObject[(5 - 2)].renderer.material.mainTexture = tuPian;
			tuPianGameObject[(5 - 1)].renderer.material.mainTexture = tuPian;
			
		}
		else if(inputNum == 4)
		{
			for(int n=0;n<(5 - 4);++n)
			{
				tuPianGameObject[n].renderer.material.mainTexture = tuPianLiang;
			}
			tuPianGameObject[(5 - 4)].renderer.material.mainTexture = tuPian;
			tuPianGameObject[(5 - 3)].renderer.material.mainTexture = tuPian;
			tuPianGameObject[(5 - 2)].renderer.material.mainTexture = tuPian;
			tuPianGameObject[(5 - 1)].renderer.material.mainTexture = tuPian;
		}
		else if(inputNum == 5)
		{
			for(int n=0;n<5;++n)
			{
				tuPianGameObject[n].renderer.material.mainTexture = tuPian;
			}
		}
	} 
	
	/// <summary>
	/// Adds this frame's deltaTime to newTime. It returns true and resets newTime only once the
	/// total exceeds the given time.
	/// </summary>
	private bool TimerElapsed(float time)
	{
		newTime += Time.deltaTime;
		if(newTime > time)
		{
			newTime = 0.0f;
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Mouse version of the touch path in Update. Its raycast condition checks only StorePlugin's
	/// flag.
	/// </summary>
	void OnMouseOver1() {
	
		float mouseX = Input.mousePosition.x;
		float mouseY = Input.mousePosition.y;
		rays = Camera.mainCamera.ScreenPointToRay(new Vector3(mouseX, mouseY, 0));
		
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
				if(Physics.Raycast(rays,out hit, 200,1<<8 | 1<<9 | 1<<11)&& !StorePlugin.Instance.PlaneisOpen)
				{
						if(hit.collider.name == "CoinSpawner#" && 
						   coinManager.coins >0 && coinManager.coins >= 1 && iSProductionCoin == true)
						{
							CsTutorial.Instance.SetAnimationStop();
							GameObject g = Instantiate(Resources.Load("Prefabs/SelfCoin")
													   ,hit.point + new Vector3(0,0.5f,0.8f)
													   ,Coin.rotation) as GameObject;
							g.name = Coin.name;
							g.transform.parent = GameObject.Find("SelfCoins").transform;
							inputNum++;
							coinManager.coins --;
						}
					
				}
					else
					{
						rays = guiCamera.ScreenPointToRay(new Vector3(mouseX, mouseY, 0));
						
						if(Physics.Raycast (rays, out hit, 200,1<<8 | 1<<9 | 1<<11))
						{
							buttonScript.ButtonFunction(hit.collider.transform.name);
						}
					}
		}
	}
		
	public void AutoSpawnerCoins(int num) 
	{
		
	}
	
	/// <summary>
	/// Called by CoinManager. Gives each spawned coin a downward force of 10 at spawn.
	/// </summary>
	public void SpawnerCoin(Vector3 position)
	{
		GameObject g = (GameObject)Instantiate(Resources.Load("Prefabs/SelfCoin"),position,Coin.rotation);
		g.name = Coin.name;
		g.transform.parent = GameObject.Find("SelfCoins").transform;
		g.rigidbody.AddForce((new Vector3(0,-1,0))*10);
	}
}
