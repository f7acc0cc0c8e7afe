using UnityEngine;

/// <summary>
/// The sound switch: turns the game's sounds and the background music on or off together.
/// </summary>
public class PlaySound : MonoBehaviour {

	#region Singleton implementation of class PlaySound
 
 	private static PlaySound _instance = null;
	public static PlaySound Instance {
		get {
			if(!_instance) {
			    // Find it if it exists.
			    _instance = FindObjectOfType(typeof(PlaySound)) as PlaySound;
			    // If not, Create a ScriptAssistant container object.
			    if(!_instance) {
			        var obj = new GameObject();
			        obj.name = "PlaySoundContainer";
			      	_instance = obj.AddComponent<PlaySound>();
			    }
			}
			return _instance;
		}
	}
	#endregion
	
	public AudioSource backgroundMusic;
	
	public void PlayMusic()
	{
		Collector.Instance.musicSwitch = !Collector.Instance.musicSwitch;
		if(Collector.Instance.musicSwitch)
			backgroundMusic.Play();
		else
			backgroundMusic.Stop();
	}
}
