// The start: a console host that plays the Unity player's part. It builds the CoinPusher scene in
// code as the editor's scene holds it, runs the frames, and hands on the touches, keys, trigger hits
// and animation events read from standard input, one command a line.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Every scene object, prefab and frame step lives in the static Host, so these methods keep no
/// state of their own and Build can be run again to start the scene over.
/// </summary>
public static class Game {
	/// <summary>
	/// Each "wait", "tap" and "key" moves time on in steps of this length; "wait 1" runs 30 frames.
	/// </summary>
	public const float FrameTime = 1 / 30f;

	static void Main(string[] args) {
		// The flag is captured by Build's level-load handler, so each rebuild after
		// Application.LoadLevel adds DeletePrefs again.
		Build(args.Contains("--delete-prefs"));
		string line;
		while ((line = Console.ReadLine()) != null) {
			// A failing command, such as a missing word, a bad number or an unknown object name,
			// is printed with its message and the loop goes on; end of input ends the program.
			try { Run(line); }
			catch (Exception e) { Console.WriteLine(line + ": " + e.Message); }
		}
	}

	public static void Run(string line) {
		// Empty entries are dropped so doubled spaces add no words; a blank line gives an empty
		// array, whose FirstOrDefault is null, and that case does nothing.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault()) {
		case null: break;
		case "tap": Tap(Find(word[1])); break;
		case "wait": Wait(float.Parse(word[1])); break;
		// Stands for a body reaching the collector's trigger: the named object's Collider, or null
		// if it has none, goes to every OnTriggerEnter on the first Collector's object, with no
		// frame run.
		case "enter": Get<Collector>().gameObject.SendMessage("OnTriggerEnter", Find(word[1]).GetComponent<Collider>()); break;
		// Stands for an animation event: the named method runs on each component of the object
		// that has it, and no frame passes.
		case "event": Find(word[1]).SendMessage(word[2]); break;
		case "pause":
			Host.Broadcast("OnApplicationPause", true);
			// Real time passes here but no frame runs, so Host time and Time.frameCount stay where
			// they were.
			Thread.Sleep(TimeSpan.FromSeconds(float.Parse(word[1])));
			Host.Broadcast("OnApplicationPause", false);
			break;
		// Host.Frame clears the keys at its end, so the key is down for exactly one frame; a name
		// that is not in KeyCode throws before any frame.
		case "key": Host.Key(Enum.Parse<KeyCode>(word[1])); Host.Frame(FrameTime); break;
		case "show": Show(Find(word[1])); break;
		// Shows the labels of the last frame's OnGUI pass, not a fresh one.
		case "gui": Console.WriteLine(string.Join(Environment.NewLine, Host.Labels)); break;
		default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	public static void Wait(float seconds) {
		// The frame count is rounded, so a wait under half a frame does nothing: 0.01 seconds
		// gives 0.01 / (1/30) = 0.3, which rounds to 0.
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Host.Frame(FrameTime);
	}

	public static GameObject Find(string name) {
		// Inactive objects are found too, but prefabs are not, because Host.Prefab takes them out
		// of the scene; with a repeated name the first object made wins.
		return Host.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	public static T Get<T>() where T : Component {
		// The filter uses Unity's bool conversion, so objects without a T are skipped; if none has
		// one, First throws.
		return Host.Objects.Select(o => o.GetComponent<T>()).First(c => c);
	}

	/// <summary>A touch begins over the object, through the camera that shows it, for one frame.</summary>
	static void Tap(GameObject target) {
		// Picks the first camera that has the target between 0 and 200 units ahead in z: board
		// objects (z 10 to 70) go through the main camera at z 0, GUI objects (z 505 to 510)
		// through the GUI camera at z 500; wallProp, at z of about -24.7, is ahead of neither, so
		// First throws.
		Camera camera = Host.Objects.Select(o => o.GetComponent<Camera>())
			.First(c => c && target.transform.position.z - c.transform.position.z is >= 0 and <= 200);
		// The stub's ScreenPointToRay adds the screen point to the camera's position one unit per
		// pixel, so this offset puts the ray on the target: SureButton at (0, 100, 510) seen from
		// (0, 0, 500) gives the touch (0, 100).
		Vector3 screen = target.transform.position - camera.transform.position;
		Host.Touch(new Vector2(screen.x, screen.y));
		// The touch lasts one frame: Host.Frame clears it at the end.
		Host.Frame(FrameTime);
	}

	static void Show(GameObject o) {
		// The children are listed by name, because Object.ToString returns the name.
		Console.WriteLine(o.name + ": active " + o.active + ", position " + o.transform.position + ", scale " + o.transform.localScale
			+ ", children [" + string.Join(", ", o.transform.Cast<Transform>()) + "]");
		// Lists every public field, static ones too, of every component but the Transform.
		foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + Text(f.GetValue(c)));
	}

	static string Text(object value) {
		// Arrays are printed element by element; other values are printed with ToString, which for
		// engine objects is their name.
		return value is Array a ? "[" + string.Join(", ", a.Cast<object>()) + "]" : value == null ? "null" : value.ToString();
	}

	/// <summary>The CoinPusher scene; Application.LoadLevel builds it again.</summary>
	public static void Build(bool deletePrefs) {
		// Objects made before are marked gone, so old references held by scripts then test false.
		Host.Clear();
		// Any level name rebuilds this same scene.
		Host.LoadLevel = level => Build(deletePrefs);
		// Made first, so Host.Frame calls its Start and Update ahead of every other script's.
		if (deletePrefs) new GameObject("DeletePrefs").AddComponent<DeletePrefs>();
		Texture blank = new Texture { name = "blank" };

		GameObject mainCamera = Make("Main Camera", 0, 0, 0);
		// The tag is what Camera.mainCamera looks for.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		GameObject guiCamera = Make("GUI Camera", 0, 0, 500);
		guiCamera.AddComponent<Camera>();

		// The board: the slot, before the main camera, and what lies on the board.
		Make("CoinSpawner#", 0, 0, 10, null, 8, 20, 10).AddComponent<Collider>();
		// The parent of spawned coins and prizes; PuzzleManager finds it with GameObject.Find,
		// which sees only active objects, so it must stay active.
		Make("SelfCoins", 0, -20, 50);
		GameObject tutorial = Make("Tutorial", 0, 10, 20);
		// CsTutorial.SetAnimationStop calls this object's Animation, so the component must be
		// added.
		tutorial.AddComponent<Animation>().Play();
		tutorial.AddComponent<CsTutorial>();
		GameObject shakePlane = Make("shakePlane", 0, -30, 60);
		shakePlane.AddComponent<Animation>();
		GameObject wallProp = Make("wallProp", 29.24275f, -1.468445f, -24.69672f);
		GameObject bullDozerProp = Make("bullDozerProp", 0, -25, 70);
		bullDozerProp.AddComponent<Animation>().Play();
		GameObject bullDozer = Make("bullDozer", 0, -25, 70);
		bullDozer.AddComponent<Animation>();
		// The bulldozer starts hidden.
		bullDozer.active = false;
		// Five lights at x = -20, -10, 0, 10 and 20.
		GameObject[] lights = Enumerable.Range(0, 5).Select(i => Make("tuPianGameObject" + i, i * 10 - 20, 20, 10)).ToArray();
		foreach (GameObject light in lights) light.AddComponent<Renderer>();

		// The prefabs.
		Transform selfCoin = Prefab("SelfCoin", "Coin");
		// Registered under this path so that Resources.Load finds it.
		Host.Prefab(selfCoin.gameObject, "Prefabs/SelfCoin");
		Transform[] props = { Prefab("ShakeCoin", "Prop"), Prefab("BulldozerCoin", "Prop"), Prefab("WallCoin", "Prop") };
		// The name is built from i / 4 and i % 4, so i = 6 gives "Price12"; PuzzleManager matches
		// prizes by name and counts Price12 as puzzle_Data[1,2].
		Transform[] prices = Enumerable.Range(0, 16).Select(i => Prefab("Price" + i / 4 + i % 4, "Price")).ToArray();

		// The GUI, before the GUI camera: buttons, the two panels (scaled to zero) and the prompt.
		string[] buttons = { "CollectButton", "ShopButton", "AdButton", "Cube", "musicButton", "MoreGames", "FreeCoins" };
		// Seven buttons along y = -100, at x = -60 to 60 in steps of 20.
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], i * 20 - 60, -100, null);
		// A width of 0 zeroes all three scales, and a child's world scale is multiplied by its
		// parent's, so Physics.Raycast can hit none of this panel's buttons while its scale stays
		// at zero.
		GameObject collectPlane = Make("collectPlane", 0, 0, 505, null, 0, 0, 0);
		string[] collectButtons = { "Coin_0", "Shake_1", "Wall_2", "Bulldozer_3" };
		for (int i = 0; i < 4; i++) Button(collectButtons[i], i * 20 - 30, 40, collectPlane);
		Button("ShopButton_Plane", 0, -40, collectPlane);
		Button("ReturnButton", 0, 0, collectPlane);
		GameObject storePlane = Make("storePlane", 0, 0, 505, null, 0, 0, 0);
		string[] storeButtons = { "BuyOne", "BuyTwo", "BuyThree", "BuyFour", "BuyShake", "BuyWall", "BuyBulldozer" };
		for (int i = 0; i < 4; i++) Button(storeButtons[i], i * 20 - 30, 40, storePlane);
		// Indexes 4 to 6 give x = -20, 0 and 20 on a second row.
		for (int i = 4; i < 7; i++) Button(storeButtons[i], i * 20 - 100, -20, storePlane);
		Button("PrizeButton_Plane", 0, -40, storePlane);
		// This makes a second "ReturnButton"; "tap ReturnButton" finds the collectPlane one, which
		// was made first.
		Button("ReturnButton", 0, 0, storePlane);
		GameObject msgDlg = Make("MsgDlg", 0, 100, 510);
		msgDlg.AddComponent<Renderer>();
		Button("SureButton", 0, 100, msgDlg);
		TextMesh goldText = Make("GoldTextMesh", 20, 100, 510, msgDlg).AddComponent<TextMesh>();
		// Runs after the children are made, since it walks only the current children.
		msgDlg.SetActiveRecursively(false);
		GameObject loading = Make("loading", 0, 0, 506);
		loading.active = false;
		GameObject scoreImage = Make("scoreImage", 0, 80, 510);
		scoreImage.AddComponent<Renderer>();
		GameObject puzzleObj = Make("PuzzleObj", 40, 80, 510);

