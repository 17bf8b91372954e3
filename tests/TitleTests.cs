/*
 * Starts at the title scene and checks where a tap leads for a new save and for one with stage 1
 * cleared. It also checks that returning from stage select still accepts taps, and covers the
 * review dialog, the open-all button and the sound toggle. The toggle writes its flag to byte 0 of
 * the save, and a later run reads it back.
 */
using System.IO;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TapOnANewSaveStartsTheTutorialStage()
	{
		using (var player = new Player()) {
			// With no Save call the run starts from a fresh save, so the tap goes straight into
			// the game at stage 01.
			string[] screen = Player.Screen(player.Play("tap 960 540", "wait 1", "show"));
			Assert.Equal("scene: game", screen[0]);
			Assert.Contains("text: Canvas/Menu/StageNo = 01", screen);
		}
	}

	[Fact]
	public void TapWithStageOneClearedOpensStageSelect()
	{
		using (var player = new Player()) {
			player.Save(10);
			Assert.Equal("scene: select", Player.Screen(player.Play("tap 960 540", "wait 1", "show"))[0]);
		}
	}

	[Fact]
	public void TitleFadesInAgainAfterStageSelectAndTakesTaps()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play("tap 10 10", "wait 1.5", "press Canvas/Back", "wait 1.5", "tap 10 10", "wait 1", "show");
			Assert.Equal("scene: select", Player.Screen(output)[0]);
		}
	}

	[Fact]
	public void ReviewButtonOpensTheReviewDialog()
	{
		using (var player = new Player()) {
			string output = player.Play("press Canvas/Review", "answer 1");
			Assert.Contains("device: review dialog \"" + Define.TEXT_REVIEW.Replace("\n", " ") + "\" [0: レビューで応援する] [1: 断る]", output);
			Assert.Contains("device: answer 1", output);
		}
	}

	[Fact]
	public void OpenAllStagesReleasesOneToSeventyInTheSave()
	{
		using (var player = new Player()) {
			player.Play("press Canvas/OpenAll");
			byte[] data = File.ReadAllBytes(player.SaveFile);
			// Byte 1 of each stage block is the released flag. Checking stages 0 and 71 as well
			// confirms the button sets only stages 1 to 70.
			for (int i = 0; i <= 71; i++) Assert.Equal(i >= 1 && i <= 70 ? 1 : 0, data[256 + 16 * i + 1]);
		}
	}

	[Fact]
	public void SoundToggleIsSavedAndMutesTheMusic()
	{
		using (var player = new Player()) {
			string[] off = Player.Screen(player.Play("wait 1", "press Canvas/SoundOn", "wait 0.5", "show"));
			Assert.Contains("button: Canvas/SoundOff on", off);
			Assert.Contains("bgm: Top volume 0.00", off);
			// Byte 0 of the save holds the sound setting: 0 after switching off, and 1 after
			// switching back on.
			Assert.Equal(0, File.ReadAllBytes(player.SaveFile)[0]);

			// After a restart the choice is read back; switching on brings the music back.
			Assert.Contains("button: Canvas/SoundOff on", Player.Screen(player.Play("wait 1", "show")));
			string[] on = Player.Screen(player.Play("wait 1", "press Canvas/SoundOff", "wait 0.5", "show"));
			Assert.Contains("button: Canvas/SoundOn on", on);
			Assert.Contains("bgm: Top volume 1.00", on);
			Assert.Equal(1, File.ReadAllBytes(player.SaveFile)[0]);
		}
	}
}
