using UnityEngine;

/// <summary>
/// Keeps the puzzle pieces won from prizes, four sets of four, and drops prizes and special coins.
/// </summary>
public class PuzzleManager : MonoBehaviour {
	
	public bool[] canExchange = new bool[4];
	
	/// <summary>
	/// [set, piece]: how many of each piece the player holds.
	/// </summary>
	public int[,] puzzle_Data = new int[4,4];
	
	/// <summary>
	/// Prize prefabs; prices[i] is piece i % 4 of set i / 4.
	/// </summary>
	public Transform[] prices;
	public Transform[] spawnerPos;
	
	void Update () 
	{
		// PropControls takes pieces away directly, so the flags are worked out again every frame.
		for(int s = 0; s < 4; s++)
		{
			canExchange[s] = true;
			for(int i = 0; i < 4; i++)
			{
				if(puzzle_Data[s,i] < 1)
					canExchange[s] = false;
			}
		}
	}
	
	public void CountGainedPriceNumber(string name)
	{
		for(int i = 0; i < prices.Length; i++)
		{
			if(prices[i].name == name)
				puzzle_Data[i / 4, i % 4] += 1;
		}
	}
	
	public void SpawnerPrice()
	{
		Spawner(prices);
	}
	
	public void SpawnerChangeCoin()
	{
		Spawner(PropControls.Instance.props);
	}
	
	private void Spawner(Transform[] prefabs)
	{
		Transform prefab = prefabs[Random.Range(0, prefabs.Length)];
		Transform clone = Instantiate(prefab, spawnerPos[Random.Range(0, spawnerPos.Length)].position, prefab.rotation) as Transform;
		clone.name = prefab.name;
		clone.parent = GameObject.Find("SelfCoins").transform;
	}
}
