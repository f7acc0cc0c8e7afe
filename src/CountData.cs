/*
 * Debug helper. Pressing A drops a coin at one of four positions while the stock allows it. OnGUI
 * draws an FPS readout, coin statistics and the screen size.
 */
using UnityEngine;
using System;
public class CountData : MonoBehaviour {
	
	
    public CoinManager coinM;
    public Transform coin;
    public Transform[] position;
	
	public float putIn;
	public float gain;
	public float lossCoin;
	
	private float surplus;
			
    public float defaultCoins = 35;
	public bool showGuiData = true;
	

	// Use this for initialization
	void Start () {
	}
	
	System.Random rand = new System.Random();
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.A))
	    {
	        if(coinM.coins >= 1)
	        {
                // Next(0, 4) returns 0 to 3, so position needs at least four entries.
                int ii = rand.Next(0, 4);
                Instantiate(coin, position[ii].position, coin.rotation);
                putIn++;
                coinM.coins--;
	        }
	    }
	}
	
	public void CountCoins()
	{		
		// For example, 10 put in, 4 gained, 1 lost and 35 default give 40. gain and lossCoin are
		// never changed in this class.
		surplus = putIn - gain - lossCoin + defaultCoins;
	}
	
	
		
	void OnGUI()
	{ 
				GUI.enabled = showGuiData;
		if(showGuiData){
			CountCoins();
			
			GUI.color = Color.black;
			
			GUILayout.BeginVertical();
			#region FPS
			if(CsFrame.Instance.IsAccumulateComplete)
			GUILayout.Label("FPS:" + CsFrame.Instance.GetFrameFrequent().ToString("0.00"));
			#endregion
			
			#region put in coins & output coins
			GUILayout.Label("Put in Coins:" + putIn);
			GUILayout.Label("Gain Coins:"+gain);
			GUILayout.Label("Loss Coins:"+lossCoin);
			GUILayout.Label("Surplus Coins:"+surplus);
			
			// The percentage appears only when both values are nonzero. For example, gain 4 of 10
			// put in shows 40%.
			if(putIn != 0 && gain != 0)
			     GUILayout.Label("Percentage:"+(gain/putIn)*100+"%");
			#endregion
			
			#region Screen Not Support Size
			GUILayout.Label("Screen Width:" + Screen.width);
			GUILayout.Label("Screen Height:" + Screen.height);
			#endregion
			
			
			GUILayout.EndVertical();
		}
		
	}
}
