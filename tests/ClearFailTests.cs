using System.IO;
using System.Linq;
using Xunit;

public class ClearFailTests
{
	[Fact]
	public void ReachingTheGoalOpensTheClearPopupSavesAndNextOpensTheNextStage()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play(Player.Join(Player.Enter(2), Player.Lay(1, 4, 2, "up"),
				"press Canvas/Menu/Start", "wait 6", "show", "press Canvas/Popup/Clear/Next", "wait 1", "show"));
			// Shows(output)[0] is the first show, taken with the Clear popup open; Screen(output)
			// further down is the last show, taken after Next.
			string[] clear = Player.Shows(output)[0];
			Assert.Contains("popup: Clear", clear);
			Assert.Contains("button: Canvas/Popup/Clear/Next on", clear);
			Assert.Matches(@"analytics: event Clear Stage2  \d+\n", output);
			Assert.Contains("analytics: event Game Stage2 Clear 1", output);
			Assert.Contains("ad: rectangle show Clear", output);
			Assert.Contains("ad: interstitial Default", output);
			// The save holds 256 config bytes, then 16 bytes per stage; offset 256 + 16 * 2 is
			// stage 2's first byte, its cleared flag. Save(10) left it 0, since Save marks only
			// stage 1 cleared unless told otherwise.
			Assert.Equal(1, File.ReadAllBytes(player.SaveFile)[256 + 16 * 2]);
			// After Next the menu shows stage 3, written with two digits.
			Assert.Contains("text: Canvas/Menu/StageNo = 03", Player.Screen(output));

			// A second clear of the same stage is not reported again; retry closes the popup.
			string again = player.Play(Player.Join(Player.Enter(2, "open"), Player.Lay(1, 4, 2, "up"),
				"press Canvas/Menu/Start", "wait 6", "press Canvas/Popup/Clear/Retry", "show"));
			Assert.DoesNotContain("analytics: event Clear", again);
			Assert.DoesNotContain("popup: Clear", Player.Screen(again));
			Assert.Contains("board: conveyor (4, 2) ConveyorUp", Player.Screen(again));

			string select = player.Play(Player.Join(Player.Enter(2, "open"), Player.Lay(1, 4, 2, "up"),
				"press Canvas/Menu/Start", "wait 6", "press Canvas/Popup/Clear/Select", "wait 1", "show"));
			Assert.Equal("scene: select", Player.Screen(select)[0]);
		}
	}

	[Fact]
	public void SevenClearsOfAGroupReleaseTheNextTenWithTheGroupsDialogs()
	{
		using (var player = new Player()) {
			// Save(10, 2, 3, 4, 5, 6) together with stage 1 gives six clears; clearing stage 7
			// makes the seventh, which must release stages 11 to 20.
			player.Save(10, 2, 3, 4, 5, 6);
			string output = player.Play(Player.Join(Player.Enter(7), Player.Lay(2, 4, 2), Player.Lay(2, 8, 5, null, false),
				"press Canvas/Menu/Start", "wait 7", "answer 0", "answer 0"));
			int review = output.IndexOf("device: review dialog");
			int release = output.IndexOf("device: dialog \"STAGE11～20が解放されました。\" [0: OK]");
			Assert.True(review >= 0 && release > review);
			Assert.Equal(2, output.Split("device: answer 0").Length - 1);
			byte[] data = File.ReadAllBytes(player.SaveFile);
			// Byte 1 of each 16-byte stage block is its released flag: stages 1 to 20 must read 1
			// and stage 21 must read 0.
			for (int i = 1; i <= 21; i++) Assert.Equal(i <= 20 ? 1 : 0, data[256 + 16 * i + 1]);
		}
	}

	[Fact]
	public void SixClearsReleaseNothing()
	{
		using (var player = new Player()) {
			// With stages 1 to 5 plus this clear of stage 7, only six stages are cleared.
			player.Save(10, 2, 3, 4, 5);
			string output = player.Play(Player.Join(Player.Enter(7), Player.Lay(2, 4, 2), Player.Lay(2, 8, 5, null, false),
				"press Canvas/Menu/Start", "wait 7", "show"));
			Assert.Contains("popup: Clear", Player.Screen(output));
			Assert.DoesNotContain("device:", output);
			Assert.Equal(0, File.ReadAllBytes(player.SaveFile)[256 + 16 * 11 + 1]);
		}
	}

	[Fact]
	public void FallingOffOpensTheFailedPopupWithItsAdAndRetryStopsTheRun()
	{
		using (var player = new Player()) {
			player.Save(10);
			// Stage 3 is started with no part laid, so the cube rolls off the board.
			string output = player.Play(Player.Join(Player.Enter(3), "press Canvas/Menu/Start", "wait 4", "show",
				"press Canvas/Popup/Failed/Retry", "show"));
			string[] failed = Player.Shows(output)[0];
			Assert.Contains("popup: Failed", failed);
			Assert.Contains("ad: ADG rectangle show Common", output);
			Assert.Contains("ad: interstitial Admob", output);
			// Replace turns a printed "-0.00)" into "0.00)", so a z of negative zero also matches.
			Assert.Contains("camera: (0.00, -0.50, 0.00) size 6.75", failed.Select(l => l.Replace("-0.00)", "0.00)")));

			string[] retried = Player.Screen(output);
			// After Retry no popup is left and the cube is gone.
			Assert.DoesNotContain(retried, l => l.StartsWith("popup:"));
			Assert.DoesNotContain(retried, l => l.StartsWith("cube:"));
			Assert.Contains("button: Canvas/Menu/Start on", retried);
		}
	}
}
