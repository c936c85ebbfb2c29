using System.Linq;
using UnityEngine;
using Xunit;

// Each test drives the example's level through the engine stand-in's frame loop.
public class GameTests {
	/// <summary>
	/// These flags are static and tests change them. Load destroys the old level and builds a new
	/// one.
	/// </summary>
	public GameTests() {
		Time.timeScale = 1;
		Application.isWebPlayer = false;
		Engine.quitRequested = false;
		Engine.levelBuilder = Level.Build;
		Engine.Load();
	}

	/// <summary>
	/// Takes the last object of that name and its first component of type T; a missing object
	/// throws.
	/// </summary>
	static T Script<T>(string name) where T : Component => (T)Level.Find(name).GetComponent(typeof(T));
	static string[] Labels => GUI.labels.Select(l => l.text).ToArray();
	static readonly string[] Title = { "First Head", "Second Head", "Left Bottom", "Right Bottom" };
	static readonly string[] Menu = { "Restart(R)", "Quit(Q)", "Press ESC to continue" };

	/// <summary>
	/// Runs exactly one frame, whose end clears the key again.
	/// </summary>
	static void Press(KeyCode key) {
		Engine.keys.Add(key);
		Engine.Frame(Level.FrameTime);
	}

	/// <summary>
	/// A Space at 1.6 s is taken, unlike the one at 0.5 s in the first test. The 2.1 s after it
	/// cover the fade-out into the first sequence.
	/// </summary>
	static void StartPlay() {
		Level.Wait(1.6f);
		Press(KeyCode.Space);
		Level.Wait(2.1f);
	}

	static GameObject Player => Level.Find("Player");

	/// <summary>
	/// The half second at (0,1,0) is recorded before the door contact. The extra frame lets the
	/// game act on it, after which timeChooser is 1 and playingState 2.
	/// </summary>
	static void RecordToTheDoor() {
		StartPlay();
		Player.transform.position = new Vector3(0, 1, 0);
		Level.Wait(0.5f);
		Engine.Touch(Player, Level.Find("TheDoor"));
		Engine.Frame(Level.FrameTime);
	}

	[Fact]
	public void TitleFadesInIgnoresAnEarlyKeyAndFadesOutIntoPlay() {
		// After 25 waited frames plus the pressed one, 0.52 s of fade-in has run, and the early
		// Space leaves the title up.
		Level.Wait(0.5f);
		Press(KeyCode.Space);
		Assert.Equal(Title, Labels);
		Assert.InRange(GUI.labels[0].color.a, 0.17f, 0.18f);
		// By 3.12 s the title is fully shown and Space is taken; one second later the fade-out is
		// half done.
		Level.Wait(2.6f);
		Assert.Equal(1, GUI.labels[3].color.a);
		Press(KeyCode.Space);
		Level.Wait(1);
		Assert.InRange(GUI.labels[0].color.a, 0.49f, 0.51f);
		Level.Wait(1.1f);
		Assert.Equal(new[] { "第一重构时间序列进行中", "玩家需避免伤害,并保证其他时间序列也能避免伤害" }, Labels);
	}

