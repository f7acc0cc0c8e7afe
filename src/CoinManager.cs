/*
 * Holds the player's coin stock and the cap for timed refills. It drops bursts of coins through
 * CoinSpawner from coroutines, one coin every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class CoinManager : MonoBehaviour {
	
	public float autoSpawner = 50f;
	
	public float coins = 20f;
	
	public CoinSpawner coinSpawner;
	
	public Transform[] coinSpawnerPos;
	public Transform[] exchangeCoinPoints;
	
	private int posNum = -1;
	private int posNum2 = -1;
	
	public float gainCoins;
		
	public void SpawnerCoins(int num) {
		StartCoroutine(SpawnerCoin(num));
	}
	
	/// <summary>
	/// Picks a random spawn point different from the previous one. A repeated pick decrements i and
	/// retries without yielding, so a rejected pick never adds to the count of coins dropped.
	/// </summary>
	IEnumerator SpawnerCoin(int num) 
	{
		for(int i=0; i<num; i++){
			int n = Random.Range(0,coinSpawnerPos.Length);
			if(n == posNum)
			{
				i--;
			}
			else
			{
				posNum = n;
				coinSpawner.SpawnerCoin(coinSpawnerPos[n].position);
				yield return new WaitForSeconds(0.1f);
			}
			
		}
	}
	
	public void ExchangeCoinSpawners(int num)
	{
		StartCoroutine(ExchangeCoinSpawner(num));
	}
	
	/// <summary>
	/// Same routine as SpawnerCoin, but over exchangeCoinPoints, with its own last-index memory in
	/// posNum2.
	/// </summary>
	IEnumerator ExchangeCoinSpawner(int num)
	{
		for(int i=0; i<num; i++){
			int n = Random.Range(0,exchangeCoinPoints.Length);
			if(n == posNum2)
			{
				i--;
			}
			else
			{
				posNum2 = n;
				coinSpawner.SpawnerCoin(exchangeCoinPoints[n].position);
				yield return new WaitForSeconds(0.1f);	
			}
		}
	}
	
}
