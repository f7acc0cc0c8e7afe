using UnityEngine;

/// <summary>
/// The player's experience: a coin collected gives 1, a prize 5.
/// </summary>
public class Experience : MonoBehaviour {
	
	public float curExp;
}
