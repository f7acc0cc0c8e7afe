/*
 * Runs the effects of the three coin props (shake, bulldozer, wall) in a coin-pusher scene. The
 * exchange and spawner methods take a UI button name: either "Purchase" or a name ending in "_<set
 * index>", which spends one of each of four puzzle pieces from that set. Coins are then dropped
 * from the spawn points. PropAnimation queues each prop's effect with a counter, so repeated
 * triggers extend or replay the effect rather than restarting it. Update drives the wall and
 * bulldozer countdowns every frame.
 */
using System;
using UnityEngine;

public class PropControls : MonoBehaviour 
{	
	public PuzzleManager puzzleManager;
	public CoinManager coinManager;
	public ButtonScripts buttonScripts;
	
	public GameObject shakePlane;
	public GameObject guiCamera;
	public GameObject mainCamera;
	public int shakeNum = 0;
	public float animationTimes = 5f;
	
	public GameObject wallProp;
	public float uptime;
	public float totalTime;
	public float upNum = 0;
	private bool isWallDowning = false;
	
	public GameObject bullDozerProp;
	public GameObject bullDozer;
	public float moveNum = 0f;
	public float moveTime = 8f;

	public Transform[] props;
	private Transform clone;
	public Transform[] propSpawnerPos;
	
	/// <summary>
	/// Lazily resolved singleton: the first access finds an existing PropControls in the scene, or
	/// creates a "ScriptControls" object carrying a new one.
	/// </summary>
	private static PropControls _instance = null;
    public static PropControls Instance 
    {
        get 
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(PropControls)) as PropControls;
                if (!_instance)
                {
                    GameObject container = new GameObject();
                    container.name = "ScriptControls";
                    _instance = container.AddComponent(typeof(PropControls)) as PropControls;
                }
            }
            return _instance;
        }
    }
	
	void Update()
	{
		WallTimer();
		BulldozerTimer();
	}
	
	public AudioSource SZhenDongAudio;
	public AudioSource SQiangBiAudio;
	public AudioSource SdaTuiAudio;
	
	//exchange prop transaction
	public void ExchangeCoins(string name)
	{
		// "_"[0] is the char '_', so "Set_2" gives set index 2; a name without an underscore
		// throws.
		int setIndex = int.Parse(name.Split("_"[0])[1]);
		
		if(!puzzleManager.canExchange[setIndex])
			return;
	
		for(int i = 0; i < 4;i++)
		{
			// Uses up one piece from each of the set's four slots.
			puzzleManager.puzzle_Data[setIndex,i] -= 1;
		}
		
		buttonScripts.CloseUIPlane();
		coinManager.ExchangeCoinSpawners(10);
	}
	
	//spawn coin with shake prop
	public void SpawnerShakeProp(string name)
	{
		int spawner = 0;
		int spawnerNum = 0;
		
		if(name != "Purchase")
		{
			int setIndex = int.Parse(name.Split("_"[0])[1]);
			
			if(!puzzleManager.canExchange[setIndex])
				return;
			
			for(int i = 0; i < 4;i++)
			{
				puzzleManager.puzzle_Data[setIndex,i] -= 1;
			}
			// A puzzle exchange yields 3 prop coins, while a purchase yields 5.
			spawnerNum = 3;
		}
		else
		{
			spawnerNum = 5;
		}
		
		buttonScripts.CloseUIPlane();
		for(int i = 0; i < spawnerNum; i ++)
		{
			// Random.Range with ints excludes the maximum, so this picks spawn point 0 to 4;
			// propSpawnerPos needs at least five entries.
			int j = UnityEngine.Random.Range(0, 5);
			if(j != spawner)
				spawner = j;
			else
			{
				// A repeat of the previous spawn point redoes this iteration, so consecutive coins
				// never share a point. Since spawner starts at 0, the first coin never uses point
				// 0.
				i -= 1;
				continue;
			}
		
			clone = Instantiate(props[0], propSpawnerPos[spawner].position, props[0].rotation) as Transform;
			clone.name = props[0].name;	
			clone.transform.parent = GameObject.Find("SelfCoins").transform;
			clone.rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-1, 1), UnityEngine.Random.Range(-1,-1), UnityEngine.Random.Range(-2,-3));
		}
	}
	
	//spawner coin with bulldozer prop
	public void SpawnerBulldozerProp(string name)
	{
		int spawner = 0;
		int spawnerNum = 0;
		
		if(name != "Purchase")
		{
			int setIndex = int.Parse(name.Split("_"[0])[1]);
			
			if(!puzzleManager.canExchange[setIndex])
				return;
			
			for(int i = 0; i < 4;i++)
			{
				puzzleManager.puzzle_Data[setIndex,i] -= 1;
			}
			spawnerNum = 3;
		}
		else
		{
			spawnerNum = 5;
		}
		
		buttonScripts.CloseUIPlane();
		for(int i = 0; i < spawnerNum; i ++)
		{
			int j = UnityEngine.Random.Range(0, 5);
			if(j != spawner)
				spawner = j;
			else
			{
				i -= 1;
				continue;
			}
		
			clone = Instantiate(props[1], propSpawnerPos[spawner].position, props[1].rotation) as Transform;
			clone.name = props[1].name;	
			clone.transform.parent = GameObject.Find("SelfCoins").transform;
			clone.rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-1, 1), UnityEngine.Random.Range(-1,-1), UnityEngine.Random.Range(-2,-3));
		}
	}
	
	//spawner coin with wall prop
	public void SpawnerWallProp(string name)
	{
		int spawner = 0;
		int spawnerNum = 0;
		
		if(name != "Purchase")
		{
			int setIndex = int.Parse(name.Split("_"[0])[1]);
			
			if(!puzzleManager.canExchange[setIndex])
			{
				return;
			}
			
			for(int i = 0; i < 4;i++)
			{
				puzzleManager.puzzle_Data[setIndex,i] -= 1;
			}
			spawnerNum = 3;
		}
		else
		{
			spawnerNum = 5;
		}
		
		buttonScripts.CloseUIPlane();
		for(int i = 0; i < spawnerNum; i ++)
		{
			int j = UnityEngine.Random.Range(0, 5);
			if(j != spawner)
				spawner = j;
			else
			{
				i -= 1;
				continue;
			}
		
			clone = Instantiate(props[2], propSpawnerPos[spawner].position, props[2].rotation) as Transform;
			clone.name = props[2].name;	
			clone.transform.parent = GameObject.Find("SelfCoins").transform;
			clone.rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-1, 1), UnityEngine.Random.Range(-1,-1), UnityEngine.Random.Range(-2,-3));
		}
	}
	
	public void PropAnimation(string name)
	{
		switch(name)
		{
		case "BulldozerCoin":
			BulldozerAnimation();
			if(Collector.Instance.musicSwitch)
				SdaTuiAudio.Play();			
		break;
		case "ShakeCoin":
			// shakeNum counts queued shakes. Only the first starts the animation, and ShakeOver
			// replays it for each remaining one.
			shakeNum++;
			if(Collector.Instance.musicSwitch)
				SZhenDongAudio.Play();	
			if(shakeNum > 1)
				return;
			ShakeAnimation();
		break;
		case "WallCoin":
			WallAnimation();
			if(Collector.Instance.musicSwitch)
				SQiangBiAudio.Play();	
		break;
		}
	}
		
	private void BulldozerAnimation()
	{
		// moveNum counts queued bulldozer runs; only the first swaps the idle prop for the moving
		// bulldozer.
		moveNum++;
		if(moveNum > 1)
			return;
		
		bullDozerProp.animation.Stop();
		bullDozerProp.active = false;
		bullDozer.SetActiveRecursively(true);
		bullDozer.animation.Play();
	}
	
	private void BulldozerMoveOver()
	{
	}
	
	private void BulldozerRecover()
	{
		if(moveNum > 0)
			return;
		bullDozerProp.active = true;
		bullDozer.SetActiveRecursively(false);
		bullDozerProp.animation.Play();
	}
	
	private void BulldozerTimer()
	{
		// Each queued run lasts 8 seconds. For example, with moveNum 2, after 8s moveNum becomes 1
		// and the animation restarts. After another 8s it reaches 0 and the idle prop is shown
		// again.
		if(moveNum > 0 && moveTime > 0f)
		{
			moveTime -= Time.deltaTime;
		}
		else if(moveTime < 0)
		{
			moveNum--;
			if(moveNum > 0)
			{
				moveTime = 8f;
				if(bullDozer.animation.isPlaying)
				{
  					bullDozer.animation.Stop();
					bullDozer.animation.Play();
				}
				else
				{
					bullDozer.animation.Play();
				}
			}
			else
			{
				moveTime = 8f;
				bullDozerProp.active = true;
				bullDozer.SetActiveRecursively(false);
				bullDozer.animation.Stop();
			}
		}
	}
	
	private void ShakeAnimation()
	{
		animationTimes = 4f;
		shakePlane.animation.Play();
		// The same shake is applied to both cameras, so the GUI and the scene move together.
		iTween.ShakePosition(guiCamera, iTween.Hash("amount", new Vector3(0.3f,0.28f,0.3f), "time",1f, "name","guiCamera"));
		iTween.ShakePosition(mainCamera, iTween.Hash("amount", new Vector3(0.3f,0.28f,0.3f), "time",1f, "name","mainCamera"));
	}
	
	public void ShakeOver()
	{
		shakeNum--;
		if(shakeNum > 0)
		{
			ShakeAnimation();
		}
	}
	
	private void WallAnimation()
	{
		// A wall coin arriving while the wall is lowering cancels the descent and resets the
		// counters, so the wall rises again from where it is.
		if(isWallDowning)
		{
			iTween.Stop(wallProp);
			isWallDowning = false;
			upNum = 0;
			totalTime = 0;
		}
		upNum++;
		if(upNum > 1)
		{
			// Later wall coins only extend how long the wall stays up. For example, with uptime
			// 10, two quick coins give 10 here plus 10 on rise completion, so the wall holds for
			// 20 seconds.
			totalTime += uptime;
			return;
		}
		iTween.MoveTo(wallProp,iTween.Hash("position", new Vector3(29.24275f, 1.257796f, -24.69672f), "time", 1.8f, "oncomplete", "WallUpComplete", "oncompletetarget", gameObject));
	}
	
	private void WallUpComplete()
	{
		// The hold countdown starts only once the rise finishes.
		totalTime += uptime;
	}
	
	private void WallDown()
	{
		isWallDowning = true;
		iTween.MoveTo(wallProp,iTween.Hash("position", new Vector3(29.24275f, -1.468445f, -24.69672f), "time", 1.8f, "oncomplete", "WallDownComplete", "oncompletetarget", gameObject));
	}
	
	private void WallDownComplete()
	{
		isWallDowning = false;
		// Resetting upNum lets the next wall coin start a fresh rise.
		upNum = 0;
	}
	
	private void WallTimer()
	{
		if(totalTime > 0f)
		{
			totalTime -= Time.deltaTime;
		}
		else if(totalTime < 0)
		{
			totalTime = 0;
			WallDown();
		}
	}
}
