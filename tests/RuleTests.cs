/*
 * Checks the rules the game rests on, driving the controller both by direct calls and through Play
 * commands. Round order is checked across twenty Random seeds by calling selectTheGame repeatedly
 * and grouping the ids with BlockOf. Other tests set controller or game fields before starting a
 * game, so that its block, gap count or end state is known, then check props, the purchase alert,
 * balloon and number answers, dot order, the line scripts' stop rules, tutorial bounds and MathX's
 * random lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the games rest on: game order, the purchase gate, the games' checks.</summary>
public class RuleTests
{
	/// <summary>
	/// Maps a game id to its block: ids 0 and 1 to block 1, 2 to block 2, 3 to 5 to block 3, 6 to
	/// block 4, 7 to 9 to block 5. Id 10 has no entry and would throw, so callers skip it.
	/// </summary>
	static int BlockOf(int gameId) { return new[] { 1, 1, 2, 3, 3, 3, 4, 5, 5, 5 }[gameId]; }

	[Fact]
	public void EachRoundPlaysEveryBlockInTurnThenTheRewardGame()
	{
		for (int seed = 1; seed <= 20; seed++)
		{
			Play.Start("game", seed: seed);
			controller c = Play.Get<controller>("controller");
			// The launch pick plus 21 more makes 22 ids: a round at indexes 0 to 9, the reward
			// game 10 at index 10, and a second round at 11 to 20.
			var ids = new List<int> { c.gameId };
			var trans = new List<bool> { c.runtrans };
			for (int i = 0; i < 21; i++)
			{
				c.selectTheGame();
				ids.Add(c.gameId);
				trans.Add(c.runtrans);
			}
			Assert.Equal(10, ids[10]);
			Assert.True(trans[10]);
			int lastOfRound = 0;
			foreach (int start in new[] { 0, 11 })
			{
				var blocks = new List<int>();
				var sizes = new SortedDictionary<int, int>();
				for (int i = start; i < start + 10; i++)
				{
					int block = BlockOf(ids[i]);
					// A block is recorded each time a run of it starts, so a block split into two
					// runs shows up twice.
					if (i == start || BlockOf(ids[i - 1]) != block) blocks.Add(block);
					sizes[block] = sizes.GetValueOrDefault(block) + 1;
					// runtrans must be true on exactly the last game of each block run;
					// short-circuit keeps ids[i + 1] unread on a round's last game, so id 10 never
					// reaches BlockOf.
					Assert.Equal(i == start + 9 || BlockOf(ids[i + 1]) != block, trans[i]);
				}
				// Each of the five blocks appears as one unbroken run per round.
				Assert.Equal(new[] { 1, 2, 3, 4, 5 }, blocks.OrderBy(b => b));
				// Sizes sorted by block: two games in block 1, one in 2, three in 3, one in 4,
				// three in 5.
				Assert.Equal(new[] { 2, 1, 3, 1, 3 }, sizes.Values);
				// Only the first round must begin with block 1; in the second round lastOfRound is
				// non-zero and the right side is false.
				Assert.Equal(start == 0, blocks[0] == 1 && lastOfRound == 0);
				// A round may not open with the block that closed the round before.
				Assert.NotEqual(lastOfRound, blocks[0]);
				lastOfRound = blocks[4];
			}
			// Block one plays 0, 1 in the first round and 1, 0 in the second.
			Assert.Equal(new[] { 0, 1, 1, 0 }, ids.Where(id => id < 2).Take(4));
			// Block three, first played 3, 4, 5, comes in the second round rotated to 4, 5, 3.
			Assert.Equal(new[] { 4, 5, 3 }, ids.GetRange(11, 10).Where(id => BlockOf(id) == 3));
		}
	}

	[Fact]
	public void ShiftTheArrayRotatesLeftByOne()
	{
		Play.Start("game");
		int[] block = { 3, 4, 5 };
		Play.Get<controller>("controller").ShiftTheArray(block);
		// The array is rotated in place: the first element moves to the end.
		Assert.Equal(new[] { 4, 5, 3 }, block);
	}

	[Theory]
	[InlineData(3, "board", new[] { 3, 4, 5 })]
	[InlineData(5, "mermaid", new[] { 8, 9, 7 })]
	public void BoardAndMermaidAreHiddenWhenTheirBlockEnds(int block, string prop, int[] order)
	{
		Play.Start("game");
		controller c = Play.Get<controller>("controller");
		// Sets the block-five order, the last block and the num list so the next pick plays the
		// given block in the given order.
		c.block5Array = new[] { 8, 9, 7 };
		c.lastBlock = block;
		c.num = new List<int> { 2 };
		c.selectTheGame();
		Play.Run("send controller startGameButtonPressed");
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(order[i], c.gameId);
			// The board stays up for all three games of block 3; the mermaid appears only on the
			// third game of block 5.
			Assert.Equal(i == 2 || block == 3, Play.Find(prop).activeSelf);
			Play.Run("send controller GameEnd", "wait 0.6");
		}
		Assert.False(Play.Find(prop).activeSelf);
	}

	[Fact]
	public void PurchasedPlaysWithoutAFirstRunAndRefusedShowsTheAlertOnly()
	{
		Play.Start("game");
		Play.Run("send controller ResetGameData");
		List<string> said = Play.Run("send controller startGameButtonPressed");
		// Without Purchase, Play only raises the alert and the menu stays up.
		Assert.Contains(said, l => l.StartsWith("alert: Try the Full Game?"));
		Assert.True(Play.Find("mainMenu").activeSelf);
		Assert.False(Play.Find("game0").activeSelf);
		PlayerPrefs.SetInt("Purchase", 1);
		Play.Run("send controller startGameButtonPressed");
		Assert.True(Play.Find("game0").activeSelf);
	}

	[Fact]
	public void AWrongBalloonOnlyPulsesAndNoPopsEndsWithoutTheCount()
	{
		Play.Start("game");
		Play.Run("set controller gameId 2", "send controller startGameButtonPressed");
		game2 game = Play.Get<game2>("game2");
		scalingGame2 wrong = null;
		// Waits for a balloon that is not the right one, has an iTween running and can be tapped.
		Assert.True(Play.Until(() => (wrong = game.GetComponentsInChildren<scalingGame2>().FirstOrDefault(b => !b.rightOne && b.GetComponent<iTween>() != null && b.transform.FindChild("ballon").GetComponent<Collider2D>().enabled)) != null, 20f));
		Vector3 scale = wrong.transform.localScale;
		Assert.Equal(new[] { "sound: bubble wrong" }, Play.Run(Play.At("down", wrong.transform.position), "up"));
		Assert.True(wrong != null);
		// A wrong tap only says the wrong sound; the balloon stays and grows past 1.3 times its
		// scale.
		Assert.True(wrong.transform.localScale.x > scale.x * 1.3f);
		Assert.Equal(0, game.bubblepoped);
		Assert.True(Play.WaitFor("sound: applause", 120f));
		// With nothing popped the game still ends with applause but says no count.
		Assert.DoesNotContain(Play.Output, l => l.StartsWith("sound: you popped"));
	}

	[Fact]
	public void TheGapCountCyclesOneTwoThree()
	{
		Play.Start("game");
		Game4 game = Play.Get<Game4>("game5");
		// Four plays in a row expect 1, 2, 3, then 1 gaps, with as many boxes and as many right
		// numbers among the objects after the first five.
		foreach (int gaps in new[] { 1, 2, 3, 1 })
		{
			Play.Run("set controller gameId 5", "send controller startGameButtonPressed");
			Assert.Equal(gaps, game.numbersRequired);
			Assert.Equal(gaps, game.boxParent.childCount);
			Assert.Equal(gaps, game.activeGameObjects.Skip(5).Count(t => t.transform.GetChild(0).GetComponent<DragingNumberGame4>().rightAnswer));
			// Going Home between plays makes each start a fresh run of the game.
			Play.Run("send controller HomeButtonPressed");
		}
	}

	[Fact]
	public void AWrongNumberOrAMissedBoxSendsTheNumberBack()
	{
		Play.Start("game", seed: 3);
		Play.Run("set controller gameId 5", "send controller startGameButtonPressed", "wait 14");
		Game4 game = Play.Get<Game4>("game5");
		Transform box = game.boxParent.GetChild(0);
		foreach (DragingNumberGame4 number in game.GetComponentsInChildren<DragingNumberGame4>())
		{
			Vector3 start = number.transform.position;
			// Right numbers are dropped half a unit off the box in x and y, wrong ones right on
			// it; every drop must send the number back to where it started.
			Play.Drag(start, number.rightAnswer ? box.position + new Vector3(0.5f, 0.5f, 0f) : box.position);
			Assert.Equal(start, number.transform.position);
			Assert.True(number.isdragging);
			Play.Run("wait 1");
		}
		Assert.Equal(0, game.rightAnswerCount);
		// No answer is counted, and try again is said three times in all.
		Assert.Equal(3, Play.Output.Count(l => l == "sound: try again"));
	}

	[Fact]
	public void OnlyTheNextDotAdvancesTheLine()
	{
		Play.Start("game");
		Play.Run("set controller gameId 6", "send controller startGameButtonPressed", "wait 12.5");
		Game5 game = Play.Get<Game5>("game6");
		// Pressing on the first dot and passing later dots leaves index at 0; only the dot after
		// it advances.
		Play.Run("down -0.9 0.3", "move 0.4 0.5", "move 0.8 -0.1");
		Assert.Equal(0, game.index);
		Play.Run("move -0.3 0.6");
		Assert.Equal(1, game.index);
		Assert.Equal("3", game.next.name);
	}

	[Theory]
	[InlineData("move 0.4 0.5")]
	[InlineData("move -0.3 0.6", "move -0.9 0.3")]
	[InlineData("move 0 -0.85")]
	public void LinesDrawingEndsTheStrokeOnAFrameASkippedOrAnEarlierDot(params string[] moves)
	{
		Play.Start("dots", "linesdrawing");
		linesdrawing lines = Play.Get<linesdrawing>("camera");
		Play.Run("down -0.9 0.3");
		Assert.True(lines.run);
		Play.Run(moves);
		Assert.False(lines.run);
		// index counts dots joined after the first, so only the case that reaches (-0.3, 0.6)
		// before going back ends at 1.
		Assert.Equal(moves.Length - 1, lines.index);
	}

	[Theory]
	[InlineData(true, "move 0.8 -0.1")]
	[InlineData(false, "move 0 -0.4")]
	[InlineData(false, "move -0.3 0.6", "move -0.9 0.3")]
	[InlineData(false, "move 0 -0.85")]
	public void MakingLineMouseLetsPointOneReachUpToFourAndBlocksTheRest(bool drawing, params string[] moves)
	{
		Play.Start("dots", "MakingLineMouse");
		MakingLineMouse lines = Play.Get<MakingLineMouse>("lines");
		// The small move after the press starts drawing.
		Play.Run("down -0.9 0.3", "move -0.85 0.3");
		Assert.True(lines.canDraw);
		Play.Run(moves);
		Assert.Equal(drawing, lines.canDraw);
	}

	[Fact]
	public void TutorialNextStopsAfterTenAndBackFromOneStartsTheGame()
	{
		Play.Start("game");
		Play.Run("send controller RunTutorial", "wait 1.5", "set tutorial TotalNumber 9", "send tutorial NextButtonPressed", "wait 3");
		Assert.False(Play.Find("next").activeSelf);
		Assert.Empty(Play.Run("send tutorial NextButtonPressed", "wait 1").Where(l => l.StartsWith("sound: number")));
		// After ten, Next says no number and TotalNumber stops at 11.
		Assert.Equal(11, Play.Get<Tutorial>("tutorial").TotalNumber);
		Play.Run("set tutorial TotalNumber 1", "send tutorial backButtonPressed");
		// Back with TotalNumber at 1 closes the tutorial and starts game0.
		Assert.False(Play.Find("tutorial").activeSelf);
		Assert.True(Play.Find("game0").activeSelf);
	}

	[Fact]
	public void MathXGivesDistinctNumbersInRangeWithoutTheExcluded()
	{
		// A fixed seed makes the fifty draws repeat.
		Random.InitState(7);
		for (int i = 0; i < 50; i++)
		{
			List<int> list = MathX.GenrateTheRandomList(3, 5, 4);
			Assert.Equal(4, list.Distinct().Count());
			// (3, 5, 4) gives four distinct values from the five in 3 to 7.
			Assert.All(list, n => Assert.InRange(n, 3, 7));
			var exclude = new List<int> { 2, 5, 9 };
			// 0 to 10 holds eleven values; without 2, 5 and 9 eight remain, so eight distinct
			// draws must use all of them.
			List<int> others = MathX.GenrateTheRandomListWithoutTheRequiredNumbers(10, 8, exclude);
			Assert.Equal(8, others.Distinct().Count());
			Assert.All(others, n => Assert.InRange(n, 0, 10));
			Assert.Empty(others.Intersect(exclude));
		}
		// Asking for all five values of 1 to 5 must give each exactly once.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, MathX.GenrateTheRandomList(1, 5, 5).OrderBy(n => n));
	}
}
