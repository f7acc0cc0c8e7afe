/*
 * Shows a floating score image on each collection. It clones scoreImage at the score or puzzle
 * position and tweens it upHeight higher over 0.5 s. Meanwhile a coroutine fades its tint alpha up
 * toward 0.8. When the tween completes, ChangeImageToLight switches the object's mode so the
 * coroutine fades it out and destroys it. colorChangeType holds each live image's current mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsCoinsLoador : MonoBehaviour {

	public GameObject scoreImage;
	public GameObject PuzzleObj;
	public float upHeight = 10;
	public Texture[]  scoreImages;
	
	//ColorChange
	public float scoreColorSpeed;
	private Dictionary<GameObject, string> colorChangeType = new Dictionary<GameObject, string>();

	#region Singleton implementation of class CsCoinsLoador
 
 	private static CsCoinsLoador _instance = null;
	public static CsCoinsLoador Instance {
		get {
			if(!_instance) {
			    // Find it if it exists.
			    _instance = FindObjectOfType(typeof(CsCoinsLoador)) as CsCoinsLoador;
			    // If not, Create a ScriptAssistant container object.
			    if(!_instance) {
			        var obj = new GameObject();
			        obj.name = "CsCoinsLoadorContainer";
			      	_instance = obj.AddComponent<CsCoinsLoador>();
			    }
			}
			return _instance;
		}
	}
	#endregion
	
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// s 0 uses the score position and any other value the puzzle position. SetScoreImage picks
	/// texture 0, 1, or 2 for s of 2 or more.
	/// </summary>
	public void ScoreImageAnnimation(int s)
	{
		Vector3 textPos = new Vector3(0,0,0);
		if(s == 0)
		{ 
			textPos = scoreImage.transform.position;
		}
		else
		{
			textPos = PuzzleObj.transform.position;
		}
		
		GameObject obj = ((GameObject) Instantiate(
				scoreImage,textPos,
				scoreImage.transform.rotation));	
				// The "Particles/Alpha Blended" shader is the one that has the "_TintColor"
				// property the fade reads and writes.
				obj.renderer.material.shader = Shader.Find("Particles/Alpha Blended");
		obj = SetScoreImage(obj,s);
		
		iTween.MoveTo(
				obj,
						iTween.Hash(
						"y",textPos.y + upHeight,
						"time",0.5f,
						"oncomplete","ChangeImageToLight","oncompletetarget",gameObject,"oncompleteparams",obj));
		
		
			// Each image keeps its own mode until its fade ends.
			colorChangeType[obj] = "Deep";
		    StartCoroutine(ChangeObjColor(obj));
		
	}
	
	private GameObject SetScoreImage(GameObject obj,int s)
	{
		if(s == 0){
		obj.renderer.material.mainTexture = scoreImages[0];
		}
		if(s == 1){
		obj.renderer.material.mainTexture = scoreImages[1];}
		if(s >= 2){
		obj.renderer.material.mainTexture = scoreImages[2];
		}
		return obj;
	}
	
	/// <summary>
	/// Each fixed step lerps the tint by deltaTime × scoreColorSpeed. In Deep mode it stops once
	/// alpha passes 0.8. In Light mode the key is removed once alpha drops below 0.005, which ends
	/// the loop.
	/// </summary>
	IEnumerator ChangeObjColor(GameObject targetObj)
	{
		while(colorChangeType.ContainsKey(targetObj))
		{
			Color def = targetObj.renderer.material.GetColor("_TintColor");
			Color target;
			switch(colorChangeType[targetObj]){
			case "Deep":
				target = new Color(def.r,def.g,def.b,0.8f);
				if(def.a <= 0.8f){
				targetObj.renderer.material.SetColor("_TintColor",
					Color.Lerp(def,target,Time.deltaTime * scoreColorSpeed));
				}
				break;
			case "Light":
				target = new Color(def.r,def.g,def.b,0.0f);
				if(def.a < 0.005){
					colorChangeType.Remove(targetObj);
				}else{
				targetObj.renderer.material.SetColor("_TintColor",
					Color.Lerp(def,target,Time.deltaTime * scoreColorSpeed));
				}
				break;
			}

			yield return new WaitForFixedUpdate();
		}
		StopAnnimation(targetObj);
	}
	
	/// <summary>
	/// Invoked by iTween's oncomplete with the image passed as oncompleteparams.
	/// </summary>
	private void ChangeImageToLight(GameObject obj)
	{
		colorChangeType[obj] = "Light";
	}
	
	/// <summary>
	/// Runs after the object's fade loop has ended, and destroys the image.
	/// </summary>
	private void StopAnnimation(GameObject targetObj)
	{
		DestroyObject(targetObj);
		StopCoroutine("ChangeObjColor");
	}
}
