using UnityEngine;

/// <summary>
/// Measures the frame rate over intervals of accumulateTime seconds.
/// </summary>
public class CsFrame : MonoBehaviour {

	#region Singleton implementation of class CsFrame
 
 	private static CsFrame _instance = null;
	public static CsFrame Instance {
		get {
			if(!_instance) {
			    // Find it if it exists.
			    _instance = FindObjectOfType(typeof(CsFrame)) as CsFrame;
			    // If not, Create a ScriptAssistant container object.
			    if(!_instance) {
			        var obj = new GameObject();
			        obj.name = "CsFrameContainer";
			      	_instance = obj.AddComponent<CsFrame>();
			    }
			}
			return _instance;
		}
	}
	#endregion
	
	public float accumulateTime = 0.5f;
	
	/// <summary>
	/// False until the first interval has passed.
	/// </summary>
	public bool IsAccumulateComplete;
	
	private float accumulated;
	private int frames;
	private float frameFrequent;
	
	void Update () 
	{
		accumulated += Time.deltaTime;
		frames++;
		if(accumulated >= accumulateTime)
		{
			frameFrequent = frames / accumulated;
			accumulated = 0;
			frames = 0;
			IsAccumulateComplete = true;
		}
	}
	
	/// <summary>
	/// Frames per second over the last interval.
	/// </summary>
	public float GetFrameFrequent()
	{
		return frameFrequent;
	}
}