		// The collector at the board's front edge, and the scripts.
		GameObject collectorObject = Make("Collector", 0, -40, 40);
		collectorObject.AddComponent<Collider>();
		Collector collector = collectorObject.AddComponent<Collector>();
		GameObject controls = Make("ScriptControls", 0, 0, 0);
		// The order of these AddComponent calls is the order in which Host.Frame calls their
		// Start, Update and OnGUI within a frame.
		CoinManager coinManager = controls.AddComponent<CoinManager>();
		CoinSpawner coinSpawner = controls.AddComponent<CoinSpawner>();
		ButtonScripts buttonScripts = controls.AddComponent<ButtonScripts>();
		PropControls propControls = controls.AddComponent<PropControls>();
		PuzzleManager puzzleManager = controls.AddComponent<PuzzleManager>();
		Experience experience = controls.AddComponent<Experience>();
		PlayerPrefsCon prefsCon = controls.AddComponent<PlayerPrefsCon>();
		CsCoinsLoador coinsLoador = controls.AddComponent<CsCoinsLoador>();
		CsAppPromptDlg promptDlg = controls.AddComponent<CsAppPromptDlg>();
		StorePlugin storePlugin = controls.AddComponent<StorePlugin>();
		PlaySound playSound = controls.AddComponent<PlaySound>();
		// Nothing keeps a reference: CsFrame.Instance finds this active component and makes no
		// container object.
		controls.AddComponent<CsFrame>();
		CountData countData = controls.AddComponent<CountData>();

