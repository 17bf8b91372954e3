/*
 * Plays stages with parts laid, presses Start and reads the screen after a set wait, to check how
 * the cube rolls and what each gimmick does to it. Run writes a save with 70 stages released, so
 * that any stage in the tables can be entered, and returns only the last show. The theory pairs
 * each stage with the parts to lay and the start of one line its clear screen must contain. The
 * facts check start and stop, the switch, the falling floor, the stamp and bomb rules, and a warp
 * with no partner.
 */
using System.Linq;
using Xunit;

public class RunTests
{
	/// <summary>
	/// The run lasts seconds (10 by default) before the show; the player process and its save
	/// folder are thrown away on return.
	/// </summary>
	private static string[] Run(int stage, string[] lay, double seconds = 10)
	{
		using (var player = new Player()) {
			player.Save(70);
			return Player.Screen(player.Play(Player.Join(Player.Enter(stage), lay, "press Canvas/Menu/Start", "wait " + seconds, "show")));
		}
	}

	[Fact]
	public void StartDropsTheCubeOnTheStartTileItRollsAndStopPutsThePartsBack()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play(Player.Join(Player.Enter(3), Player.Lay(0, 2, 3, "right"),
				"press Canvas/Menu/Start", "wait 0.5", "show", "wait 1.9", "show", "press Canvas/Menu/Stop", "wait 0.1", "show"));
			string[][] shows = Player.Shows(output);
			// Stage 3 starts at (2, 5); the cube prints as (x, height, board y), so 0.5 s after
			// Start it reads (2.00, 0.00, 5.00).
			Assert.Contains("cube: (2.00, 0.00, 5.00)", shows[0]);
			// Rolled down two cells, turned right on the arrow and rolled on.
			float[] cube = Player.Cube(shows[1]);
			// 2.4 s in, the cube has rolled from board y 5 down to 3, where the arrow at (2, 3)
			// turned it right. So x lies between 4 and 5, and z stays 3.
			Assert.InRange(cube[0], 4f, 5f);
			Assert.Equal(3f, cube[2]);
			Assert.Contains("image: Canvas/Panel/Panel0/mesh dimmed", shows[1]);
			Assert.Contains("button: Canvas/Menu/Stop on", shows[1]);

			// Stop removes the cube but keeps the laid arrow, and the panel's stock stays used.
			Assert.DoesNotContain(shows[2], l => l.StartsWith("cube:"));
			Assert.Contains("board: arrow (2, 3) ArrowRight", shows[2]);
			Assert.DoesNotContain(shows[2], l => l.StartsWith("text: Canvas/Panel/Panel0/num"));
			Assert.Contains("button: Canvas/Menu/Start on", shows[2]);
		}
	}

	/// <summary>
	/// Lay(panel, x, y, dir) picks a panel, taps the cell, then taps the neighbour in dir. Stage 7
	/// lays two parts from panel 2, and the second is laid without picking the panel again.
	/// </summary>
	public static TheoryData<int, string[], string> Gimmicks = new TheoryData<int, string[], string> {
		{ 2, Player.Lay(1, 4, 2, "up"), "cube: (7.00, 0.00, 3.00)" },
		{ 4, Player.Lay(3, 2, 4), "cube: (5.00, 0.00, 4.00)" },
		{ 7, Player.Join(Player.Lay(2, 4, 2), Player.Lay(2, 8, 5, null, false)), "cube: (10.00, 0.00, 5.00)" },
		{ 9, Player.Lay(0, 5, 2, "up"), "board: switch (4, 2) Switch" },
		{ 10, Player.Lay(0, 2, 4, "right"), "board: fall (2, 4) Fall" },
		{ 35, Player.Lay(4, 2, 3, "right"), "cube: ghost" },
		{ 47, Player.Lay(1, 5, 3, "up"), "cube: (5.00, 0.00, 6.00)" },
	};

	[Theory]
	[MemberData(nameof(Gimmicks))]
	public void EachGimmickCarriesTheCubeToTheGoal(int stage, string[] lay, string seen)
	{
		string[] screen = Run(stage, lay);
		Assert.Contains("popup: Clear", screen);
		Assert.Contains(screen, l => l.StartsWith(seen));
	}

	[Fact]
	public void SwitchMakesTheTransparentFloorSolid()
	{
		// Past the switch, on and over the floor that was transparent.
		string[] screen = Run(9, Player.Lay(0, 5, 2, "up"), 3);
		Assert.DoesNotContain(screen, l => l.StartsWith("board: transparent"));
		float[] cube = Player.Cube(screen);
		Assert.Equal(5f, cube[0]);
		Assert.InRange(cube[1], 0f, 1f);
		Assert.InRange(cube[2], 4.5f, 6f);
	}

	[Fact]
	public void FallingFloorDropsBehindTheCubeAndAPartOnItTakesTheFallOnce()
	{
		string[] screen = Run(10, Player.Lay(0, 2, 4, "right"), 3);
		// The floor at (3, 4), already passed, has dropped to None. (2, 4), where the arrow lay,
		// still reads Fall, and no arrow is left on it.
		Assert.Contains("board: fall (3, 4) None", screen);
		Assert.Contains("board: fall (2, 4) Fall", screen);
		Assert.DoesNotContain(screen, l => l.StartsWith("board: arrow"));
	}

	[Fact]
	public void StampRuleAllSixFacesBeforeTheGoalCounts()
	{
		// Panel 5 lays six parts at (2, 2) to (2, 5), (3, 6) and (5, 6), and the arrow at (2, 6)
		// turns the cube right; the run gets 14 s.
		string[] stamps = Player.Join(Player.Lay(5, 2, 2), Player.Lay(5, 2, 3, null, false), Player.Lay(5, 2, 4, null, false),
			Player.Lay(5, 2, 5, null, false), Player.Lay(0, 2, 6, "right"), Player.Lay(5, 3, 6), Player.Lay(5, 5, 6, null, false));
		Assert.Contains("popup: Clear", Run(41, stamps, 14));

		// Without stamps the goal is rolled over and the cube falls.
		string[] screen = Run(41, Player.Lay(0, 2, 6, "right"), 8);
		Assert.Contains("popup: Failed", screen);
		Assert.DoesNotContain("popup: Clear", screen);
	}

	[Fact]
	public void BombRuleTheBombFaceOnAGimmickFails()
	{
		// Rolled straight, the bomb face lands on the goal; the cube is gone.
		string[] screen = Run(47, new string[0], 4);
		Assert.Contains("popup: Failed", screen);
		Assert.DoesNotContain(screen, l => l.StartsWith("cube:"));
	}

	[Fact]
	public void WarpWithNoPartnerFails()
	{
		// Only the first of stage 7's two panel 2 parts is laid, and the cube ends its run stopped
		// on that cell at (4, 2).
		string[] screen = Run(7, Player.Lay(2, 4, 2), 4);
		Assert.Contains("popup: Failed", screen);
		Assert.Contains("cube: (4.00, 0.00, 2.00)", screen);
	}
}