	[Fact]
	public void EscapeOpensThePausedMenuAndEscapeResumes() {
		StartPlay();
		var time = Script<TimeController>("TimeController");
		Press(KeyCode.Escape);
		Assert.Equal(Menu, Labels);
		// The timer is frozen while the menu shows. After Escape again, 50 frames add 1 s to it.
		float frozen = time.timer;
		Level.Wait(1);
		Assert.Equal(frozen, time.timer);
		Press(KeyCode.Escape);
		Level.Wait(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(frozen + 1, time.timer, 0.001f);
		Assert.Equal("第一重构时间序列进行中", Labels[0]);
	}

	[Fact]
	public void RestartFromThePausedMenuShowsTheTitleFadingInAndRecordsAnew() {
		StartPlay();
		Press(KeyCode.Escape);
		Press(KeyCode.R);
		Level.Wait(1);
		Assert.Equal(Title, Labels);
		Assert.InRange(GUI.labels[0].color.a, 0.33f, 0.34f);
		// One history entry per frame: the 50 frames since the reload give 50 times.
		Assert.Equal(50, Script<PersonHistoryRecord>("PersonController").theTime.length);
	}

	[Fact]
	public void QuitFromThePausedMenuEndsAfterASecondButNotOnTheWebPlayer() {
		StartPlay();
		Press(KeyCode.Escape);
		Press(KeyCode.Q);
		Assert.Equal(new[] { "END", "Thank for playing this game", "Press anykey to quit the game" }, Labels);
		// A key within a second of the END screen is ignored; the one after Level.Wait(1) quits.
		Press(KeyCode.Space);
		Assert.False(Engine.quitRequested);
		Level.Wait(1);
		Press(KeyCode.Space);
		Assert.True(Engine.quitRequested);

		// Resets and rebuilds by hand, as the constructor does, to run the web-player case; the
		// Quit entry is then absent.
		Engine.quitRequested = false;
		Engine.Load();
		Application.isWebPlayer = true;
		StartPlay();
		Press(KeyCode.Escape);
		Press(KeyCode.Q);
		Assert.Equal(new[] { "Restart(R)", "Press ESC to continue" }, Labels);
	}

	[Fact]
	public void TheChosenSeriesJumpsBetweenItsPairsAndRaisesEachEventOnce() {
		// One frame first, so each script's Start has run before the chooser is set.
		Engine.Frame(Level.FrameTime);
		var time = Script<TimeController>("TimeController");
		var creator = Script<EventCreator>("EventCreator");
		// The expected timers match timeSeries2 read in pairs (0,2), (4,6), (2,4). At 2.02 s the
		// timer has jumped from 2 to 4, and two seconds later from 6 back to 2. After the last
		// pair it runs on: 2 + 7 = 9.
		Script<GameController>("GameController").SetTimeChooser(1);
		Level.Wait(2.02f);
		Assert.InRange(time.timer, 4, 4.03f);
		Level.Wait(2.04f);
		Assert.InRange(time.timer, 2, 2.03f);
		Level.Wait(7);
		Assert.InRange(time.timer, 8.9f, 9.1f);
		// Event times 1.5, 5 and 3.5 are passed in that order, giving bricks at z -10, 10 and 0.
		// Time 5 is passed twice but raises one brick.
		var bricks = Engine.objects.Where(o => o.name == "Brick").ToList();
		Assert.Equal(new[] { -10f, 10, 0 }, bricks.Select(b => b.transform.position.z));
		Assert.All(bricks, b => Assert.Equal(8, b.transform.position.y));

		// Clear destroys every raised brick, so the bricks leave the level and test false.
		creator.Clear();
		Assert.DoesNotContain(Engine.objects, o => o.name == "Brick");
		Assert.All(bricks, b => Assert.False(b));
	}

	[Fact]
	public void EachFrameRecordsThePlayerAndTheEyeAndPlaybackFindsTheTimePoint() {
		var record = Script<PersonHistoryRecord>("PersonController");
		Level.Wait(0.1f);
		Player.transform.position = new Vector3(1, 2, 3);
		Player.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.Frame(Level.FrameTime);
		// Five waited frames plus this one give six entries, and index 5 holds the values set just
		// before it.
		Assert.All(new[] { record.thePersonPosition, record.thePersonRotationY, record.theEyeRotationX }, a => Assert.Equal(6, a.length));
		Assert.Equal(new Vector3(1, 2, 3), record.thePersonPosition2[5]);
		Assert.Equal(90, record.thePersonRotationY2[5]);

		record.theTime2 = new[] { 0, 0.5f, 1 };
		record.theTime.Clear();
		foreach (var t in record.theTime2) record.theTime.Push(t);
		record.timePoint = 0;
		// 0.7 lies between the times at indices 1 and 2, and the point found is 2.
		record.GetTheTimePoint(0.7f, 0);
		Assert.Equal(2, record.timePoint);
	}

	[Fact]
	public void ContactsReportDeathsAndTheDoorOnlyWhileRecording() {
		Engine.Frame(Level.FrameTime);
		var game = Script<GameController>("GameController");
		var sender = Script<CollisionEventSender>("Player");
		Player.transform.position = new Vector3(0, -150, 0);
		// Update is called directly: a fall to y -150 is reported only once, so a second call
		// leaves the cleared flag false.
		sender.Update();
		Assert.True(game.gotDied);
		game.gotDied = false;
		sender.Update();
		Assert.False(game.gotDied);

		// The door contact is also reported once; the roof and a brick copy count as deaths.
		Engine.Touch(Player, Level.Find("TheDoor"));
		Assert.True(game.gotAcross);
		game.gotAcross = false;
		Engine.Touch(Player, Level.Find("TheDoor"));
		Assert.False(game.gotAcross);
		Engine.Touch(Player, Level.Find("Roof"));
		Assert.True(game.gotDied);
		game.gotDied = false;
		Engine.Touch(Player, (GameObject)Object.Instantiate(Script<EventCreator>("EventCreator").eventPrefab[0], new Vector3(), Quaternion.identity));
		Assert.True(game.gotDied);
	}

	[Fact]
	public void FallenObjectsAreRemovedAndFloorTilesLoop() {
		var brick = (GameObject)Object.Instantiate(Script<EventCreator>("EventCreator").eventPrefab[0], new Vector3(0, -11, 0), Quaternion.identity);
		Level.Find("Floor1").transform.position = new Vector3(0, 0, 56);
		Level.Find("Floor2").transform.position = new Vector3(0, 0, -56);
		Engine.Frame(Level.FrameTime);
		// A brick at y -11 is gone after one frame, and tiles put at z 56 and -56 are moved to
		// 32.76 and -32.76.
		Assert.False(brick);
		Assert.Equal(32.76f, Level.Find("Floor1").transform.position.z, 0.001f);
		Assert.Equal(-32.76f, Level.Find("Floor2").transform.position.z, 0.001f);
	}

	[Fact]
	public void MusicFollowsThePlayerAndTheSystemTakesTheLargestResolution() {
		Screen.SetResolution(640, 480, false);
		Screen.showCursor = false;
		Application.runInBackground = true;
		Player.transform.position = new Vector3(3, 7, 0);
		Engine.Frame(Level.FrameTime);
		// Player at (3,7,0), music at (0,3,0): sqrt(9 + 16) = 5.
		Assert.Equal(5, Script<MusicPlayController>("Music").distance);
		// The largest entry of Screen.resolutions is taken, full screen because Build set
		// ifFullScreen.
		Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.Equal(108, GUI.labels[0].fontSize);
		Assert.True(Screen.showCursor);
		Assert.False(Screen.lockCursor || Application.runInBackground);
	}

	[Fact]
	public void MouseTurnsTheEyeAndTheResetStatePutsAllBackAtTheStart() {
		var eye = Level.Find("Camera").transform;
		var record = Script<PersonHistoryRecord>("PersonController");
		Engine.axes["Mouse Y"] = 10;
		Engine.Frame(Level.FrameTime);
		// MouseLook adds the axis to rotationY and sets the eye's x angle to its negative, so 10
		// gives -10.
		Assert.Equal(-10, eye.eulerAngles.x);
		Player.transform.position = new Vector3(5, 1, 5);
		// By the second frame the history and the turn are emptied, the eye is at 0 and the player
		// is back at its built place.
		record.SetStyle(0);
		Engine.Frame(Level.FrameTime);
		Assert.Equal(0, record.theTime.length);
		Assert.Equal(0, Script<MouseLook>("Camera").rotationY);
		Engine.Frame(Level.FrameTime);
		Assert.Equal(0, eye.eulerAngles.x);
		Assert.Equal(new Vector3(0, 1, -20), Player.transform.position);
		Assert.Equal(1, record.playingState);
	}

	[Fact]
	public void ARecordedCrossingIsReplayedInTheNextSequencesUntilTheWin() {
		var game = Script<GameController>("GameController");
		RecordToTheDoor();
		Assert.Equal((1, 2), (game.timeChooser, Script<PersonHistoryRecord>("PersonController").playingState));
		// In the replay of the next sequence the player is at the recorded (0,1,0) by 3.8 s.
		Level.Wait(3.8f);
		Assert.Equal(new Vector3(0, 1, 0), Player.transform.position);
		Level.Wait(0.6f);
		// Two sequences are done. After 4.4 s more the third is done too, and the win screen shows
		// a score between 12.6 and 12.8 s.
		Assert.Equal(new[] { true, true, false }, game.timeChooserState);
		Level.Wait(4.4f);
		Assert.Equal(2, game.thePlayState);
		Assert.Equal("恭喜您经过" + game.scoreTimer + "秒在重构的时间中实现任意穿梭", Labels[0]);
		Assert.InRange(game.scoreTimer, 12.6f, 12.8f);
		Press(KeyCode.Space);
		Engine.Frame(Level.FrameTime);
		Assert.Equal(Title, Labels);
	}

	[Fact]
	public void ADeathInAReplayRestartsThatSequenceFromTheStart() {
		var game = Script<GameController>("GameController");
		RecordToTheDoor();
		Level.Wait(2);
		// A brick raised during the replay kills the player. Space then restarts this sequence
		// with the flags cleared, the player at the start and every brick gone.
		Engine.Touch(Player, Level.Find("Brick"));
		Engine.Frame(Level.FrameTime);
		Assert.Equal(new[] { "您挂掉了", "请按任意键从当前序列重新开始" }, Labels);
		Assert.Equal(new[] { false, false, false }, game.timeChooserState);
		Press(KeyCode.Space);
		Assert.Equal((1, 1, 1), (game.thePlayState, game.timeChooser, Script<PersonHistoryRecord>("PersonController").playingState));
		Assert.Equal(new Vector3(0, 1, -20), Player.transform.position);
		Assert.DoesNotContain(Engine.objects, o => o.name == "Brick");
	}
}