		coinManager.coinSpawner = coinSpawner;
		// Points gives both spots at y = 20 and z = 30, at x = -20 and -10.
		coinManager.coinSpawnerPos = Points("coinSpawnerPos", 2, 30);
		coinManager.exchangeCoinPoints = Points("exchangeCoinPoints", 2, 35);

		coinSpawner.coinManager = coinManager;
		coinSpawner.Coin = selfCoin;
		coinSpawner.guiCamera = guiCamera.GetComponent<Camera>();
		coinSpawner.buttonScript = buttonScripts;
		coinSpawner.tuPian = new Texture { name = "tuPian" };
		coinSpawner.tuPianLiang = new Texture { name = "tuPianLiang" };
		coinSpawner.tuPianGameObject = lights;

		buttonScripts.propControls = propControls;
		buttonScripts.revmobPlugin = controls.AddComponent<RevMobPlugin>();
		buttonScripts.collectPlane = collectPlane;
		buttonScripts.storePlane = storePlane;
		buttonScripts.GUICAMERA = coinSpawner.guiCamera;

		propControls.puzzleManager = puzzleManager;
		propControls.coinManager = coinManager;
		propControls.buttonScripts = buttonScripts;
		propControls.shakePlane = shakePlane;
		propControls.guiCamera = guiCamera;
		propControls.mainCamera = mainCamera;
		propControls.wallProp = wallProp;
		propControls.uptime = 10;
		propControls.bullDozerProp = bullDozerProp;
		propControls.bullDozer = bullDozer;
		propControls.props = props;
		propControls.propSpawnerPos = Points("propSpawnerPos", 5, 40);
		// Separate sources, so each sound keeps its own playing state.
		propControls.SZhenDongAudio = controls.AddComponent<AudioSource>();
		propControls.SQiangBiAudio = controls.AddComponent<AudioSource>();
		propControls.SdaTuiAudio = controls.AddComponent<AudioSource>();

