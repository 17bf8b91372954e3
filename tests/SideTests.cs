/*
 * Enters stages from a save and checks the in-game side features against the lines printed by show
 * and by the device, Android, analytics and bgm hooks. The features are the hint popup with its
 * video and share unlock, screenshot and clear-popup sharing, camera drag, pinch and shake, push
 * handling and the SaveManager inspector buttons. Save-file checks read the per-stage blocks of 16
 * bytes that start at byte 256.
 */
using System.IO;
using System.Linq;
using Xunit;

public class SideTests
{
	[Fact]
	public void WatchingTheVideoPausesTheMusicAndOpensTheHintImage()
	{
		using (var player = new Player()) {
			player.Save(10);
			// The video is watched twice, with the hint closed and reopened in between. Each watch
			// is followed by a show after 1 second and another after 3 more, which together with
			// the first show gives five screens.
			string output = player.Play(Player.Join(Player.Enter(3), "press Canvas/Menu/Hint", "show",
				"press Canvas/Popup/HintVideo/Video", "wait 1", "show", "wait 3", "show",
				"press Canvas/Popup/Hint/Close", "press Canvas/Menu/Hint", "press Canvas/Popup/HintVideo/Video", "wait 1", "show", "wait 3", "show"));
			string[][] shows = Player.Shows(output);
			Assert.Contains("popup: HintVideo", shows[0]);
			// Screen lines print a newline as a backslash and an n, so the expected message is
			// escaped the same way.
			Assert.Contains("text: Canvas/Popup/HintVideo/Message = " + Define.HINT_MESSAGE_SHARE.Replace("\n", "\\n"), shows[0]);
			// While the video plays, the game music is paused and the hint is not open yet; by the
			// next show the hint is open and the volume is back at 1.00.
			Assert.Contains(shows[1], l => l.StartsWith("bgm: Game paused"));
			Assert.DoesNotContain("popup: Hint", shows[1]);
			Assert.Contains("popup: Hint", shows[2]);
			Assert.Contains("image: Canvas/Popup/Hint/Image 1920x1080", shows[2]);
			Assert.Contains("bgm: Game volume 1.00", shows[2]);
			Assert.Contains("analytics: event Hint Stage3 Video 0", output);

			// A second watch waits for a new video to load and be watched before the hint opens.
			Assert.Contains(shows[3], l => l.StartsWith("bgm: Game paused"));
			Assert.DoesNotContain("popup: Hint", shows[3]);
			Assert.Contains("popup: Hint", shows[4]);
		}
	}

	[Fact]
	public void SharingUnlocksTheHintForGood()
	{
		using (var player = new Player()) {
			player.Save(10);
			string[] hint = Player.Screen(player.Play(Player.Join(Player.Enter(3), "press Canvas/Menu/Hint", "press Canvas/Popup/HintVideo/Share/Line", "show")));
			Assert.Contains("popup: Hint", hint);
			// Stage 3's block starts at 256 + 16 * 3 = 304, and its third byte becomes 1 once
			// sharing unlocks the hint.
			Assert.Equal(1, File.ReadAllBytes(player.SaveFile)[256 + 16 * 3 + 2]);

			// Once unlocked, only the video is offered.
			string[] again = Player.Screen(player.Play(Player.Join(Player.Enter(3), "press Canvas/Menu/Hint", "show")));
			Assert.Contains("text: Canvas/Popup/HintVideo/Message = " + Define.HINT_MESSAGE.Replace("\n", "\\n"), again);
			Assert.Contains("button: Canvas/Popup/HintVideo/Share/Line off", again);
			Assert.Contains("button: Canvas/Popup/HintVideo/Video on", again);
		}
	}

	[Fact]
	public void ScreenshotIsWrittenShownAndShared()
	{
		using (var player = new Player()) {
			player.Save(10);
			string output = player.Play(Player.Join(Player.Enter(3), "press Canvas/Menu/ScreenShot", "show",
				"press Canvas/Popup/ScreenShot/Twitter", "press Canvas/Popup/ScreenShot/Line", "press Canvas/Popup/ScreenShot/Instagram",
				"press Canvas/Popup/ScreenShot/Save", "press Canvas/Popup/ScreenShot/Close", "show"));
			// The screenshot goes to ss.png in the player's data folder, and the same path is what
			// the LINE, Instagram and save lines report.
			string file = Path.Combine(player.Data, "ss.png");
			byte[] png = File.ReadAllBytes(file);
			// The first eight bytes are the PNG signature. Bytes 16 to 23 hold the header's
			// big-endian width and height: 7 * 256 + 128 and 4 * 256 + 56.
			Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
			Assert.Equal(new byte[] { 0, 0, 7, 128, 0, 0, 4, 56 }, png.Skip(16).Take(8));	//	1920 x 1080
			string[][] shows = Player.Shows(output);
			Assert.Contains("popup: ScreenShot", shows[0]);
			Assert.Contains("image: Canvas/Popup/ScreenShot/Image 1920x1080", shows[0]);
			// Twitter sharing goes through an Android intent whose text is the Twitter comment
			// filled with the stage phrase. LINE and Instagram are given the file path instead.
			Assert.Contains("android: android.content.Intent.putExtra(android.intent.extra.TEXT, " + string.Format(Define.SHARE_TWITTER_COMMENT, "のステージSTAGE3") + ")", output);
			Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", output);
			Assert.Contains("device: LINE \"" + Define.SHARE_LINE_COMMENT + "\" " + file, output);
			// The device line prints the Instagram comment on one line, so its newlines become
			// spaces.
			Assert.Contains("device: Instagram \"" + Define.SHARE_INSTAGRAM_COMMENT.Replace("\n", " ") + "\" " + file, output);
			Assert.Contains("device: save image " + file + " (" + png.Length + " bytes)", output);
			Assert.DoesNotContain("popup: ScreenShot", shows[1]);
		}
	}

