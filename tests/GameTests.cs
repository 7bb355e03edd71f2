/*
 * Runs the example's scenes through Program.Step lines and checks three things: the status line
 * Step returns, console output captured in a StringWriter, and components on the Manager object.
 * Each constructor wipes stored prefs, loads Init and runs five idle frames, so every test begins
 * at the menu. Field and Point parse single tokens of the status line. Printed drains the captured
 * output, so a check sees only what followed the previous call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Messenger, ScoreManager.Combo and PlayerPrefs are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test boots the example's scenes and holds keys as a player would. Permanent listeners of
/// earlier tests' scenes still answer, so a sound may print more than once.
/// </summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();
	string status;

	public GameTests()
	{
		// Removes PlayerPrefs.txt, so GetInt("BestScore") reads 0 and the best-score checks start
		// from nothing.
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Program.Register();
		Engine.LoadScene("Init");
		Play("- 5");
	}

	void Play(string line) { status = Program.Step(line); }

	/// <summary>
	/// Takes the first space-separated token that starts with the name and "=", so "timer=4.80"
	/// gives "4.80"; First throws when the field is absent.
	/// </summary>
	string Field(string name) { return status.Split(' ').First(p => p.StartsWith(name + "=")).Substring(name.Length + 1); }

	/// <summary>
	/// "(0.0,60.0)" gives [0, 60]; a "-" player fails float.Parse, so call it only while the
	/// character is active.
	/// </summary>
	float[] Point(string name) { return Field(name).Trim('(', ')').Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }

	/// <summary>What was printed since the last call.</summary>
	string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	static T Manager<T>() { return GameObject.FindWithTag("Manager").GetComponent<T>(); }

	void StartGame()
	{
		// One frame of Return, then ten more, after which StartKeyStartsAGame shows that the
		// screen reads Game.
		Play("Return 1");
		Play("- 10");
	}

	void TakeFloorsClock()
	{
		// The clock holder sits at x -3 on floor 0; twelve frames of LeftArrow from the spawn
		// point reach it.
		Play("LeftArrow 12");
		Play("- 5");
	}

	[Fact]
	public void MessengerRefusesOtherTypesNamingTheMessage()
	{
		Messenger.AddListener<int>("test typed", x => { });
		Assert.Contains("test typed", Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("test typed")).Message);
		Assert.Contains("test typed", Assert.Throws<InvalidOperationException>(() => Messenger.AddListener("test typed", () => { })).Message);
	}

	[Fact]
	public void OnlyPermanentMessagesOutliveASceneLoad()
	{
		List<string> heard = new List<string>();
		Messenger.AddListener("test kept", () => heard.Add("kept"));
		// Only this name survives the LoadScene("Main") below; the other listener is dropped with
		// the scene.
		Messenger.MarkAsPermanent("test kept");
		Messenger.AddListener("test dropped", () => heard.Add("dropped"));
		Engine.LoadScene("Main");
		Messenger.Broadcast("test kept");
		Messenger.Broadcast("test dropped");
		Assert.Equal(new[] { "kept" }, heard);
	}

	[Fact]
	public void BootShowsTheMenu()
	{
		Assert.Contains("log: 0", Printed());
		Assert.Equal("Menu", Field("screen"));
		Assert.NotNull(GameObject.Find("Panel"));
	}

	[Theory]
	[InlineData("Space")]
	[InlineData("Return")]
	public void StartKeyStartsAGame(string key)
	{
		Play(key + " 1");
		Assert.Equal("[0,1,2,3,4]", Field("pool"));
		Play("- 1");
		Assert.Equal("(0.0,0.0)", Field("player"));
		Play("- 9");
		Assert.Equal("Game", Field("screen"));
		Assert.Equal("4.80", Field("timer"));
		Assert.Equal("0", Field("floor"));
		Assert.Equal("(0.0,0.0)", Field("camera"));
		string printed = Printed();
		Assert.Contains("music: play", printed);
		Assert.Contains("sound: spawn", printed);
	}

	[Fact]
	public void ArrowsRunJumpFallSlideAndWallJump()
	{
		StartGame();
		// A jump pressed on the ground holds through a frame with no fixed step.
		Engine.Frame(new[] { KeyCode.Z });
		Engine.Frame(new[] { KeyCode.Z }, false);
		Play("Z 4");
		Assert.True(Point("player")[1] > 0.5f);
		Play("- 30");
		Play("RightArrow 5");
		Assert.Equal("Run", Field("anim"));
		Play("- 20");
		Assert.Equal("Idle", Field("anim"));
		float x = Point("player")[0];
		Play("LeftArrow 5");
		Assert.True(Point("player")[0] < x);
		Play("Z 5");
		Assert.Equal("Jump", Field("anim"));
		Assert.True(Point("player")[1] > 0.5f);
		Assert.Contains("sound: jump", Printed());
		Play("- 10");
		Assert.Equal("Fall", Field("anim"));
		// Sixty frames right end against the right wall's inner face at x 10, where Z gives Slide.
		// Z is then released for five frames, so the next Z is a fresh press, and it jumps more
		// than a unit away from the wall.
		Play("RightArrow 60");
		Play("Z 5");
		Assert.Equal("Slide", Field("anim"));
		x = Point("player")[0];
		Play("- 5");
		Play("Z 10");
		Assert.True(Point("player")[0] < x - 1);
		Assert.Contains("sound: jump", Printed());
	}

	[Fact]
	public void CoinsAddGoldWithAComboSoundAndHide()
	{
		StartGame();
		Printed();
		// Coins at x 2 and 4 lie on the way, so gold reaches 2 and coin1 plays before coin2.
		Play("RightArrow 20");
		Assert.Equal("2", Field("gold"));
		string printed = Printed();
		Assert.True(printed.IndexOf("sound: coin1") < printed.IndexOf("sound: coin2"));
		Assert.False(GameObject.FindWithTag("Gold").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void AClockAddsTimeAndLeavesThePool()
	{
		StartGame();
		TakeFloorsClock();
		Assert.StartsWith("9.", Field("timer"));
		Assert.Equal("+5", Field("warning"));
		Assert.Equal("[1,2,3,4]", Field("pool"));
		Assert.Contains("sound: clock", Printed());
		Assert.False(GameObject.FindWithTag("Clock").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void TheExitTakesThePlayerToAFloorFromThePoolWhereCoinsAreBack()
	{
		StartGame();
		// Right, a pause, then a jump into the exit, whose box spans x 5.5 to 6.5 and y 1.5 to
		// 2.5. The pool then holds floors 0 to 4, and floor n's root is at y 20n.
		Play("RightArrow 17");
		Play("- 10");
		Play("Z 20");
		int floor = int.Parse(Field("floor"));
		Assert.InRange(floor, 0, 4);
		Assert.Equal(20f * floor, Point("player")[1], 0.5f);
		Play("- 100");
		Assert.Equal(20f * floor, Point("camera")[1], 0.1f);
		// Walking left on the new floor meets its hazard at x -6. After the respawn on floor 0 its
		// coins are back, so gold goes from 2 to 4.
		Play("LeftArrow 30");
		Play("- 60");
		Assert.Equal("0", Field("floor"));
		Play("RightArrow 20");
		Assert.Equal("4", Field("gold"));
	}

	[Fact]
	public void AHazardKillsAndRespawnsAtTheStart()
	{
		StartGame();
		Play("RightArrow 20");
		Play("LeftArrow 60");
		Assert.Equal("-", Field("player"));
		Assert.Equal(0, ScoreManager.Combo);
		Assert.Contains("sound: dead", Printed());
		Play("- 50");
		Assert.Contains("sound: spawn", Printed());
		Assert.Equal("0", Field("floor"));
		Assert.InRange(Point("player")[0], -1f, 1f);
	}

	[Fact]
	public void WarningsShowEachSecondOnceUntilAClockRearmsThem()
	{
		List<int> warnings = new List<int>();
		Messenger.AddListener<int>("three time warning", warnings.Add);
		StartGame();
		Play("- 100");
		Assert.Equal("3", Field("warning"));
		Play("- 100");
		Assert.Equal(new[] { 3, 2, 1 }, warnings);
		TakeFloorsClock();
		Assert.Equal("+5", Field("warning"));
		Play("- 160");
		Assert.Equal(new[] { 3, 2, 1, 3 }, warnings);
		Play("- 250");
		Assert.Equal("GameOver", Field("screen"));
		Assert.Equal("", Field("warning"));
	}

	[Fact]
	public void TimeOutEndsTheGameAndKeepsTheBestScore()
	{
		StartGame();
		Play("RightArrow 20");
		Printed();
		Play("- 240");
		Assert.Equal("Game", Field("screen"));
		string printed = Printed();
		Assert.Matches("music: stop[^$]*sound: deadgame\\s+sound: dead", printed);
		Assert.Contains("kongregate: BestScore 2", printed);
		Play("- 50");
		Assert.Equal("GameOver", Field("screen"));
		Assert.Equal("2", Field("score"));
		Assert.Equal("2", Field("best"));
		Assert.Equal(2, PlayerPrefs.GetInt("BestScore"));
		Play("Space 1");
		Play("- 300");
		Assert.Equal("0", Field("score"));
		Assert.Equal("2", Field("best"));
		// The second game scores 0, not above the stored best of 2, and no Kongregate line is
		// printed.
		Assert.DoesNotContain("kongregate", Printed());
	}

	[Fact]
	public void RestartWorksOnlyOnceTheGameOverScreenShows()
	{
		StartGame();
		Play("- 260");
		// This Space comes after the time-out but before GameOver shows, and the test expects it
		// to be ignored.
		Play("Space 1");
		Play("- 40");
		Assert.Equal("GameOver", Field("screen"));
		Printed();
		Play("Space 1");
		Assert.Equal("Game", Field("screen"));
		Assert.Contains("music: play", Printed());
	}

	[Fact]
	public void MuteKeysGateNewSounds()
	{
		// M on the menu mutes music before the game starts, and S on its own line mutes effects.
		// The later M unmutes, so the next game's start plays music.
		Play("M 1");
		StartGame();
		Play("S 1");
		Play("RightArrow 20");
		Assert.Equal("2", Field("gold"));
		string printed = Printed();
		Assert.DoesNotContain("music: play", printed);
		Assert.DoesNotContain("sound: coin", printed);
		Play("M 1");
		Play("- 300");
		Play("Return 1");
		Assert.Contains("music: play", Printed());
	}

	[Fact]
	public void TheTimerBorrowsASecondAndEndsAtZero()
	{
		ScoreManager score = Manager<ScoreManager>();
		Play("Return 1");
		Assert.Equal((4f, 98f), (score.seconds, score.miliseconds));
		Play("- 49");
		// 49 frames of 0.02 s take 98 hundredths, so 4 s 98 reaches 4 s 0.
		Assert.Equal((4f, 0f), (score.seconds, score.miliseconds));
		Play("- 1");
		// One more frame borrows a second: 4 s 0 becomes 3 s 98.
		Assert.Equal((3f, 98f), (score.seconds, score.miliseconds));
		Play("- 250");
		// 250 frames are 5 s, more than the 3.98 s left, yet the timer stops at zero.
		Assert.Equal((0f, 0f), (score.seconds, score.miliseconds));
	}

	[Fact]
	public void TheCoinSoundFollowsTheCombo()
	{
		// Combo 6 still expects coin4: with four clips, combos past four keep the last one.
		foreach ((int combo, string clip) in new[] { (1, "coin1"), (3, "coin3"), (4, "coin4"), (6, "coin4") })
		{
			ScoreManager.Combo = combo;
			Printed();
			Messenger.Broadcast("play coin");
			Assert.Equal("sound: " + clip, Printed().Trim());
		}
	}

	[Fact]
	public void ThePoolRefillsByTierAndATakenClockLeavesItEvenWhenDoubled()
	{
		FloorManager floors = Manager<FloorManager>();
		StartGame();
		List<int> Refill()
		{
			floors.availableLevels.Clear();
			Play("- 1");
			return floors.availableLevels.ToList();
		}
		Assert.Empty(Refill());
		floors.availableLevels.Add(0);
		// Range(5,6) is floors 5 to 10, Range(11,10) is floors 11 to 20, and Range(5,36) is floors
		// 5 to 40, every floor built above 4.
		Assert.Equal(Enumerable.Range(5, 6), Refill());
		Assert.Equal(Enumerable.Range(11, 10), Refill());
		Assert.Equal(Enumerable.Range(5, 36), Refill());
		Assert.Equal(Enumerable.Range(5, 36), Refill());
		floors.availableLevels = new List<int> { 7, 9 };
		Play("- 1");
		Messenger.Broadcast<int>("remove level from list", 7);
		Assert.DoesNotContain(7, floors.availableLevels);
	}
}