		puzzleManager.prices = prices;
		puzzleManager.spawnerPos = Points("spawnerPos", 2, 45);

		collector.coinManager = coinManager;
		collector.priceManager = puzzleManager;
		collector.propControls = propControls;
		collector.experience = experience;
		collector.sGetCoin = collectorObject.AddComponent<AudioSource>();
		collector.sGetPrice = collectorObject.AddComponent<AudioSource>();
		collector.sGetShakeCoin = collectorObject.AddComponent<AudioSource>();
		collector.sGetBulldozerCoin = collectorObject.AddComponent<AudioSource>();
		collector.sGetWallCoin = collectorObject.AddComponent<AudioSource>();

		prefsCon.coinManager = coinManager;
		prefsCon.experience = experience;
		prefsCon.puzzleManager = puzzleManager;

		coinsLoador.scoreImage = scoreImage;
		coinsLoador.PuzzleObj = puzzleObj;
		coinsLoador.scoreImages = new[] { blank, blank, blank };
		coinsLoador.scoreColorSpeed = 5;

		promptDlg.MsgDlg = msgDlg;
		promptDlg.GoldTextMesh = goldText;
		promptDlg.OneTexture = blank;
		promptDlg.SecondTexture = blank;

		storePlugin.loading = loading;
		storePlugin.coinManager = coinManager;

		playSound.backgroundMusic = controls.AddComponent<AudioSource>();
		// Marked playing from the start.
		playSound.backgroundMusic.Play();

		countData.coinM = coinManager;
		countData.coin = selfCoin;
		countData.position = Points("position", 4, 30);
	}

	/// <summary>
	/// The position is the world position, kept when the parent is set; the width and height become
	/// the x and y scale, which Physics.Raycast uses as the box size.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, int layer = 0, float width = 1, float height = 1) {
		GameObject o = new GameObject(name) { layer = layer };
		o.transform.position = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(width, height, width == 0 ? 0 : 1);
		if (parent) o.transform.parent = parent.transform;
		return o;
	}

	static void Button(string name, float x, float y, GameObject panel) {
		// Buttons are on layer 9 with a 10 by 10 box, at their panel's z, or at z = 510 without a
		// panel.
		Make(name, x, y, panel ? panel.transform.position.z : 510, panel, 9, 10, 10).AddComponent<Collider>();
	}

	static Transform Prefab(string name, string tag) {
		// Taken out of the scene, so Host.Frame never starts or updates it and Find cannot see it;
		// clones keep its tag.
		GameObject prefab = Host.Prefab(new GameObject(name) { tag = tag });
		prefab.AddComponent<Collider>();
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Renderer>();
		return prefab.transform;
	}

	static Transform[] Points(string name, int count, float z) {
		// Spots at y = 20 and x = -20 + 10i: five points run from -20 to 20.
		return Enumerable.Range(0, count).Select(i => Make(name + i, i * 10 - 20, 20, z).transform).ToArray();
	}
}
