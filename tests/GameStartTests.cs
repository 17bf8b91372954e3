/*
 * Tests the way into a stage and back out of it. The loading popup's Play button stays off at
 * first and is on after a longer wait. Once the stage opens, the test checks its board, music,
 * banner ad and a PNG thumbnail written to the save folder. A released stage with no data plays
 * stage 0 instead. Back from an uncleared stage reports a retire and fades the music; from a
 * cleared stage it reports nothing.
 */
using System.IO;
using System.Linq;
using Xunit;

public class GameStartTests
{
	private const string Buttons = "press Canvas/Scroll/Content/StageSelectButton(Clone)";

	[Fact]
	public void AStageOpensOnTheLoadingScreenThenPlays()
	{
		using (var player = new Player()) {
			player.Save(10);
			// The first show comes 1.5 s after the confirm, while Play is still off; the second
			// comes 4 s later, when it must be on.
			string output = player.Play("tap 10 10", "wait 1.5", Buttons + "[3]/close", "press Canvas/Confirm/Yes", "wait 1.5", "show",
				"wait 4", "show", "press Canvas/Popup/Loading/Play", "wait 1", "show");
			string[][] shows = Player.Shows(output);
			string[] loading = shows[0];
			Assert.Contains("button: Canvas/Popup/Loading/Play off", loading);
			// The tip is the text after " = ", and it must be one of Define.TIPS.
			string tip = loading.Single(l => l.StartsWith("text: Canvas/Popup/Loading/Tips = ")).Split(" = ")[1];
			Assert.Contains(tip, Define.TIPS);
			Assert.Contains("button: Canvas/Popup/Loading/Play on", shows[1]);

			string[] game = Player.Screen(output);
			Assert.DoesNotContain(game, l => l.Contains("Loading"));
			Assert.Contains("text: Canvas/Menu/StageNo = 03", game);
			Assert.Contains("board: start (2, 5) StartDown", game);
			Assert.Contains("bgm: Game volume 1.00", game);
			// Only the output after the last Loading/Play press is searched, so the banner must be
			// shown after that press.
			Assert.Contains("ad: banner show", output.Substring(output.LastIndexOf("Loading/Play")));
			byte[] png = File.ReadAllBytes(Path.Combine(player.Data, "StageThumbnail", "Stage3.png"));
			// 137, 80, 78, 71 are the first four bytes of the PNG file signature.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		}
	}

	[Fact]
	public void AStageWithNoDataPlaysStageZero()
	{
		using (var player = new Player()) {
			// Save(20) releases stage 11, which then plays as stage 0 with its start at (3, 3) and
			// one part in panel 0.
			player.Save(20);
			string[] game = Player.Screen(player.Play(Player.Join(Player.Enter(11), "show")));
			Assert.Contains("text: Canvas/Menu/StageNo = 00", game);
			Assert.Contains("board: start (3, 3) StartRight", game);
			Assert.Contains("text: Canvas/Panel/Panel0/num = 1", game);
		}
	}

	[Fact]
	public void BackFromAnUnclearedStageReportsTheRetireAndFadesTheMusic()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play(Player.Join(Player.Enter(3), "press Canvas/Menu/Back", "wait 0.3", "show", "wait 1"));
			Assert.Contains("analytics: event Retire Stage3  1", output);
			string volume = Player.Shows(output)[0].Single(l => l.StartsWith("bgm:"));
			// 0.3 s after Back the game music must be partway faded: the regex takes a volume from
			// 0.1 up to 0.9-something, below the 1.00 it plays at.
			Assert.Matches(@"bgm: Game volume 0\.[1-9]", volume);
			Assert.Contains("scene: select", output.Substring(output.LastIndexOf("Retire")));

			// A cleared stage is left without it.
			player.Save(10, 3);
			// Save(10, 3) marks stage 3 cleared, so leaving it prints no Retire.
			Assert.DoesNotContain("Retire", player.Play(Player.Join(Player.Enter(3, "open"), "press Canvas/Menu/Back", "wait 1")));
		}
	}
}
