/*
 * Each test builds one of the example's scenes through Play, drives it with text commands (send,
 * set, wait, enable/disable and down/move/up pointer events at world points), then checks which
 * objects are active, component fields, drawn lines and the lines the game printed. Play.Start
 * clears Play.Output and seeds Random (1 unless given), so what a test reads back comes from its
 * own run. Tests run one at a time because Play.Output and VectorLine.lines are static lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vectrosity;
using Xunit;

/// <summary>One test for each thing the game does, run from the example's scenes.</summary>
public class FeatureTests
{
	/// <summary>
	/// Returns the names whose objects are active in the hierarchy, in the order given, so
	/// comparing with an expected array checks both what is shown and that every other listed name
	/// is hidden.
	/// </summary>
	static List<string> Active(params string[] names)
	{
		return names.Where(n => Play.Find(n).activeInHierarchy).ToList();
	}

	[Fact]
	public void LaunchShowsTheMenuAndChoosesTheFirstGameOfBlockOne()
	{
		Play.Start("game");
		// Of nine objects, only the menu and its tutorial button may be active at launch.
		Assert.Equal(new[] { "mainMenu", "tutorialButton" }, Active("mainMenu", "tutorialButton", "faris", "noor", "homeButton", "game0", "game1", "game2", "tutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("runFirstTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("Purchase"));
		// Game id 0 belongs to block one, as RuleTests.BlockOf maps ids 0 and 1 to block 1.
		Assert.Equal(0, Play.Get<controller>("controller").gameId);
	}

	[Fact]
	public void PlayOnTheFirstRunStartsMusicAndTheChosenGame()
	{
		Play.Start("game");
		List<string> said = Play.Run("send controller startGameButtonPressed");
		Assert.Contains("sound: game music", said);
		Assert.Equal(new[] { "homeButton", "game0" }, Active("mainMenu", "homeButton", "game0"));
		// The object game0 carries the game1 component, whose gameID is 1, so object names and
		// these ids differ by one.
		Assert.Equal(1, Play.Get<game1>("game0").gameID);
	}

	[Fact]
	public void AFinishedGameEndsWithApplauseThenTheNextGameOfTheBlock()
	{
		Play.Start("game");
		Play.Run("send controller startGameButtonPressed");
		Assert.Contains("sound: applause", Play.Run("send controller GameEndcondion"));
		Play.Run("wait 1.6");
		Assert.Equal(new[] { "game1" }, Active("game0", "game1", "trans"));
		// Game id 1 is the last of block one, so its end brings up the transition object instead
		// of another game.
		Play.Run("send controller GameEndcondion", "wait 2.5");
		Assert.Equal(new[] { "trans" }, Active("game1", "trans"));
		Play.Run("wait 5.5");
		// The game after a transition is read back from the controller, because the block order
		// depends on Random.
		string next = "game" + Play.Get<controller>("controller").gameId;
		Assert.Equal(new[] { next }, Active("trans", next));
	}

	[Fact]
	public void HomeLeavesAGameForTheMenuAndItsMusic()
	{
		Play.Start("game");
		Play.Run("send controller startGameButtonPressed");
		List<string> said = Play.Run("send controller HomeButtonPressed");
		Assert.Contains("sound: menu music", said);
		Assert.Equal(new[] { "mainMenu" }, Active("mainMenu", "homeButton", "game0", "faris"));
	}

	[Fact]
	public void TheTutorialCountsEachNumberFromOneToTen()
	{
		Play.Start("game");
		Play.Run("send controller RunTutorial");
		for (int n = 1; n <= 10; n++)
		{
			// The first number plays after one second on its own, and later ones after Next; each
			// then waits 3.4 + 0.8n seconds, e.g. 7.4 for n = 5. InvariantCulture keeps the
			// decimal point a period in the wait command.
			List<string> said = Play.Run(n == 1 ? "wait 1" : "send tutorial NextButtonPressed", "wait " + (3.4f + 0.8f * n).ToString(System.Globalization.CultureInfo.InvariantCulture));
			// Only the first number sound in the window counts, so a late line from the previous
			// step cannot pass.
			Assert.Equal("sound: number " + n, said.First(l => l.StartsWith("sound: number")));
			Transform objects = Play.Find("tutorial").transform.FindChild("object");
			Assert.Equal(n, objects.childCount);
			Assert.All(Enumerable.Range(0, n), i => Assert.True(objects.GetChild(i).gameObject.activeSelf));
			// The Next button stays up for 1 to 9 and is hidden once ten objects are shown.
			Assert.Equal(n < 10, Play.Find("next").activeSelf);
		}
	}

	[Fact]
	public void TappingTheBalloonWithTheSpokenCountPopsItAndScores()
	{
		Play.Start("game");
		// Game id 2 starts the game2 balloon game, with its speed set to 0.5 before it starts.
		Play.Run("set controller gameId 2", "set game2 speed 0.5", "send controller startGameButtonPressed");
		game2 game = Play.Get<game2>("game2");
		Assert.True(Play.WaitFor("sound: number " + game.numOfset, 5f));
		scalingGame2 right = null;
		// Polls every 0.1 s, for up to 20 s, for a balloon flagged rightOne whose ballon child has
		// its collider enabled, i.e. one that can be tapped.
		Assert.True(Play.Until(() => (right = game.GetComponentsInChildren<scalingGame2>().FirstOrDefault(b => b.rightOne && b.transform.FindChild("ballon").GetComponent<Collider2D>().enabled)) != null, 20f));
		// The right balloon's item is the prefab clone named for the spoken count.
		Assert.Equal("items " + game.numOfset + "(Clone)", right.transform.FindChild("ballon").GetChild(0).name);
		List<string> said = Play.Run(Play.At("down", right.transform.position), "up");
		Assert.Contains("sound: bubble pop", said);
		// Unity's overloaded equality makes a destroyed component compare equal to null, so this
		// checks that the tapped balloon was destroyed.
		Assert.True(right == null);
		Assert.Equal("1", game.bubblePopedText.text);
		Assert.True(Play.WaitFor("sound: you popped 1", 120f));
		Assert.True(Play.WaitFor("sound: applause", 5f));
		Play.Run("wait 3");
		// Assert.Single confirms the count and the applause are each said once, even after three
		// more seconds.
		Assert.Single(Play.Output, "sound: you popped 1");
		Assert.Single(Play.Output, "sound: applause");
	}

	[Fact]
	public void DraggingTheMissingNumbersIntoTheirBoxesEndsTheGame()
	{
		Play.Start("game");
		Play.Run("set controller gameId 5", "send controller startGameButtonPressed");
		Game4 game = Play.Get<Game4>("game5");
		Assert.True(Play.WaitFor("sound: drag the missing number", 2f));
		// After ten seconds eight of the game's objects are shown.
		Play.Run("wait 10");
		Assert.Equal(8, game.activeGameObjects.Count(o => o.activeSelf));
		foreach (DragingNumberGame4 number in game.GetComponentsInChildren<DragingNumberGame4>().Where(n => n.rightAnswer))
		{
			// Each right number has a box named AnswerBox plus the number's own name.
			Transform box = game.boxParent.FindChild("AnswerBox" + number.name);
			Play.Drag(number.transform.position, box.position);
			// Within three decimals the number's x matches the box, so the drop left it on the
			// box.
			Assert.Equal(box.position.x, number.transform.position.x, 3);
			Play.Run("wait 2");
		}
		Assert.Contains("game finished", Play.Output);
		Assert.True(Play.WaitFor("sound: applause", 3f));
	}

	[Fact]
	public void JoiningTheDotsInOrderClosesTheShapeAndShowsThePicture()
	{
		Play.Start("game");
		// Game id 6 is the dot-joining game; the wait lets its opening finish before input.
		Play.Run("set controller gameId 6", "send controller startGameButtonPressed", "wait 12.5");
		// Taps away from the dots in quick succession: one hint replays, and the drag cuts it short.
		Play.Run("down 1.5 0.9", "up", "wait 0.3", "down 1.5 0.9", "up", "wait 0.3", "down 1.5 0.9", "up", "wait 3.6");
		Transform points = Play.Find("fish").transform.FindChild("points");
		Vector3[] dots = Enumerable.Range(0, points.childCount).Select(i => points.GetChild(i).position).ToArray();
		// One stroke: press on the first dot, move to each later dot in child order, release.
		var strokes = new List<string> { Play.At("down", dots[0]) };
		strokes.AddRange(dots.Skip(1).Select(d => Play.At("move", d)));
		strokes.Add("up");
		List<string> said = Play.Run(strokes.ToArray());
		// Each dot after the first says its number during the stroke, so the list holds exactly
		// numbers 2 to 5.
		Assert.Equal(new[] { "sound: number 2", "sound: number 3", "sound: number 4", "sound: number 5" }, said.Where(l => l.StartsWith("sound: number")));
		List<Vector3> line = Play.Get<Game5>("game6").myLine.Drawn();
		// The drawn line must be the dots in order plus a return to the first, compared in x and y
		// only; Drawn leaves out points at zero.
		Assert.Equal(dots.Concat(new[] { dots[0] }).Select(d => (Vector2)d), line.Select(p => (Vector2)p));
		Assert.True(Play.WaitFor("sound: fish", 8f));
		Assert.Equal(1f, Play.Find("fish").transform.FindChild("pic").GetComponent<SpriteRenderer>().color.a, 2);
		Assert.True(Play.WaitFor("sound: applause", 3f));
		// Playing game id 6 again shows the star shape in place of the fish.
		Play.Run("send controller HomeButtonPressed", "set controller gameId 6", "send controller startGameButtonPressed");
		Assert.Equal(new[] { "star" }, Active("fish", "star"));
	}

	[Fact]
	public void MuteSilencesTheMusicAndSwapsTheButtons()
	{
		Play.Start("game");
		Play.Run("send SoundManager Mute");
		// The first Mute swaps the menu's sound button to the mute sprite and keeps the game music
		// from starting.
		Assert.Equal("mute", Play.Get<SpriteRenderer>("soundButton").sprite.name);
		Assert.DoesNotContain("sound: game music", Play.Run("send controller startGameButtonPressed"));
		Play.Run("send SoundManager Mute");
		// A second Mute sets the in-game button back to unmute and unmutes the background source.
		Assert.Equal("unmute", Play.Get<SpriteRenderer>("soundButtonInGame").sprite.name);
		Assert.False(Play.Get<SoundManager>("SoundManager").backgroundSound.mute);
	}

	[Fact]
	public void ResetClearsTheStoredDataAndExitQuits()
	{
		Play.Start("game");
		Play.Run("send controller ResetGameData");
		Assert.False(PlayerPrefs.HasKey("Purchase"));
		// The exit confirmation prints the quit line and sets Host.QuitRequested.
		Assert.Contains("application quit", Play.Run("send controller ExitGameYesButton"));
		Assert.True(Host.QuitRequested);
	}

	/// <summary>
	/// A stroke starting and ending at (-0.9, 0.3), with five points between, shared by the dots
	/// and sketch scenes.
	/// </summary>
	static readonly string[] JoinAll = { "down -0.9 0.3", "move -0.6 0.45", "move -0.3 0.6", "move 0.4 0.5", "move 0.8 -0.1", "move 0 -0.4", "move -0.9 0.3", "up" };

	/// <summary>
	/// LineTesting keeps five points ending at x 0, so the move back to the start adds no point;
	/// linesdrawing keeps six, ending back at -0.9; MakingLineMouse keeps six ending at x 0.
	/// </summary>
	[Theory]
	[InlineData("LineTesting", 5, 0f)]
	[InlineData("linesdrawing", 6, -0.9f)]
	[InlineData("MakingLineMouse", 6, 0f)]
	public void DraggingOverTheDotsInOrderDrawsTheLine(string script, int drawn, float lastX)
	{
		// The second argument names the line script that runs in the dots scene.
		Play.Start("dots", script);
		Play.Run(JoinAll);
		// Single fails unless the script made exactly one line and did not destroy it.
		List<Vector3> line = VectorLine.lines.Single().Drawn();
		Assert.Equal(drawn, line.Count);
		// MakingLineMouse's points are in screen space, so its last point is turned into world
		// space before x is compared.
		Assert.Equal(lastX, script == "MakingLineMouse" ? Camera.main.ScreenToWorldPoint(line.Last()).x : line.Last().x, 2);
	}

	[Fact]
	public void SketchPaintsTheStrokeIntoThePlane()
	{
		Play.Start("sketch");
		Play.Run(JoinAll);
		Assert.Equal(5, Play.Get<Sketch>("dots").myLine.Drawn().Count);
		Assert.True(Commands.Opaque((Texture2D)Play.Get<Renderer>("Plane").material.mainTexture) > 1000);
	}

	[Fact]
	public void HoldingTheButtonLeavesMarksThatDisablingClears()
	{
		Play.Start("draw");
		Play.Run("down -0.4 0", "move 0.8 0.3", "up");
		Transform marks = Play.Find("marks").transform;
		// The press and the move each leave one mark; the second sits at the move point with z of
		// -5.
		Assert.Equal(2, marks.childCount);
		Assert.Equal(new Vector3(0.8f, 0.3f, -5f), marks.GetChild(1).localPosition);
		Play.Run("disable camera");
		Assert.Equal(0, marks.childCount);
	}

	[Fact]
	public void TheRayTestLogsTheCollidersUnderThePointer()
	{
		Play.Start("draw");
		// A press at (-0.4, 0) logs both boxes under it; after release, moving over the same point
		// logs nothing.
		Assert.Equal(new[] { "boxA", "boxB" }, Play.Run("down -0.4 0"));
		Assert.Empty(Play.Run("up", "move -0.4 0"));
	}

	[Fact]
	public void TheTextSlidesOnAndStartsTheDotsOnce()
	{
		Play.Start("game");
		Play.Run("set controller gameId 6", "send controller startGameButtonPressed");
		// Cancels the game's own pending StartTheGame, so only the sliding text can start the
		// dots.
		Play.Get<Game5>("game6").CancelInvoke("StartTheGame");
		Play.Run("enable text", "wait 5");
		Assert.DoesNotContain("sound: dot appears", Play.Output);
		Assert.True(Play.WaitFor("sound: dot appears", 4f));
		Assert.True(Play.Find("text").transform.localPosition.x > 3.22f);
		Play.Run("wait 6");
		// Exactly five dot sounds in all show the dots were started once, not once per trigger.
		Assert.Equal(5, Play.Output.Count(l => l == "sound: dot appears"));
	}

	[Fact]
	public void TheTestMenuSwapsGameAndButton()
	{
		Play.Start("parts");
		Play.Run("send menu GameFinished");
		// GameFinished hides the test game and shows the restart button; restart reverses both.
		Assert.Equal(new[] { "restartButton" }, Active("testGame", "restartButton"));
		Play.Run("send menu restart");
		Assert.Equal(new[] { "testGame" }, Active("testGame", "restartButton"));
	}

	[Fact]
	public void TheMotionPartsMoveAsTheirCommentsSay()
	{
		Play.Start("parts");
		Play.Run("wait 1.2");
		Assert.InRange(Play.Find("sine").transform.localPosition.y, -0.2f, 0.2f);
		Assert.Equal(1.4f - 1.2f, Play.Find("movingtox").transform.localPosition.x, 1);
		Assert.Equal(0.5f - 0.12f, Play.Find("hover").transform.localPosition.y, 2);
		Assert.True(Play.Find("bubble").GetComponent<SineMovement>().enabled);
		Assert.Equal(1f, Play.Find("scaling").transform.localScale.x, 3);
		Assert.Equal("7", Play.Get<TextMesh>("number").text);
		// The timed object is gone by 1.2 s, so looking it up throws.
		Assert.Throws<System.ArgumentException>(() => Play.Find("timed"));
		// The survivor has been detached from its parent.
		Assert.Null(Play.Find("survivor").transform.parent);
		Play.Run("wait 2.3");
		Assert.Equal(1.4f - 0.4f, Play.Find("movingtox").transform.localPosition.x, 1);
		Assert.Equal(0.3f + 0.15f, Play.Find("hover").transform.localPosition.y, 2);
	}
}
