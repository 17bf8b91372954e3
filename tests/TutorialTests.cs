/*
 * Plays the first tutorial stage from a new save through to stage 2, and checks the explanation
 * popup on gimmick stages and its absence on a plain one. Tutorial messages are stepped through
 * with fixed wait-and-tap pairs, so the step counts must match the messages the game shows.
 */
using System.IO;
using System.Linq;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// One step through a tutorial message: wait three seconds for it, then tap to move on.
	/// </summary>
	private static readonly string[] NextMessage = { "wait 3", "tap 10 10" };

	private static string[] Messages(int count)
	{
		// Messages(3), for example, gives six commands: "wait 3" and "tap 10 10", three times
		// over.
		return Enumerable.Repeat(NextMessage, count).SelectMany(m => m).ToArray();
	}

	[Fact]
	public void StageOneIsPlayedFromItsFirstMessageToItsLast()
	{
		using (var player = new Player()) {
			// The Messages counts must match how many messages come before each action. Otherwise
			// a tap lands early and the screens checked below will not show messages 0, 3 and 17
			// of TextT1.
			string output = player.Play(Player.Join(
				"tap 960 540", "wait 3", "show",
				Messages(3), "wait 1", "press Canvas/Menu/Start",			//	the first run: no parts
				"wait 5", "show",
				Messages(5), "wait 1", "press Canvas/Panel/Panel0",		//	the arrow panel
				"wait 1", "tap " + Player.Cell(4, 4),
				Messages(3), "wait 1", "tap " + Player.Cell(3, 4),			//	its left arrow
				Messages(2), "wait 1", "press Canvas/Menu/Start",
				"wait 8", "show",
				Messages(4), "wait 3", "show",
				"tap 10 10", "wait 1", "show",
				"press Canvas/Popup/Clear/Next", "wait 1.5", "show"));
			string[][] shows = Player.Shows(output);
			Assert.Contains("text: Canvas/Popup/Tutorial/Text = " + TutorialMessage.TextT1[0], shows[0]);
			Assert.Contains("text: Canvas/Popup/Tutorial/Text = " + TutorialMessage.TextT1[3], shows[1]);

			Assert.Contains("popup: Clear", shows[2]);
			Assert.Contains("board: arrow (4, 4) ArrowLeft", shows[2]);
			Assert.Contains("text: Canvas/Popup/Tutorial/Text = " + TutorialMessage.TextT1[17], shows[3]);
			// Next stays off while the last tutorial message is up, and turns on after one more
			// tap.
			Assert.Contains("button: Canvas/Popup/Clear/Next off", shows[3]);
			Assert.Contains("button: Canvas/Popup/Clear/Next on", shows[4]);

			Assert.Contains("text: Canvas/Menu/StageNo = 02", shows[5]);
			// Stage 1's block starts at 256 + 16 = 272, and its first byte becomes 1 once the
			// stage is cleared.
			Assert.Equal(1, File.ReadAllBytes(player.SaveFile)[256 + 16]);
		}
	}

	[Fact]
	public void EachGimmickStageOpensItsExplanationAndItCloses()
	{
		using (var player = new Player()) {
			// Save(70) lets every gimmick stage's button be pressed from stage select.
			player.Save(70);
			// Each gimmick stage adds two shows, one with the explanation popup and one after
			// Close, and then goes back to the title. That is why stage i is checked in shows[2 *
			// i] and shows[2 * i + 1].
			var commands = Define.GimmickTutorialStageNo.SelectMany(n => new[] {
				"tap 10 10", "wait 1.5",
				string.Format("press Canvas/Scroll/Content/StageSelectButton(Clone)[{0}]/close", n),
				"press Canvas/Confirm/Yes", "wait 1.5", "show", "press Canvas/Popup/Gimmick/Close", "show",
				"press Canvas/Menu/Back", "wait 1", "press Canvas/Back", "wait 1",
			});
			string[][] shows = Player.Shows(player.Play(commands.ToArray()));
			for (int i = 0; i < Define.GimmickTutorialStageNo.Length; i++) {
				Assert.Contains(string.Format("text: Canvas/Menu/StageNo = {0:00}", Define.GimmickTutorialStageNo[i]), shows[2 * i]);
				Assert.Contains("popup: GimmickTutorial", shows[2 * i]);
				Assert.Contains("text: Canvas/Popup/Gimmick/Text = " + Define.GimmickTutorialText[i].Replace("\n", "\\n"), shows[2 * i]);
				Assert.Contains("image: Canvas/Popup/Gimmick/Image 1x1", shows[2 * i]);
				Assert.DoesNotContain("popup: GimmickTutorial", shows[2 * i + 1]);
			}
		}
	}

	[Fact]
	public void APlainStageHasNoExplanation()
	{
		using (var player = new Player()) {
			player.Save(10);
			Assert.DoesNotContain("popup: GimmickTutorial", Player.Screen(player.Play(Player.Join(Player.Enter(3), "show"))));
		}
	}
}
