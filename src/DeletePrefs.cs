using UnityEngine;


public class DeletePrefs : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		// Runs once when this component starts, so every saved player setting is erased before
		// play.
		PlayerPrefs.DeleteAll();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
