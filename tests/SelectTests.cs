/*
 * Drives the game through a Player and checks the stage select screen against the text lines its
 * "show" command prints. Each test first writes a save, then taps the title and waits 1.5 seconds
 * to reach stage select. It then presses or swipes stage buttons and checks the buttons, the lock
 * messages and the confirm popup that appear.
 */
using System.Linq;
using Xunit;

public class SelectTests
{
	/// <summary>
	/// Path prefix of the cloned stage buttons. The bracketed index added to it matches the stage
	/// number the button shows, as the [2] and [20] checks read "02" and "20".
	/// </summary>
	private const string Buttons = "Canvas/Scroll/Content/StageSelectButton(Clone)";

	[Fact]
	public void StageSelectShowsSeventyButtonsWithTheSavesStatesAndLocks()
	{
		using (var player = new Player()) {
			player.Save(20, 2);
			string[] screen = Player.Screen(player.Play("tap 10 10", "wait 1.5", "show"));
			Assert.Equal(70, screen.Count(l => l.StartsWith("button: " + Buttons)));
			Assert.Contains("text: " + Buttons + "[2]/open/Text = 02", screen);	//	cleared
			Assert.Contains("text: " + Buttons + "[20]/close/Text = 20", screen);	//	released
			Assert.DoesNotContain(screen, l => l.StartsWith("text: " + Buttons + "[21]"));	//	locked
			// Stages 21 to 70 are locked, which is 50 stages, and one lock message covers ten
			// stages, giving 5; the first, [1], reads 21 to 30.
			Assert.Equal(5, screen.Count(l => l.Contains("StageSelectLockMessage")));	//	rows 21..70
			Assert.Contains("text: Canvas/Scroll/Content/StageSelectLockMessage(Clone)[1]/Text = STAGE21～30 LOCK", screen);
		}
	}

	[Fact]
	public void ConfirmPopupOpensTheStageOrCloses()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play("tap 10 10", "wait 1.5", "press " + Buttons + "[5]/close", "show",
				"press Canvas/Confirm/Close", "show");
			// Shows splits the output at each "show" command, so [0] is the screen with the popup
			// open, while Screen gives the last one, after Close.
			string[] open = Player.Shows(output)[0];
			Assert.Contains("popup: SelectPopup", open);
			Assert.Contains("text: Canvas/Confirm/Message = STAGE05に挑戦しますか？", open);
			Assert.DoesNotContain("popup: SelectPopup", Player.Screen(output));

			// Each Play starts again from the title, so this run taps and waits again before
			// choosing stage 5 and pressing Yes.
			string[] game = Player.Screen(player.Play("tap 10 10", "wait 1.5", "press " + Buttons + "[5]/close", "press Canvas/Confirm/Yes", "wait 1", "show"));
			Assert.Equal("scene: game", game[0]);
			Assert.Contains("text: Canvas/Menu/StageNo = 05", game);
		}
	}

	[Fact]
	public void LockedStageButtonDoesNothing()
	{
		using (var player = new Player()) {
			player.Save(10);
			string[] screen = Player.Screen(player.Play("tap 10 10", "wait 1.5", "press " + Buttons + "[11]/close", "show"));
			Assert.DoesNotContain("popup: SelectPopup", screen);
		}
	}

	[Fact]
	public void BackGoesToTheTitleAndReviewOpensTheStorePage()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play("tap 10 10", "wait 1.5", "press Canvas/Review", "press Canvas/Back", "wait 1");
			Assert.Contains("device: review page YOUR_APPLE_APP_ID", output);
			Assert.Contains("analytics: event Review Button  0", output);
			// Cutting the output at the last session-start entry and checking what comes just
			// before it confirms the title scene loaded after Back.
			Assert.EndsWith("scene: top", output.Substring(0, output.LastIndexOf("analytics: session start")).Trim());
		}
	}

	[Fact]
	public void AShortSwipeOnAButtonIsATapAndALongOneIsNot()
	{
		using (var player = new Player()) {
			player.Save(10);
			// A 30-unit swipe on stage 3 still counts as a press and opens the confirm popup; a
			// 300-unit swipe in a fresh run does not.
			string[] shortSwipe = Player.Screen(player.Play("tap 10 10", "wait 1.5", "swipe " + Buttons + "[3]/close 0 30", "show"));
			Assert.Contains("text: Canvas/Confirm/Message = STAGE03に挑戦しますか？", shortSwipe);
			string[] longSwipe = Player.Screen(player.Play("tap 10 10", "wait 1.5", "swipe " + Buttons + "[3]/close 0 300", "show"));
			Assert.DoesNotContain("popup: SelectPopup", longSwipe);
		}
	}
}
