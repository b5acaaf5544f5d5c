/*
 * Plays the game through Host.Start and Host.Command, the way the console host does, with
 * Console.Out swapped for a StringWriter so that each test reads what was printed. Start presets
 * every SaveData field and opens the menu, and Play runs commands and returns only the output
 * since the last call. The helpers reach into the running scripts to place balls or set colours
 * directly. Each instance gets its own temporary save folder, which Dispose deletes after
 * restoring the console.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as host/ runs it, on a save folder of its own, and reads what it prints.
public class GameTests : IDisposable {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets a fresh folder.
	/// </summary>
	readonly string save = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	// Screen pixels of the white's spot in the game view, and clicks beside it.
	const string behindWhite = "click 957 162"; // 0.6 below: a hard push up the table
	const string nearBehindWhite = "click 957 192"; // 0.3 below: a soft push up the table
	const string rightOfWhite = "click 982 222"; // 0.25 right: a soft push to the left edge

	public GameTests() {
		Console.SetOut(output);
	}

	public void Dispose() {
		Console.SetOut(console);
		Directory.Delete(save, true);
	}

	// A new run of the program, up to the menu: a new save unless the folder holds one, with the
	// credits and the level won that are given.
	string Start(int credits, int won = 0) {
		// SaveData's fields are static and outlive a test, so each is set anew: int fields to the
		// credits, and bools true only for "saveC" plus won. Since won 0 names no field, no level
		// is won. A save file already in the folder still replaces these values when the game
		// loads it.
		foreach (FieldInfo f in typeof(SaveData).GetFields())
			f.SetValue(null, f.FieldType == typeof(int) ? credits : (object)(f.Name == "saveC" + won));
		Host.Start(save);
		// Seven seconds, 420 frames, takes the game past the splash's six seconds to the menu.
		return Play("wait 7");
	}

	string Play(params string[] commands) {
		foreach (string c in commands)
			Host.Command(c);
		string text = output.ToString();
		// Cleared so that the next Play returns only its own lines.
		output.GetStringBuilder().Clear();
		return text;
	}

	void FreeGame() {
		Start(1);
		Play("press play", "wait 3");
	}

	static cueballMove Cue => cueballMove.cueballInstance;

	static GameObject Ball(string tag) => GameObject.FindGameObjectsWithTag(tag)[0];

	// Off the table's side, where it falls into a pocket.
	static void Drop(GameObject ball) {
		// x 3 is beyond the table's half-width of 2.25, so no box lies under the ball and gravity
		// takes it down from the next frame.
		ball.transform.position = new Vector3(3, 0.65f, 0);
	}

	[Fact]
	public void SplashKeepsTheScreenAwakeAndOpensTheLevelAfterSixSeconds() {
		// Zeroed first, so the check below proves that the splash set it.
		Screen.sleepTimeout = 0;
		Host.Start(save);
		// 5.9 s is 354 frames, and the level must not have loaded yet.
		Assert.DoesNotContain("scene: level", Play("wait 5.9"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		string shown = Play("wait 0.2", "wait 20");
		Assert.Contains("scene: level", shown);
		Assert.DoesNotContain("music: stopped", shown);
	}

	[Fact]
	public void MenuWithoutASaveShowsCreditNeeded() {
		string shown = Start(0);
		Assert.StartsWith("sky ", RenderSettings.skybox.name);
		Assert.Contains("credits: \"Credits: 0\"", shown);
		Assert.Contains("play: \"Credit Needed\"", shown);
		Assert.Contains("challenges: \"Credit Needed\"", shown);
	}

	[Fact]
	public void PlaySpendsACreditAndTurnsToTheTable() {
		Assert.Contains("play: \"PLAY\"", Start(2));
		string shown = Play("press play", "wait 3");
		Assert.Contains("hint: \"Click the table", shown);
		Assert.Contains("player one: \"1P\"", shown);
		Assert.Contains("hint: \"The ripple pushes", shown);
		Assert.Contains("saveCred=1", File.ReadAllText(Path.Combine(save, "save.txt")));
		// The table view's camera sits at x 0, the menu's at 10.85 and the level list's at 70.
		Assert.Equal(0, Camera.main.transform.position.x);
		Assert.Contains("music: stopped", Play("wait 15"));
		// back to the menu before any shot
		Assert.DoesNotContain("player one", Play("press menu", "wait 3"));
		Assert.False(playerInput.piInst.tut1.activeSelf);
	}

	[Fact]
	public void ClickBehindTheWhiteSendsARippleThatPushesItAway() {
		FreeGame();
		// At 100 pixels per unit around 960, 540, this point is 0.03 left of and 3.18 below the
		// camera's x and z, which is the white's own spot, so no ripple follows.
		Play("click 957 222");
		Assert.Empty(GameObject.FindGameObjectsWithTag("ripple"));
		Play(behindWhite);
		Assert.Single(GameObject.FindGameObjectsWithTag("ripple"));
		Assert.False(playerInput.piInst.tut2.activeSelf);
		Assert.Contains("sound: white", Play("wait 1"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("ripple"));
		// The white has moved up the table by more than 0.68 from its z of -3.18.
		Assert.True(Cue.transform.position.z > -2.5f);
	}

	[Fact]
	public void FartherClickPushesHarder() {
		FreeGame();
		Play(nearBehindWhite, "wait 5");
		// This is how far the soft push from 0.3 behind moved the white; the white is then put
		// back, and a click 0.5 behind must move it more than twice as far.
		float near = Cue.transform.position.z + 3.18f;
		Cue.transform.position = new Vector3(-0.03f, 0.65f, -3.18f);
		Play("click 957 172", "wait 5");
		Assert.True(Cue.transform.position.z + 3.18f > 2 * near);
	}

	[Fact]
	public void FirstShotTouchingNothingResetsTheWhiteAndPassesTheTurn() {
		FreeGame();
		string shown = Play(rightOfWhite, "wait 5");
		Assert.Contains("banner: \"Player Two!\"", shown);
		Assert.Contains("player two: \"2P\"", shown);
		Assert.Equal(-0.03f, Cue.transform.position.x);
	}

	[Fact]
	public void FirstColourPocketedIsTheShootersAndKeepsTheTurn() {
		FreeGame();
		// The ball is dropped after the shot starts, so it counts as pocketed during that shot.
		Play(rightOfWhite);
		Drop(Ball("blue"));
		string shown = Play("wait 5");
		Assert.Contains("sound: pocket", shown);
		Assert.Contains("player one colour: RGBA(0.282, 0.718, 0.898", shown);
		Assert.Contains("player two colour: RGBA(0.882, 0.384, 0.384", shown);
		Assert.Contains("player one: \"1P\"", shown);
		Assert.DoesNotContain("banner", shown);
	}

	[Fact]
	public void TurnRulesGiveTheOtherPlayerTwoShots() {
		FreeGame();
		Cue.ColourChange(1);
		Cue.isColourSelected = true;
		// the red in front of the white is touched first
		Ball("red").transform.position = new Vector3(-0.03f, 0.65f, -2.7f);
		string shown = Play(nearBehindWhite, "wait 6");
		Assert.Contains("sound: tap", shown);
		Assert.Contains("banner: \"Player Two 2 shots!\"", shown);
		// player two touches nothing, once colours are chosen
		shown = Play(rightOfWhite, "wait 6", rightOfWhite, "wait 6");
		Assert.Contains("banner: \"Player One 2 shots!\"", shown);
	}

	[Fact]
	public void WhitePocketedAfterTheFirstHitGivesTwoShots() {
		FreeGame();
		// Setting firstHit skips the first-shot rule; 1017 is 0.6 right of the white, a hard push
		// over the left edge.
		Cue.firstHit = true;
		string shown = Play("click 1017 222", "wait 6");
		Assert.Contains("banner: \"Player Two 2 shots!\"", shown);
		Assert.Equal(-3.18f, Cue.transform.position.z);
	}

	[Fact]
	public void LastBallOfAColourTurnsTheScoreboardBlack() {
		FreeGame();
		Cue.ColourChange(1);
		Cue.isColourSelected = true;
		GameObject[] blue = GameObject.FindGameObjectsWithTag("blue");
		// All blue balls but the first are dropped, since the colour must change only with the
		// last.
		for (int i = 1; i < blue.Length; i++)
			Drop(blue[i]);
		Assert.DoesNotContain("player one colour: RGBA(0.325", Play("wait 2"));
		Drop(blue[0]);
		Assert.Contains("player one colour: RGBA(0.325, 0.325, 0.325", Play("wait 2"));
	}

	[Fact]
	public void BlackBallLosesBeforeTheColourIsClearedAndWinsAfter() {
		FreeGame();
		Cue.ColourChange(1);
		Cue.isColourSelected = true;
		Drop(Ball("black"));
		Assert.Contains("banner: \"Player Two Wins!\"", Play("wait 2"));
		// A second game from a fresh start, this time with both ColourChange calls made before the
		// black goes down.
		FreeGame();
		Cue.ColourChange(1);
		Cue.ColourChange(3);
		Cue.isColourSelected = true;
		Drop(Ball("black"));
		Assert.Contains("banner: \"Player One Wins!\"", Play("wait 2"));
	}

	[Fact]
	public void LevelListOpensWithoutCreditAndColoursLevelsWon() {
		Start(0, 3);
		string shown = Play("press challenges", "wait 3");
		Assert.Contains("level credits: \"Need credit\"", shown);
		Assert.Contains("3 colour: RGBA(0.384, 0.882, 0.384", shown);
		// Level 1's button keeps its first colour, which Run records without printing.
		Assert.DoesNotContain("1 colour", shown);
		Assert.Empty(GameObject.FindGameObjectsWithTag("blue"));
	}

	[Fact]
	public void LevelOneWonIsRecordedAndColoured() {
		Start(1);
		string shown = Play("press challenges", "wait 3", "press 1", "wait 3");
		Assert.Contains("shots: \"SHOTS: 1\"", shown);
		Assert.Contains("hint: \"Pocket every challenge ball\"", shown);
		Assert.Equal(0, SaveData.saveCred);
		// With the camera at x 0, z 0, the point 942 743 is 0.6 left of level 1's white at (0.42,
		// 2.03), which pushes the white toward the ball that Layout put at x 1.02.
		shown = Play("click 942 743", "wait 6");
		Assert.Contains("banner: \"SUCCESS!\"", shown);
		Assert.True(SaveData.saveC1);
		Assert.Contains("1 colour: RGBA(0.384, 0.882, 0.384", Play("press levels", "wait 3"));
	}

	[Fact]
	public void LevelWithNoShotLeftSaysTryAgainAndStartsOver() {
		Start(1);
		Play("press challenges", "wait 3", "press 2", "wait 3");
		// With the camera at x 0, z 0, the point 805 640 is 0.25 right of the white at (-1.8, 1),
		// which pushes the white away from the ball that Layout put at x -1.2.
		string shown = Play("click 805 640", "wait 6");
		Assert.Contains("banner: \"Try Again\"", shown);
		Assert.Equal(-1.8f, Cue.transform.position.x);
		Assert.Single(GameObject.FindGameObjectsWithTag("challenge"));
		Assert.False(SaveData.saveC2);
	}

	[Fact]
	public void RetryLevelsAndMenuMoveOn() {
		Start(1);
		Play("press challenges", "wait 3", "press 3", "wait 3");
		Assert.Contains("shots: \"SHOTS: 1\"", Play("click 935 500", "wait 6"));
		Assert.Contains("shots: \"SHOTS: 2\"", Play("press retry"));
		Assert.Equal(0, Cue.transform.position.x);
		Assert.Contains("level credits", Play("press levels", "wait 3"));
		Assert.Contains("credits: \"Credits: 0\"", Play("press menu", "wait 3"));
		// The menu puts the white back on its free-game spot, leaves all 7 blue balls on the table
		// and returns the camera to 10.85.
		Assert.Equal(-3.18f, Cue.transform.position.z);
		Assert.Equal(7, GameObject.FindGameObjectsWithTag("blue").Length);
		Assert.Equal(10.85f, Camera.main.transform.position.x);
	}

	[Fact]
	public void NoCreditMovesNothing() {
		Start(0);
		Play("press play", "wait 3");
		Assert.Equal(10.85f, Camera.main.transform.position.x);
		Assert.False(playerInput.piInst.tut1.activeSelf);
		Assert.DoesNotContain("SHOTS", Play("press challenges", "wait 3", "press 1", "wait 3"));
		Assert.Equal(70, Camera.main.transform.position.x);
		// Nothing was spent, so no save file was written.
		Assert.False(File.Exists(Path.Combine(save, "save.txt")));
	}

	[Fact]
	public void SavedCreditsAreReadBackAtTheNextStart() {
		Start(2);
		Play("press play", "wait 3");
		// Start(0) sets the credits to 0, yet the menu shows 1, because the file written when play
		// spent a credit is read back.
		Assert.Contains("credits: \"Credits: 1\"", Start(0));
	}

	[Fact]
	public void EscapeQuits() {
		Start(0);
		// Run prints quit once Application.Quit has set Engine.quit.
		Assert.Contains("quit", Play("key Escape"));
		Assert.True(Engine.quit);
	}
}
