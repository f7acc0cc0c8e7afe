/*
 * Drives the whole game without a screen by passing scripted lines (tap, wait, enter, key, event,
 * pause) to Game.Run, then checks scene objects, component fields and saved prefs. The constructor
 * clears saved data, the static panel flag and the purchase answer before building the scene, so
 * every test starts with twenty coins and an empty board. Small helpers read back the coin
 * balance, the names of the coins lying under SelfCoins, and whether an object is active. Tests
 * run one at a time because they share static state and the global console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the start does, a fresh player with nothing saved.</summary>
public class GameTests {
	public GameTests() {
		// Clears saved prefs first so Game.Build starts from defaults, not from values left by an
		// earlier test.
		PlayerPrefs.DeleteAll();
		// The panel flag is static and outlives the scene, so it is reset by hand; a panel left
		// open by one test would otherwise swallow taps in the next.
		ButtonScripts.UI_PLANE_IS_OPEN = false;
		// Purchases answer as unpaid unless a test switches this, as APaidPurchaseGrantsItsSku
		// does.
		GoogleIABPlugin.AnswerPaidForTest(false);
		// Passing false builds the scene without erasing prefs;
		// DeletePrefsErasesEverySavedSettingAtStart passes true to test the erase.
		Game.Build(false);
		// A short wait lets start-up code run before the test acts.
		Game.Wait(0.1f);
	}

	static void Play(params string[] lines) { foreach (string line in lines) Game.Run(line); }
	static T Get<T>() where T : Component { return Game.Get<T>(); }
	static CoinManager Coins { get { return Get<CoinManager>(); } }
	/// <summary>
	/// Lists the names of the children of SelfCoins in child order, which are the coins lying on
	/// the board; an empty array means the board is clear.
	/// </summary>
	static string[] Board { get { return Game.Find("SelfCoins").transform.Cast<Transform>().Select(t => t.name).ToArray(); } }
	static bool Shown(string name) { return Game.Find(name).active; }
	/// <summary>
	/// Marks all four pieces of one set as owned, which the collect panel needs before it will
	/// trade that set.
	/// </summary>
	static void FillSet(int set) { for (int i = 0; i < 4; i++) Get<PuzzleManager>().puzzle_Data[set, i] = 1; }

	/// <summary>
	/// Runs the lines with Console.Out redirected and returns what they printed; the finally
	/// restores the console even if a line throws.
	/// </summary>
	static string Output(params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Play(lines); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	[Fact]
	public void TapOnTheSlotDropsACoinAndDimsALight() {
		Play("tap CoinSpawner#");
		Assert.Equal(new[] { "SelfCoin" }, Board);
		// The balance starts at 20 and each drop costs one.
		Assert.Equal(19, Coins.coins);
		CoinSpawner spawner = Get<CoinSpawner>();
		Assert.Same(spawner.tuPian, spawner.tuPianGameObject[4].renderer.material.mainTexture);
		Assert.Same(spawner.tuPianLiang, spawner.tuPianGameObject[3].renderer.material.mainTexture);
		Assert.False(Shown("Tutorial"));
	}

	[Fact]
	public void NoCoinOrAnOpenPanelDropsNothingAndThePanelTakesTheTap() {
		Coins.coins = 0;
		Play("tap CoinSpawner#");
		Assert.Empty(Board);
		Coins.coins = 20;
		// With the collect panel open, the tap on the slot only closes the panel: its scale
		// returns to zero, the flag clears, and no coin drops.
		Play("tap CollectButton", "wait 1", "tap CoinSpawner#", "wait 1");
		Assert.Empty(Board);
		Assert.Equal(Vector3.zero, Game.Find("collectPlane").transform.localScale);
		Assert.False(ButtonScripts.UI_PLANE_IS_OPEN);
	}

	[Fact]
	public void FiveDropsLockDroppingUntilTheWindowPasses() {
		// Six quick taps give only five coins; the sixth is refused until the three-second wait
		// has passed.
		for (int i = 0; i < 6; i++) Play("tap CoinSpawner#");
		Assert.Equal(5, Board.Length);
		Play("wait 3", "tap CoinSpawner#");
		Assert.Equal(6, Board.Length);
	}

	[Fact]
	public void AFreeCoinComesEachTimerCycleBelowTheCap() {
		// Thirty-one seconds covers one timer cycle, so 20 becomes 21; at 50 coins the free coin
		// is withheld.
		Play("wait 31");
		Assert.Equal(21, Coins.coins);
		Coins.coins = 50;
		Play("wait 31");
		Assert.Equal(50, Coins.coins);
	}

	[Fact]
	public void ACollectedCoinScoresRisesAnImageAndIsSaved() {
		// The tapped coin is named SelfCoin, and entering it collects it.
		Play("tap CoinSpawner#", "enter SelfCoin", "wait 0.1");
		Assert.Empty(Board);
		// The balance goes from 20 to 19 on the drop and back to 20 on the collect, and that total
		// is also written to the Coins pref.
		Assert.Equal(20, Coins.coins);
		Assert.Equal(1, Get<Experience>().curExp);
		Assert.Equal(20, PlayerPrefs.GetFloat("Coins"));
		// The scoreImage clone floats above the template and is destroyed within three seconds.
		Assert.True(Game.Find("scoreImage(Clone)").transform.position.y > Game.Find("scoreImage").transform.position.y);
		Play("wait 3");
		Assert.DoesNotContain(Host.Objects, o => o.name == "scoreImage(Clone)");
	}

	[Fact]
	public void EveryTwentyFifthCoinDropsAPrizeAndEveryThirtySecondASpecialCoin() {
		for (int i = 1; i <= 32; i++) {
			// Each round drops a test coin with key A and collects it, so i counts collected
			// coins; from the 25th on, one Price-tagged prize stays, and only the 32nd adds a
			// Prop.
			Play("key A", "enter SelfCoin(Clone)");
			Assert.Equal(i >= 25 ? 1 : 0, Host.Objects.Count(o => o.tag == "Price"));
			Assert.Equal(i == 32 ? 1 : 0, Host.Objects.Count(o => o.tag == "Prop"));
		}
	}

	[Fact]
	public void ACollectedPrizeCountsItsPieceAndRainsFiveCoins() {
		// Presetting gainCoins to 24 makes the next collected coin the 25th, so exactly one prize
		// lands.
		Coins.gainCoins = 24;
		Play("key A", "enter SelfCoin(Clone)", "wait 0.1");
		string prize = Board.Single();
		Play("enter " + prize, "wait 0.6");
		// The prize name holds the set and piece as digits at positions 5 and 6, so chars '2' and
		// '1' would mark puzzle_Data[2,1] and save the pref Puzzle21.
		Assert.Equal(1, Get<PuzzleManager>().puzzle_Data[prize[5] - '0', prize[6] - '0']);
		// One experience point comes from the coin and five from the prize.
		Assert.Equal(6, Get<Experience>().curExp);
		Assert.Equal(5, Board.Count(n => n == "SelfCoin"));
		Assert.Equal(1, PlayerPrefs.GetInt("Puzzle" + prize.Substring(5)));
	}

	[Fact]
	public void ShakeCoinsShakeTheBoardAndCamerasOneAfterAnother() {
		FillSet(1);
		// Trading set 1 lays three ShakeCoins, and collecting two of them queues two shakes.
		Play("tap CollectButton", "wait 1", "tap Shake_1", "enter ShakeCoin", "enter ShakeCoin");
		PropControls props = Get<PropControls>();
		Assert.True(props.shakePlane.animation.isPlaying && props.SZhenDongAudio.isPlaying && Get<Collector>().sGetShakeCoin.isPlaying);
		Assert.Equal(2, props.shakeNum);
		Play("wait 0.5");
		Assert.NotEqual(Vector3.zero, props.mainCamera.transform.position);
		// Stopping the animation and then sending ShakeOver ends the first shake by hand; the
		// queued second shake restarts it, and after the second ShakeOver the count is zero and
		// the camera is back at the origin.
		props.shakePlane.animation.Stop();
		Play("wait 0.6", "event ScriptControls ShakeOver");
		Assert.True(props.shakePlane.animation.isPlaying);
		Play("wait 1.1", "event ScriptControls ShakeOver");
		Assert.Equal(0, props.shakeNum);
		Assert.Equal(Vector3.zero, props.mainCamera.transform.position);
	}

	[Fact]
	public void BulldozerCoinsQueueSweepsOfEightSeconds() {
		FillSet(3);
		Play("tap CollectButton", "wait 1", "tap Bulldozer_3", "enter BulldozerCoin", "enter BulldozerCoin");
		Assert.True(Shown("bullDozer") && !Shown("bullDozerProp") && Get<PropControls>().SdaTuiAudio.isPlaying);
		// Two coins queue two eight-second sweeps: after 8.2 s and the recover event the bulldozer
		// stays out for the second sweep, and 8 s later the prop shows again.
		Play("wait 8.2", "event ScriptControls BulldozerRecover");
		Assert.True(Shown("bullDozer") && !Shown("bullDozerProp"));
		Play("wait 8");
		Assert.True(!Shown("bullDozer") && Shown("bullDozerProp"));
	}

	[Fact]
	public void AWallCoinRaisesTheWallForUptimeAndAnotherExtendsIt() {
		FillSet(2);
		Play("tap CollectButton", "wait 1", "tap Wall_2", "enter WallCoin", "wait 2");
		Transform wall = Game.Find("wallProp").transform;
		// These are the exact raised and lowered heights of the wall.
		Assert.Equal(1.257796f, wall.position.y);
		Assert.True(Get<PropControls>().SQiangBiAudio.isPlaying);
		Play("wait 12");
		Assert.Equal(-1.468445f, wall.position.y);
		// A coin taken while the wall is up extends its uptime: coins at 0 s and 7 s keep it up at
		// 16 s, and it is down by 25 s.
		Play("enter WallCoin", "wait 7", "enter WallCoin", "wait 9");
		Assert.Equal(1.257796f, wall.position.y);
		Play("wait 9");
		Assert.Equal(-1.468445f, wall.position.y);
		FillSet(2);
		// Coins at 0 s, 12.5 s and 16 s keep the wall up at 30 s.
		Play("tap CollectButton", "wait 1", "tap Wall_2", "enter WallCoin", "wait 12.5", "enter WallCoin", "wait 3.5", "enter WallCoin", "wait 14");
		Assert.Equal(1.257796f, wall.position.y);
	}

	[Fact]
	public void PanelsOpenSwitchAndClose() {
		Play("tap CollectButton", "wait 1");
		// A panel counts as open when its localScale is non-zero; both the static flag and
		// StorePlugin.PlaneisOpen follow it.
		Assert.NotEqual(Vector3.zero, Game.Find("collectPlane").transform.localScale);
		Assert.True(ButtonScripts.UI_PLANE_IS_OPEN && Get<StorePlugin>().PlaneisOpen);
		Play("tap ShopButton_Plane", "wait 1");
		Assert.Equal(Vector3.zero, Game.Find("collectPlane").transform.localScale);
		Assert.NotEqual(Vector3.zero, Game.Find("storePlane").transform.localScale);
		Play("tap PrizeButton_Plane", "wait 1");
		Assert.NotEqual(Vector3.zero, Game.Find("collectPlane").transform.localScale);
		Play("tap ReturnButton", "wait 1");
		Assert.Equal(Vector3.zero, Game.Find("collectPlane").transform.localScale);
		Assert.False(ButtonScripts.UI_PLANE_IS_OPEN || Get<StorePlugin>().PlaneisOpen);
	}

	[Fact]
	public void AFullSetTradesForTenCoinsAndAnIncompleteOneIsRefused() {
		FillSet(0);
		// With the fourth piece missing the trade gives nothing; once that piece is filled, the
		// same button gives ten coins and empties the set.
		Get<PuzzleManager>().puzzle_Data[0, 3] = 0;
		Play("tap CollectButton", "wait 1", "tap Coin_0", "wait 1.1");
		Assert.Empty(Board);
		Get<PuzzleManager>().puzzle_Data[0, 3] = 1;
		Play("wait 0.1", "tap Coin_0", "wait 1.1");
		Assert.Equal(10, Board.Length);
		Assert.Equal(new int[4], Enumerable.Range(0, 4).Select(i => Get<PuzzleManager>().puzzle_Data[0, i]));
		Assert.False(ButtonScripts.UI_PLANE_IS_OPEN);
	}

	[Theory]
	[InlineData("Shake_1", 1, "ShakeCoin")]
	[InlineData("Wall_2", 2, "WallCoin")]
	[InlineData("Bulldozer_3", 3, "BulldozerCoin")]
	public void AFullSetTradesForThreeSpecialCoins(string button, int set, string coin) {
		FillSet(set);
		Play("tap CollectButton", "wait 1", "tap " + button);
		// Each special set trades for exactly three coins of its own kind.
		Assert.Equal(Enumerable.Repeat(coin, 3), Board);
		Assert.Equal(0, Get<PuzzleManager>().puzzle_Data[set, 0]);
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothing() {
		// While purchases answer unpaid, neither coins nor special coins are granted.
		Play("tap ShopButton", "wait 1", "tap BuyFour", "tap BuyShake", "wait 0.1");
		Assert.Equal(20, Coins.coins);
		Assert.Empty(Board);
	}

	[Theory]
	[InlineData("BuyOne", 80, null)]
	[InlineData("BuyTwo", 380, null)]
	[InlineData("BuyThree", 920, null)]
	[InlineData("BuyFour", 2520, null)]
	[InlineData("BuyShake", 20, "ShakeCoin")]
	[InlineData("BuyWall", 20, "WallCoin")]
	[InlineData("BuyBulldozer", 20, "BulldozerCoin")]
	public void APaidPurchaseGrantsItsSku(string button, float coins, string coin) {
		GoogleIABPlugin.AnswerPaidForTest(true);
		Play("tap ShopButton", "wait 1", "tap " + button, "wait 0.1");
		// Coin SKUs add to the starting 20, so BuyOne ending at 80 means 60 were added; special
		// SKUs leave the balance at 20 and lay five coins.
		Assert.Equal(coins, Coins.coins);
		Assert.Equal(coin == null ? new string[0] : Enumerable.Repeat(coin, 5), Board);
	}

	[Fact]
	public void TheSoundSwitchTurnsSoundsAndMusicOffAndOnButNotWhileAPanelIsOpen() {
		Play("tap musicButton");
		// Muting stops the background music and the collect sounds; the switch is ignored while a
		// panel is open and turns both back on once the panel is closed.
		Assert.False(Get<Collector>().musicSwitch || Get<PlaySound>().backgroundMusic.isPlaying);
		Play("tap CoinSpawner#", "enter SelfCoin");
		Assert.False(Get<Collector>().sGetCoin.isPlaying);
		Play("tap ShopButton", "wait 1", "tap musicButton");
		Assert.False(Get<Collector>().musicSwitch);
		Play("tap ReturnButton", "tap musicButton");
		Assert.True(Get<Collector>().musicSwitch && Get<PlaySound>().backgroundMusic.isPlaying);
	}

	[Theory]
	[InlineData("MoreGames", "RevMob")]
	[InlineData("FreeCoins", "Tapjoy")]
	public void MoreGamesAndFreeCoinsOpenTheirServiceButNotWhileAPanelIsOpen(string button, string service) {
		// Opening a service prints its name to the console, which Output captures; with a panel
		// open nothing is printed.
		Assert.Contains(service, Output("tap " + button));
		Assert.DoesNotContain(service, Output("tap CollectButton", "wait 1", "tap " + button));
	}

	[Fact]
	public void TheReturnPromptShowsAfterStartAndAfterALongPause() {
		Play("wait 1");
		Assert.True(Shown("MsgDlg"));
		Play("tap SureButton");
		Assert.False(Shown("MsgDlg") || Shown("SureButton"));
		// A 0.5 s pause does not bring the prompt back, but a 31 s pause does.
		Play("pause 0.5", "wait 1.1");
		Assert.False(Shown("MsgDlg"));
		Play("pause 31", "wait 1.1");
		Assert.True(Shown("MsgDlg"));
	}

	[Fact]
	public void TheCubeReloadsTheSceneWithSavedProgress() {
		// Because isSavePuzzle is set, the edited piece survives the reload; coins (20, minus two
		// drops, plus one collect, giving 19) and experience also persist while the board is
		// cleared.
		Get<PuzzleManager>().puzzle_Data[2, 1] = 3;
		PlayerPrefsCon.isSavePuzzle = true;
		Play("tap CoinSpawner#", "key A", "enter SelfCoin(Clone)", "tap Cube", "wait 0.1");
		Assert.Equal(19, Coins.coins);
		Assert.Equal(1, Get<Experience>().curExp);
		Assert.Equal(3, Get<PuzzleManager>().puzzle_Data[2, 1]);
		Assert.Empty(Board);
	}

	[Fact]
	public void DeletePrefsErasesEverySavedSettingAtStart() {
		Play("tap CoinSpawner#", "wait 0.1");
		Assert.True(PlayerPrefs.HasKey("Coins"));
		// Rebuilding with true erases prefs at start, so the balance returns to the default 20.
		Game.Build(true);
		Game.Wait(0.1f);
		Assert.False(PlayerPrefs.HasKey("Coins"));
		Assert.Equal(20, Coins.coins);
	}

	[Fact]
	public void KeyADropsATestCoinAndTheOverlayShowsTheCounts() {
		Play("key A", "wait 0.5");
		Assert.Single(Host.Objects, o => o.name == "SelfCoin(Clone)");
		Assert.Equal(19, Coins.coins);
		// Host.Labels holds the overlay text in drawing order; the single dropped coin shows as
		// Put in Coins:1.
		Assert.Equal(new[] { "FPS:30.00", "Put in Coins:1", "Gain Coins:0", "Loss Coins:0", "Surplus Coins:36", "Screen Width:800", "Screen Height:480" }, Host.Labels);
	}
}