	[Fact]
	public void ClearAndHintPopupsShareTheStageWithItsThumbnail()
	{
		using (var player = new Player()) {
			player.Save(10);
			// Enters stage 2, runs it with the layout from Player.Lay and waits six seconds, so
			// the clear popup's share buttons can be pressed.
			string output = player.Play(Player.Join(Player.Enter(2), Player.Lay(1, 4, 2, "up"), "press Canvas/Menu/Start", "wait 6",
				"press Canvas/Popup/Clear/Twitter", "press Canvas/Popup/Clear/Line", "press Canvas/Popup/Clear/Instagram"));
			// Clear-popup shares attach the stage's thumbnail from the StageThumbnail folder
			// rather than a screenshot.
			string thumbnail = Path.Combine(player.Data, "StageThumbnail", "Stage2.png");
			Assert.Contains("android: android.content.Intent.putExtra(android.intent.extra.TEXT, " + string.Format(Define.SHARE_TWITTER_COMMENT, "のステージ2クリア！") + ")", output);
			Assert.Contains("device: LINE \"" + Define.SHARE_LINE_COMMENT + "\" " + thumbnail, output);
			Assert.Contains("device: Instagram \"" + Define.SHARE_INSTAGRAM_COMMENT.Replace("\n", " ") + "\" " + thumbnail, output);
			Assert.Contains("analytics: social Twitter open ", output);
			Assert.Contains("analytics: event Share Line  0", output);

			// Sharing from the hint popup uses its own "trying" stage phrase and logs a Hint event
			// for stage 3.
			string hint = player.Play(Player.Join(Player.Enter(3), "press Canvas/Menu/Hint", "press Canvas/Popup/HintVideo/Share/Twitter"));
			Assert.Contains("android: android.content.Intent.putExtra(android.intent.extra.TEXT, " + string.Format(Define.SHARE_TWITTER_COMMENT, "のステージ3に挑戦中！") + ")", hint);
			Assert.Contains("analytics: event Hint Stage3 Twitter 0", hint);
		}
	}

	[Fact]
	public void DragPansPinchZoomsWithinTheLimitsAndSpaceShakes()
	{
		using (var player = new Player()) {
			player.Save(10);
			string[][] shows = Player.Shows(player.Play(Player.Join(Player.Enter(3), "show",
				"drag 960 540 940 530", "show", "drag 960 540 160 140", "show",
				"pinch 200 400", "show", "pinch 400 100", "show",
				"key space", "wait 0.05", "show", "wait 0.3", "show")));
			// Each show prints exactly one camera line; Single fails the test if there are none or
			// several.
			string Camera(int i) { return shows[i].Single(l => l.StartsWith("camera:")); }
			Assert.Equal("camera: (0.00, -0.50, 0.00) size 6.75", Camera(0));
			Assert.Equal("camera: (0.16, -0.42, 0.00) size 6.75", Camera(1));		//	follows the finger
			Assert.Equal("camera: (0.29, -0.29, 0.00) size 6.75", Camera(2));		//	held at the edge
			Assert.EndsWith("size 3.50", Camera(3));
			// Zooming stops at size 3.50 one way and 7.00 the other, and at 7.00 the camera is
			// back at its starting position.
			Assert.Equal("camera: (0.00, -0.50, 0.00) size 7.00", Camera(4));
			Assert.NotEqual(Camera(4), Camera(5));
			// Space shakes the camera, so 0.05 seconds later it is off its position and 0.3
			// seconds later it is back. A coordinate that settles just below zero prints as -0.00,
			// so that is changed to 0.00 before comparing.
			Assert.Equal(Camera(4), Camera(6).Replace("-0.00", "0.00"));
		}
	}

	[Fact]
	public void PushIsHandedToTheNativeHelper()
	{
		using (var player = new Player()) {
			Assert.Contains("android: com.parse.ParsePushUnityHelper.handleParsePushNotificationReceived(com.unity3d.player.UnityPlayer.currentActivity, hello there)",
				player.Play("push hello there"));
		}
	}

	[Fact]
	public void InspectorButtonsSaveLoadAndReset()
	{
		using (var player = new Player()) {
			player.Save(10, 2);
			// The bytes written by Save(10, 2) are kept, so the file can be compared after the
			// reset, reload and save below.
			byte[] before = File.ReadAllBytes(player.SaveFile);

			// Load reads the file back over a reset: stage 1 stays cleared and the title opens stage select.
			Assert.Contains("scene: select", player.Play("inspector SaveManager リセット", "inspector SaveManager ロード", "tap 10 10", "wait 1"));

			// Save writes what is held, byte for byte where the blocks are.
			player.Play("inspector SaveManager セーブ");
			byte[] after = File.ReadAllBytes(player.SaveFile);
			// Only the first three bytes of each of the 128 stage blocks are compared. These are
			// the cleared, released and hint bytes that other tests read.
			for (int i = 0; i < 128; i++) Assert.Equal(before.Skip(256 + 16 * i).Take(3), after.Skip(256 + 16 * i).Take(3));

			// Reset then Save: no stage is cleared or released any more.
			player.Play("inspector SaveManager リセット", "inspector SaveManager セーブ");
			// new byte[3] is three zero bytes, so every stage block must start with all three
			// flags cleared.
			Assert.All(Enumerable.Range(0, 128), i => Assert.Equal(new byte[3], File.ReadAllBytes(player.SaveFile).Skip(256 + 16 * i).Take(3)));
		}
	}
}
