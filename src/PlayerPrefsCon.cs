using UnityEngine;

/// <summary>
/// Loads the saved coins, experience and puzzle pieces at start, and saves what a raised flag asks
/// for once a frame.
/// </summary>
public class PlayerPrefsCon : MonoBehaviour {
	
	public static bool isSaveCoin;
	public static bool isSaveCurExp;
	public static bool isSavePuzzle;
	
	public CoinManager coinManager;
	public Experience experience;
	public PuzzleManager puzzleManager;
	
	void Start () 
	{
		// Where nothing is saved yet, the scene's values stay.
		if(PlayerPrefs.HasKey("Coins"))
			coinManager.coins = PlayerPrefs.GetFloat("Coins");
		if(PlayerPrefs.HasKey("CurExp"))
			experience.curExp = PlayerPrefs.GetFloat("CurExp");
		for(int s = 0; s < 4; s++)
		{
			for(int i = 0; i < 4; i++)
			{
				if(PlayerPrefs.HasKey("Puzzle" + s + i))
					puzzleManager.puzzle_Data[s,i] = PlayerPrefs.GetInt("Puzzle" + s + i);
			}
		}
	}
	
	void Update () 
	{
		if(isSaveCoin)
		{
			PlayerPrefs.SetFloat("Coins", coinManager.coins);
			isSaveCoin = false;
		}
		if(isSaveCurExp)
		{
			PlayerPrefs.SetFloat("CurExp", experience.curExp);
			isSaveCurExp = false;
		}
		if(isSavePuzzle)
		{
			for(int s = 0; s < 4; s++)
			{
				for(int i = 0; i < 4; i++)
				{
					PlayerPrefs.SetInt("Puzzle" + s + i, puzzleManager.puzzle_Data[s,i]);
				}
			}
			isSavePuzzle = false;
		}
	}
}
