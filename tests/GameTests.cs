/*
 * Plays the game in-process under xUnit, driving it only through the host's taps, drags, button
 * presses, slider, toggle and timed waits, and checking UI fields, PlayerPrefs, MainScript's
 * static lists and captured console output. Launch must run before host or main is used, because
 * it resets the statics and plug-in singletons a real new process would start without. SetPref
 * writes to the test's own prefs file before a Launch, seeding a save, or between launches to
 * change one. Parallel runs are turned off because the static game state and the Console redirect
 * are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the scene that the start builds, with the host's own actions.
public class GameTests : IDisposable
{
	/// <summary>
	/// GetTempFileName creates an empty file per test instance, so each test starts with no saved
	/// progress; Dispose deletes it.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	/// <summary>
	/// Collects everything the game writes to the console; ad, link, pop-up, share and
	/// game-services checks search this text.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	Host host;
	MainScript main;

	public GameTests() {
		// The redirect is process-wide, one reason tests must not run in parallel.
		Console.SetOut(log);
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	// A launch as a new process has it: MainScript's statics and the plug-ins' state start anew.
	void Launch() {
		MainScript.usableNewPieces.Clear();
		MainScript.usableNewPieces2.Clear();
		MainScript.usableNewPieces3.Clear();
		MainScript.placedPieces.Clear();
		MainScript.placedPiecesRigidbodies.Clear();
		MainScript.insPiece = null;
		MainScript.camFollow = MainScript.gamePlaying = MainScript.gameOverTrigger = MainScript.presentOff = false;
		MainScript.myPlays = 0;
		// Advertisement.result is reset to Finished so a Skipped or Failed result set by an
		// earlier test does not carry over.
		UM_GameServiceManager.Instance = new UM_GameServiceManager();
		UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
		Advertisement.result = ShowResult.Finished;
		// Each Host reads the same prefs file, so a second Launch in one test sees what the first
		// one saved.
		host = new Host(prefs);
		main = host.main;
	}

	void Play() {
		Launch();
		// The title only accepts the tap after a short delay, and it is still present right after
		// the tap, so the 1.5 s wait lets it go and the first piece come into play.
		host.Wait(0.3f);
		host.Tap(540, 960);
		host.Wait(1.5f);
	}

	void SetPref(string key, int value) {
		// Loading first makes the write go into this test's file and not into whatever store an
		// earlier Launch left loaded.
		PlayerPrefs.Load(prefs);
		PlayerPrefs.SetInt(key, value);
	}

	void Drop() {
		host.Tap(540, 960);
		// Two seconds lets the piece land, the score update and the next piece spawn.
		host.Wait(2);
	}

	void DropAtTheEdge() {
		// Drags along the ring at the height where the ring-drag test grabs it, far to the right,
		// so the dropped piece misses the stack; the 3 s wait lets it fall and the end screen
		// appear.
		host.Drag(540, 1185, 900, 1185);
		host.Wait(1.5f);
		host.Tap(540, 960);
		host.Wait(3);
	}

	static int Owned() {
		// An animal counts as owned when its pref, keyed by its name, is 1.
		return Scene.animalNames.Count(n => PlayerPrefs.GetInt(n) == 1);
	}

	[Fact]
	public void LaunchGrantsAnimalsAndShowsAPieceFromThem() {
		Launch();
		host.Wait(0.1f);
		// At 0.1 s no piece exists yet; by 0.25 s one has spawned from the granted animals.
		Assert.Null(MainScript.insPiece);
		host.Wait(0.15f);
		Assert.InRange(Owned(), 3, 10);
		// Stripping the "(Clone)" suffix turns the instance name back into its animal's pref key.
		Assert.Equal(1, PlayerPrefs.GetInt(MainScript.insPiece.name.Replace("(Clone)", "")));
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(UM_InAppPurchaseManager.Client.IsConnected);
		Assert.Equal(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
		Assert.True(main.title.activeSelf);
		Assert.False(main.skipIcon.activeSelf);
		Assert.Equal("0", main.coins2.text);
		Assert.False(main.skipButton.interactable);
	}

	[Fact]
	public void SecondLaunchKeepsProgressAndGrantsNothing() {
		Launch();
		host.Press("pause");
		host.Slide(0.5f);
		host.Toggle();
		host.Press("resume");
		SetPref("coins", 30);
		SetPref("high score", 7);
		string[] owned = Scene.animalNames.Where(n => PlayerPrefs.GetInt(n) == 1).ToArray();
		Launch();
		Assert.Equal(owned, Scene.animalNames.Where(n => PlayerPrefs.GetInt(n) == 1));
		Assert.Equal("30", main.coins2.text);
		Assert.True(main.skipButton.interactable);
		Assert.Equal(7, PlayerPrefs.GetInt("high score"));
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.True(main.fpsToggle.isOn);
		// The resolution toggle pressed in the pause menu carries over to the next launch as 540
		// by 960.
		Assert.Equal((540, 960), (Screen.width, Screen.height));
		// On this second launch the game service is left disconnected, unlike the first launch,
		// where it connects.
		Assert.Equal(UM_ConnectionState.DISCONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
	}

	[Fact]
	public void TapOnTitleStartsTheGame() {
		Launch();
		host.Wait(0.3f);
		host.Tap(540, 960);
		Assert.True(main.title != null);
		host.Wait(1.1f);
		Assert.True(main.title == null);
		Assert.Equal("0", main.texter2.text);
		Assert.True(main.skipIcon.activeSelf);
	}

	[Fact]
	public void TapDropsThePieceOnTheStack() {
		Play();
		GameObject first = MainScript.insPiece;
		Drop();
		Assert.Equal("1", main.texter2.text);
		Assert.Equal(first.transform, MainScript.placedPieces.Single());
		Assert.NotEqual(first, MainScript.insPiece);
		// A y above 0.3 shows the piece came to rest on the stack and did not fall off.
		Assert.True(first.transform.position.y > 0.3f);
	}

	[Fact]
	public void DragOnTheRingMovesThePieceWithinBounds() {
		Play();
		host.Drag(540, 1185, 900, 1000);
		host.Wait(1.5f);
		// Exact float equality pins the target to the position this drag yields; any change to the
		// drag handling or its bounds shifts these values.
		Assert.Equal(-0.8129089f, main.target.position.x);
		Assert.Equal(3.869112f, main.target.position.z);
		Assert.Equal(-0.8129f, MainScript.insPiece.transform.position.x, 3);
		Assert.Empty(MainScript.placedPieces);
	}

	[Fact]
	public void SwipesTurnAndMoveTheCameraAndItFollowsTheStack() {
		Play();
		host.Drag(200, 400, 700, 400);
		float turn = main.transform.eulerAngles.y;
		Assert.NotEqual(0, turn);
		// The turn keeps going after the drag ends, so the angle changes during the wait.
		host.Wait(0.5f);
		Assert.NotEqual(turn, main.transform.eulerAngles.y);
		// A long downward drag lowers the camera only as far as 0.5.
		host.Drag(540, 400, 540, 1400);
		Assert.Equal(0.5f, main.transform.position.y, 3);
		host.Drag(540, 1600, 540, 600);
		Assert.Equal(main.target.position.y + CameraFollow.padding2, main.transform.position.y, 3);
		Drop();
		host.Wait(1);
		// After a drop the camera tracks the placed piece's height plus padding2, here to two
		// places.
		Assert.Equal(MainScript.placedPieces[0].position.y + CameraFollow.padding2, main.transform.position.y, 2);
	}

	[Fact]
	public void HoldingASideButtonSpinsThePiece() {
		Play();
		host.Press("moveAnimal", 1);
		host.Wait(1);
		Assert.False(main.leftButton.interactable);
		float before = MainScript.insPiece.transform.eulerAngles.y;
		host.Frames(1);
		// 356 mod 360 is a turn of minus four degrees in the single frame.
		Assert.Equal(356, (MainScript.insPiece.transform.eulerAngles.y - before + 360) % 360, 1);
		host.Press("endMoveAnimal");
		Assert.True(main.leftButton.interactable);
		host.Wait(2);
		before = MainScript.insPiece.transform.eulerAngles.y;
		host.Wait(1);
		// Once the button is released, the piece holds its angle.
		Assert.Equal(before, MainScript.insPiece.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void FlipTurnsThePieceAQuarter() {
		Play();
		host.Press("flipAnimal", 1);
		// The zoom button stays disabled while the flip runs and is enabled again once the quarter
		// turn ends.
		Assert.False(main.zoomButton.interactable);
		host.Wait(0.5f);
		Assert.Equal(MainScript.insPiece.transform, MainScript.currentRotater);
		Assert.InRange(MainScript.insPiece.transform.eulerAngles.x, 89.9f, 90.1f);
		Assert.True(main.zoomButton.interactable);
	}

	[Fact]
	public void SkipCostsTenCoinsForANewPiece() {
		SetPref("coins", 20);
		Play();
		GameObject first = MainScript.insPiece;
		host.Press("skipAnimal");
		host.Wait(0.5f);
		// Starting from 20, one skip leaves 10.
		Assert.Equal("10", main.coins2.text);
		Assert.True(first == null);
		Assert.NotNull(MainScript.insPiece);
		Assert.Empty(MainScript.placedPieces);
	}

	[Fact]
	public void SkipAndUnlockDoNothingWhenCoinsAreShort() {
		SetPref("coins", 40);
		Play();
		// The coins drop to 5 after the launch, so neither the skip nor the direct unlocker call
		// can afford anything.
		PlayerPrefs.SetInt("coins", 5);
		GameObject first = MainScript.insPiece;
		int owned = Owned();
		host.Press("skipAnimal");
		main.unlocker();
		host.Wait(0.5f);
		Assert.Equal(first, MainScript.insPiece);
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
		Assert.Equal(owned, Owned());
	}

	[Fact]
	public void ATallTowerPaysCoinsFreezesItsFootAndZoomsOutWide() {
		Play();
		for (int i = 0; i < 12; i++) {
			Drop();
		}
		Assert.Equal("12", main.texter2.text);
		Assert.Equal(3, PlayerPrefs.GetInt("coins"));
		// With twelve pieces placed, the first four are frozen and the rest still move.
		Assert.True(MainScript.placedPieces[3].GetComponent<Rigidbody>().isKinematic);
		Assert.False(MainScript.placedPieces[4].GetComponent<Rigidbody>().isKinematic);
		host.Press("zoomOutCam");
		host.Wait(1.2f);
		float lens = Vector3.Distance(main.lowPoint.position, MainScript.insPiece.transform.position);
		// The zoomed-out lens is half the distance from lowPoint to the current piece.
		Assert.Equal(lens / 2, Camera.main.orthographicSize, 3);
		main.score = 29;
		// The second press zooms back in before the drop that lifts the score from 29 to 30.
		host.Press("zoomOutCam");
		host.Wait(1.2f);
		Drop();
		// Coins go from 3 to 8, so reaching a score of 30 pays 5.
		Assert.Equal(8, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void ZoomOutTurnsByDragAndZoomsBackIn() {
		Play();
		host.Press("zoomOutCam");
		host.Wait(1.2f);
		Assert.True(main.rotateScript.enabled);
		Assert.False(main.skipButton.interactable);
		host.Drag(300, 500, 700, 500);
		Assert.NotEqual(0, Math.Round(main.transform.eulerAngles.y));
		host.Press("zoomOutCam");
		host.Wait(1.2f);
		Assert.False(main.rotateScript.enabled);
		// Zooming back in returns the lens to 0.85.
		Assert.Equal(0.85f, Camera.main.orthographicSize);
		Assert.True(main.optionsButton.interactable);
	}

	[Fact]
	public void MissingTheStackEndsTheGameAndKeepsTheHighScore() {
		Play();
		Drop();
		DropAtTheEdge();
		Assert.True(main.photo.activeSelf);
		Assert.Equal("1", main.endScore.text);
		Assert.Equal("1", main.endHighScore.text);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalPlays"));
		// After the miss, the placed piece is no longer kinematic.
		Assert.False(MainScript.placedPieces[0].GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(1, UM_GameServiceManager.Instance.scores["high_score"]);
		Assert.Contains("first_stack", UM_GameServiceManager.Instance.achievements);
		host.Press("restart");
		host.Wait(1);
		DropAtTheEdge();
		Assert.Equal("0", main.endScore.text);
		// The second game scores 0 but the high score of 1 is kept.
		Assert.Equal("1", main.endHighScore.text);
	}

	[Fact]
	public void RestartClearsTheTowerAndEverySixthPlayShowsAnAd() {
		Play();
		Drop();
		DropAtTheEdge();
		host.Press("restart");
		host.Wait(1);
		Assert.Equal("0", main.texter2.text);
		Assert.Empty(MainScript.placedPieces);
		Assert.False(main.photo.activeSelf);
		Assert.NotNull(MainScript.insPiece);
		// The first restart shows no interstitial.
		Assert.DoesNotContain("interstitial", log.ToString());
		for (int i = 0; i < 5; i++) {
			host.Press("restart");
			host.Wait(1);
		}
		// After six restarts in all, exactly one interstitial line has been logged.
		Assert.Single(log.ToString().Split('\n'), l => l.Contains("interstitial"));
	}

	[Fact]
	public void PauseMenuKeepsVolumeTogglesResolutionAndOpensLinks() {
		Play();
		host.Press("pause");
		host.Wait(1.5f);
		// Pausing moves the camera down to the menu's height.
		Assert.Equal(-1.782823f, main.transform.position.y, 3);
		Assert.True(main.uiCloud1.activeSelf);
		host.Slide(0.3f);
		host.Toggle();
		Assert.Equal((540, 960), (Screen.width, Screen.height));
		Assert.Equal(1, PlayerPrefs.GetInt("Res"));
		host.Press("link", 1);
		Assert.Contains("open link: https://soundcloud.com/example-artist", log.ToString());
		host.Press("resume");
		host.Wait(1.5f);
		// The slider value is saved only on resume.
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("volume"));
		Assert.False(main.uiCloud1.activeSelf);
		Assert.True(main.optionsButton.interactable);
		Drop();
		host.Press("pause");
		host.Wait(1.5f);
		// Resuming with reset clears the placed piece and the score.
		host.Press("resumeAndReset");
		host.Wait(2);
		Assert.Equal("0", main.texter2.text);
		Assert.Empty(MainScript.placedPieces);
	}

	[Fact]
	public void AnimalsScreenShowsCoinsAndBuyButton() {
		SetPref("coins", 60);
		Play();
		host.Press("animalsz");
		host.Wait(1.5f);
		// The animals screen is reached by moving the camera down, and it shows the saved coin
		// count.
		Assert.Equal(-9.21f, main.transform.position.y, 3);
		Assert.Equal("60", main.newCoins.text);
		Assert.True(main.buyStuff.interactable);
	}

	[Fact]
	public void UnlockingBuysRandomLockedAnimalsIntoTheirPools() {
		SetPref("coins", 100);
		Play();
		host.Press("animalsz");
		int owned = Owned();
		host.Press("unlocker");
		host.Press("unlocker");
		Assert.Equal(owned + 2, Owned());
		// Each bought animal joins one of the three piece pools, so the pools together hold every
		// owned animal.
		Assert.Equal(owned + 2, MainScript.usableNewPieces.Count + MainScript.usableNewPieces2.Count + MainScript.usableNewPieces3.Count);
		Assert.Equal("0", main.coins2.text);
		// Two unlocks spend all 100 coins, 50 each.
		Assert.Equal("0", main.newCoins.text);
	}

	[Fact]
	public void OwningEveryAnimalTurnsThePresentOff() {
		foreach (string n in Scene.animalNames) {
			SetPref(n, 1);
		}
		SetPref("coins", 100);
		Launch();
		// The check runs right after Launch with no wait: owning every animal switches the present
		// off at startup, and buying stays disabled even with 100 coins.
		Assert.True(MainScript.presentOff);
		Assert.False(main.buyStuff.interactable);
		Assert.False(main.presentButton.interactable);
	}

	[Fact]
	public void RewardedAdPaysFiftyAndCoolsDown() {
		Play();
		host.Press("ShowRewardedAd");
		Assert.Equal("50", main.coins2.text);
		Assert.False(main.playAd2.interactable);
		host.Wait(1);
		// One second into the cooldown the timer reads 0:59; after 61 s in all the button is
		// enabled again.
		Assert.Equal("0:59", main.adTimer.text);
		host.Wait(60);
		Assert.True(main.playAd2.interactable);
		host.Press("ShowRewardedAd");
		Assert.Equal("100", main.coins2.text);
	}

	[Fact]
	public void SkippedOrFailedAdsPayNothing() {
		Play();
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			Advertisement.result = result;
			host.Press("ShowRewardedAd");
			// A skipped or failed ad starts no cooldown and pays nothing.
			Assert.True(main.playAd2.interactable);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void PurchaseUnpaidShowsThePopUpAndPaidGivesFiveHundred() {
		Play();
		host.Press("PurchaseCoins");
		// An unpaid purchase only logs the pop-up.
		Assert.Contains("pop-up: Something went wrong", log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		UM_InAppPurchaseManager.Client.paid = true;
		host.Press("PurchaseCoins");
		Assert.Equal("500", main.coins2.text);
	}

	[Fact]
	public void AchievementsAndLeaderboardSignInFirstThenShow() {
		Launch();
		// The second launch leaves the service disconnected.
		Launch();
		host.Press("Achievements");
		// The first press only signs in and shows nothing.
		Assert.Equal(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
		Assert.DoesNotContain("game services: achievements", log.ToString());
		host.Press("Achievements");
		host.Press("Leaderboard");
		Assert.Contains("game services: achievements []", log.ToString());
		// The logs show no achievements and a leaderboard score of 0.
		Assert.Contains("game services: leaderboard high_score [0]", log.ToString());
	}

	[Fact]
	public void ShareSendsTheScoreWithThePhoto() {
		Play();
		Drop();
		host.Press("share");
		Assert.Contains("I just scored 1 points", log.ToString());
		// The shared text carries the score, and the log gives the picture's size.
		Assert.Contains("picture 665x1182", log.ToString());
	}

	[Fact]
	public void FpsLabelShowsSixtyOrTheRoundedRate() {
		Launch();
		host.Wait(1);
		Assert.Equal("60 FPS", Scene.fpsLabel.text);
		for (int i = 0; i < 30; i++) {
			// Thirty engine steps of 1/30 s make one second at 30 frames per second, which the
			// label shows rounded.
			Engine.Step(1 / 30f);
		}
		Assert.Equal("30 FPS", Scene.fpsLabel.text);
	}
}
