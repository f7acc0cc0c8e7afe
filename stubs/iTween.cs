// Stand-in for the iTween tweening plug-in: ScaleTo, MoveTo and ShakePosition change their target
// over "time" seconds of game time, then set the end value and send "oncomplete" to
// "oncompletetarget" (else the target), with "oncompleteparams".
// A new tween of the same kind replaces the running one.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string kind;
	Vector3 from, to, amount;
	float time, elapsed;
	string oncomplete;
	GameObject oncompletetarget;
	object oncompleteparams;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", target.transform.localScale, (Vector3)args["scale"], args); }

	/// <summary>To "position", or to "y" with x and z kept.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 to = target.transform.position;
		if (args.Contains("position")) to = (Vector3)args["position"];
		if (args.Contains("y")) to.y = (float)args["y"];
		Add(target, "move", target.transform.position, to, args);
	}

	/// <summary>Moves within "amount" of where it began, and returns there.</summary>
	public static void ShakePosition(GameObject target, Hashtable args) {
		Add(target, "shake", target.transform.position, target.transform.position, args).amount = (Vector3)args["amount"];
	}

	/// <summary>Ends the object's tweens without oncomplete.</summary>
	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	static iTween Add(GameObject target, string kind, Vector3 from, Vector3 to, Hashtable args) {
		foreach (iTween running in target.GetComponents<iTween>()) if (running.kind == kind) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = (float)args["time"];
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		tween.oncompleteparams = args["oncompleteparams"];
		return tween;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float k = elapsed >= time ? 1 : elapsed / time;
		Vector3 value = k < 1 ? from + (to - from) * k : to;
		if (kind == "shake" && k < 1)
			value = from + new Vector3(amount.x * Shake(), amount.y * Shake(), amount.z * Shake());
		if (kind == "scale") transform.localScale = value;
		else transform.position = value;
		if (k < 1) return;
		Destroy(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete, oncompleteparams);
	}

	static float Shake() { return Random.Range(-100, 101) / 100f; }
}
