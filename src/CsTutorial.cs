using UnityEngine;

/// <summary>
/// The animated hint that shows where to drop the first coin.
/// </summary>
public class CsTutorial : MonoBehaviour {

	#region Singleton implementation of class CsTutorial
 
 	private static CsTutorial _instance = null;
	public static CsTutorial Instance {
		get {
			if(!_instance) {
			    // Find it if it exists.
			    _instance = FindObjectOfType(typeof(CsTutorial)) as CsTutorial;
			    // If not, Create a ScriptAssistant container object.
			    if(!_instance) {
			        var obj = new GameObject();
			        obj.name = "CsTutorialContainer";
			      	_instance = obj.AddComponent<CsTutorial>();
			    }
			}
			return _instance;
		}
	}
	#endregion
	
	/// <summary>
	/// Stops the hint's animation and hides it; this object needs an Animation.
	/// </summary>
	public void SetAnimationStop()
	{
		animation.Stop();
		gameObject.SetActiveRecursively(false);
	}
}
