/*
 * Plays the game through Program's Run and Tap, the same frame calls the console start uses, and
 * checks Menu's statics, objects found by name or tag, and the lines Engine prints. The
 * constructor rebuilds the scene and routes the console into a StringWriter, so Count and Contains
 * see every line printed since. Launch takes the game from the title into play, and Fly keeps the
 * player aloft. All time moves in 0.02 s frames, because Run rounds seconds over deltaTime to a
 * frame count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests, which share the game's statics, run one at a time; each builds the start's scene
// afresh, with a fresh PlayerPrefs file, and reads what the game prints.
public class GameTests {

	readonly StringWriter printed = new StringWriter();
	Menu menu;

	public GameTests() {
		// Build's Engine.Clear empties PlayerPrefs' cache, so without this file gone the prefs
		// would be read back from an earlier test.
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(printed);
		// The seed replaces the static generator before Build, so spawns repeat from run to run.
		UnityEngine.Random.seed = 1;
		menu = Program.Build();
	}

	static GameObject Player => GameObject.Find("Player");
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	static int FirstGoal => Tagged("Goal")[0].GetComponent<Goal>().goalId;
	/// <summary>
	/// Splitting gives one more part than there are matches; for example, "sound fart x sound fart"
	/// splits into 3 parts, which counts 2.
	/// </summary>
	int Count(string text) => printed.ToString().Split(text).Length - 1;

	void Launch() {
		// 6.5 s is past the title's intro, where the first test finds a tap at 6.3 s ignored. The
		// first tap starts state 1, and the second, 1.6 s later, launches. The one frame after it
		// leaves the game in state 2.
		Program.Run(6.5F);
		Program.Tap();
		Program.Run(1.6F);
		Program.Tap();
		Program.Run(0.02F);
	}

	// Taps when the player is below the next goal and falling, for the given time or until it dies.
	void Fly(float seconds) {
		// Each pass runs exactly one frame, tapped or not, and the loop stops early once the state
		// leaves 2.
		for (int i = 0; i < seconds / Time.deltaTime && Menu.GAMESTATE == 2; i++) {
			var player = Player.transform;
			// A goal up to one unit behind the player still counts as next. With no goal, the
			// target height is 0.
			var next = Tagged("Goal").FirstOrDefault(g => g.transform.position.x > player.position.x - 1);
			if (player.position.y < (next?.transform.position.y ?? 0) - 0.5F && player.rigidbody.velocity.y < 0) Program.Tap();
			else Program.Run(0.02F);
		}
	}

	[Fact]
	public void TitleIgnoresTapsDuringTheIntroThenHandsOverToTheMan() {
		Program.Run(6.3F);
		Program.Tap();
		Assert.Equal(0, Menu.GAMESTATE);
		Assert.Equal(-80, menu.titleCurrent, 0);
		Program.Run(0.4F);
		float shown = menu.scoreStyle.normal.textColor.a;
		Program.Run(0.4F);
		Assert.NotEqual(shown, menu.scoreStyle.normal.textColor.a);
		Assert.Contains("Tap to shart!", printed.ToString());
		Program.Tap();
		Assert.Equal(1, Menu.GAMESTATE);
		Program.Run(1.1F);
		Assert.Equal(6, At("MenuDunny").x, 2);
		Assert.Equal(-5, At("Man").x, 2);
	}

	[Fact]
	public void LaunchIgnoresTapsForOneAndAHalfSecondsThenKicksThePlayerUpBesideTheMan() {
		Program.Run(6.5F);
		Program.Tap();
		Program.Run(1.4F);
		Program.Tap();
		Assert.Equal(1, Menu.GAMESTATE);
		menu.score = 4;
		Program.Run(0.2F);
		Program.Tap();
		Program.Run(0.02F);
		Assert.Equal(2, Menu.GAMESTATE);
		Assert.Equal(6, Menu.GAMESPEED);
		Assert.Equal(0, menu.score);
		Assert.Equal(At("Man").x + 1, At("Player").x, 3);
		Assert.Equal(9, Player.rigidbody.velocity.y, 0);
		Assert.InRange(Tagged("Poo").Length, 13, 15);
		Assert.Equal(1, Count("sound launch"));
	}

	[Fact]
	public void WithNoLaunchTheGameGoesBackToTheTitle() {
		Program.Run(6.5F);
		Program.Tap();
		Program.Run(9.9F);
		Assert.Equal(1, Menu.GAMESTATE);
		Program.Run(1.2F);
		Assert.Equal(0, Menu.GAMESTATE);
		Assert.Equal(-12, At("Man").x, 2);
		Assert.Equal(0.08, At("MenuDunny").x, 2);
	}

	[Fact]
	public void EachTapJumpsFartsAndThrowsPiecesWhileGravityPullsDown() {
		Launch();
		Program.Run(0.5F);
		int pieces = Tagged("Poo").Length;
		Program.Tap();
		Assert.Equal(5, Player.rigidbody.velocity.y, 0);
		Assert.Equal(1, Count("sound fart"));
		Assert.InRange(Tagged("Poo").Length - pieces, 1, 3);
		Program.Run(0.5F);
		// Gravity has acted on 26 frames, the tap's own plus 25 from Run(0.5), or 0.52 s. The tap
		// frame's drop of 0.196 falls within the zero-decimal tolerance above.
		Assert.Equal(5 - 9.81 * 0.52, Player.rigidbody.velocity.y, 1);
	}

	[Fact]
	public void TheCourseSpawnsNumberedDunniesThatScrollAwayWhileTheBackgroundLoopsAndPiecesVanish() {
		Launch();
		var pieces = Tagged("Poo");
		Fly(0.1F);
		Assert.Equal(1, FirstGoal);
		Fly(9.6F);
		// Assert.Equal compares the sequences in order, so every launch piece must still exist.
		Assert.Equal(pieces, Tagged("Poo").Intersect(pieces));
		Fly(0.5F);
		Assert.Empty(Tagged("Poo").Intersect(pieces));
		Assert.Equal(2, Menu.GAMESTATE);
		var ids = Tagged("Goal").Select(g => g.GetComponent<Goal>().goalId).ToArray();
		Assert.Equal(new[] { 8, 9, 10 }, ids);
		Assert.NotEmpty(Tagged("Floor"));
		var tiles = Tagged("Untagged").Where(g => g.name == "BackGround").ToArray();
		Assert.Equal(50, tiles[0].transform.position.x - tiles[1].transform.position.x, 1);
	}

	[Fact]
	public void DecorationsNeverRepeatTheLastOne() {
		// Play with no player, so the course runs on.
		Menu.GAMESTATE = 2;
		Menu.GAMESPEED = 6;
		var seen = new System.Collections.Generic.List<GameObject>();
		// 5000 frames are 100 s of play. Each new Floor object is added once, in the order it
		// appeared.
		for (int i = 0; i < 5000; i++) {
			Program.Run(0.02F);
			seen.AddRange(Tagged("Floor").Except(seen));
		}
		var names = seen.Select(g => g.name).ToList();
		Assert.InRange(names.Count, 17, 34);
		Assert.DoesNotContain(names.Zip(names.Skip(1)), pair => pair.First == pair.Second);
	}

	[Fact]
	public void FlyingThroughAGoalScoresItsNumberOnTheHud() {
		Launch();
		Fly(5);
		Assert.Equal(2, Menu.GAMESTATE);
		var passed = Tagged("Goal").Where(g => g.transform.position.x < At("Player").x);
		Assert.Equal(passed.Max(g => g.GetComponent<Goal>().goalId), menu.score);
		Assert.Contains("label at 834,45: " + menu.score, printed.ToString());
	}

	[Fact]
	public void DeathOnTheGroundBurstsThePlayerStopsTheCourseAndWaitsForANewCourse() {
		Launch();
		Program.Tap();
		var pieces = Tagged("Poo");
		Program.Run(2);
		Assert.Equal(3, Menu.GAMESTATE);
		// Find returns null once the destroyed player has been taken out of the scene at the end
		// of its frame.
		Assert.Null(Player);
		Assert.Equal(pieces.Length + 12, Tagged("Poo").Length);
		var dunny = At("Dunny");
		Program.Run(1);
		Assert.Equal(dunny, At("Dunny"));
		Program.Run(0.5F);
		Assert.Equal(1, Count("sound death"));
		Assert.Equal(1, Menu.GAMESTATE);
		Assert.Empty(Tagged("Dunny"));
		Program.Run(1.5F);
		Program.Tap();
		Program.Run(1.2F);
		Assert.Equal(1, FirstGoal);
		Fly(7.5F);
		Assert.Equal(2, Menu.GAMESTATE);
		Assert.Equal(pieces, Tagged("Poo").Intersect(pieces));
	}

	[Fact]
	public void BestScoreIsSeededSavedOnlyWhenBeatenAndShownAtTheNextStart() {
		Program.Run(0.02F);
		Assert.Equal("hScore=0", File.ReadAllText("PlayerPrefs.txt").Trim());
		Launch();
		Fly(60);
		int best = menu.score;
		Assert.True(best > 0);
		// Build leaves the prefs file in place, so the second run reads the saved best. The
		// builder is emptied so the later Contains sees only this run.
		printed.GetStringBuilder().Clear();
		menu = Program.Build();
		Launch();
		Program.Run(2.5F);
		Assert.Equal(3, Menu.GAMESTATE);
		Assert.Contains("label at 944,45: " + best, printed.ToString());
		Assert.Equal("hScore=" + best, File.ReadAllText("PlayerPrefs.txt").Trim());
	}

	[Fact]
	public void TheSpeakerButtonTurnsAllSoundOffAndOn() {
		Program.Run(6.5F);
		Program.Tap();
		Program.Tap(680, 50);
		Assert.Equal(0, AudioListener.volume);
		Program.Run(1.6F);
		Program.Tap();
		Program.Tap(680, 50);
		Assert.Equal(1, AudioListener.volume);
		// PlayOneShot prints only when the volume times the scale is above 0, so the launch at
		// volume 0 left no sound line.
		Assert.DoesNotContain("sound", printed.ToString());
		Program.Tap();
		Assert.Equal(1, Count("sound fart"));
	}

	[Fact]
	public void TheMenuDunnyAnimatesEveryTenToTwentySeconds() {
		Program.Run(14.9F);
		Assert.Equal(1, Count("animation Dunny"));
		Program.Run(10.2F);
		Assert.Equal(2, Count("animation Dunny"));
	}
}
