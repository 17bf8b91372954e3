using System.Linq;
using Xunit;

public class PartsTests
{
	// Stage 5: one arrow in stock, start (8, 2) rolling left, goal (5, 6), no part on (4, 2).

	[Fact]
	public void PickedPartIsLaidTurnedAndTakenBack()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play(Player.Join(Player.Enter(5),
				"press Canvas/Panel/Panel0", "tap " + Player.Cell(5, 2), "show",
				"tap " + Player.Cell(5, 3), "show",
				"tap " + Player.Cell(5, 2), "show"));
			string[][] shows = Player.Shows(output);

			// Picked and put on a cell, it waits for its direction.
			Assert.Contains("image: Canvas/Panel/Panel0/cursor", shows[0]);
			Assert.Contains("board: arrow (5, 2) Normal", shows[0]);

			// The up arrow lays it: the stock is used up and the panel dimmed.
			Assert.Contains("board: arrow (5, 2) ArrowUp", shows[1]);
			Assert.DoesNotContain(shows[1], l => l.StartsWith("text: Canvas/Panel/Panel0/num"));
			Assert.Contains("image: Canvas/Panel/Panel0/mesh dimmed", shows[1]);

			// A tap on it takes it back and the stock returns.
			Assert.DoesNotContain(shows[2], l => l.StartsWith("board: arrow"));
			Assert.Contains("text: Canvas/Panel/Panel0/num = 1", shows[2]);
		}
	}

	[Fact]
	public void ACellThatTakesNoPartRefusesIt()
	{
		using (var player = new Player()) {
			player.Save(10);
			string[] screen = Player.Screen(player.Play(Player.Join(Player.Enter(5),
				"press Canvas/Panel/Panel0", "tap " + Player.Cell(4, 2), "tap " + Player.Cell(5, 6), "tap " + Player.Cell(0, 0), "show")));
			Assert.DoesNotContain(screen, l => l.StartsWith("board: arrow"));
			Assert.Contains("text: Canvas/Panel/Panel0/num = 1", screen);
		}
	}

	[Fact]
	public void PressingThePickedPanelAgainCancels()
	{
		using (var player = new Player()) {
			player.Save(10);
			string[] screen = Player.Screen(player.Play(Player.Join(Player.Enter(5),
				"press Canvas/Panel/Panel0", "press Canvas/Panel/Panel0", "tap " + Player.Cell(5, 2), "show")));
			Assert.DoesNotContain("image: Canvas/Panel/Panel0/cursor", screen);
			Assert.DoesNotContain(screen, l => l.StartsWith("board: arrow"));
		}
	}

	[Fact]
	public void ResetClearsTheLaidParts()
	{
		using (var player = new Player()) {
			player.Save(10);
			string[] screen = Player.Screen(player.Play(Player.Join(Player.Enter(5),
				Player.Lay(0, 5, 2, "up"), "press Canvas/Menu/Reset", "show")));
			Assert.DoesNotContain(screen, l => l.StartsWith("board: arrow"));
			Assert.Contains("text: Canvas/Panel/Panel0/num = 1", screen);
			Assert.Contains("board: start (8, 2) StartLeft", screen);
		}
	}

	[Fact]
	public void StockCountsEveryLaidPartAndAnEmptyPanelCannotBePicked()
	{
		using (var player = new Player()) {
			player.Save(10);
			// Stage 6 has two arrows: after the first the same panel stays picked, after the second
			// it is empty and a third tap lays nothing.
			string[] screen = Player.Screen(player.Play(Player.Join(Player.Enter(6),
				Player.Lay(0, 3, 8, "down"), Player.Lay(0, 3, 6, "right", false),
				"press Canvas/Panel/Panel0", "tap " + Player.Cell(4, 6), "tap " + Player.Cell(4, 7), "show")));
			Assert.Equal(2, screen.Count(l => l.StartsWith("board: arrow")));
			Assert.Contains("board: arrow (3, 8) ArrowDown", screen);
			Assert.Contains("board: arrow (3, 6) ArrowRight", screen);
			Assert.DoesNotContain("image: Canvas/Panel/Panel0/cursor", screen);
		}
	}
}
