using System;
using System.IO;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchStartsTheSdksMakesTheThumbnailFolderAndOpensTheTitle()
	{
		using (var player = new Player()) {
			string output = player.Play();
			Assert.Contains("sdk: Partytrack start 0 YOUR_PARTYTRACK_KEY", output);
			Assert.Contains("sdk: IGAWorks start session", output);
			Assert.True(Directory.Exists(Path.Combine(player.Data, "StageThumbnail")));
			Assert.EndsWith("scene: top", output.Substring(0, output.IndexOf("analytics:")).Trim());
		}
	}

	[Fact]
	public void AdtechStudioReportCarriesTheValuesSetBeforeIt()
	{
		using (var player = new Player()) {
			string output = player.Play();
			int init = output.IndexOf("sdk: AdtechStudio initialize");
			int launch = output.IndexOf("sdk: AdtechStudio launch dmid=YOUR_DMID cid=YOUR_CID pid=1 cpi=1 hash=#dmid+uuid+iu+jb");
			Assert.True(init >= 0 && launch > init);
		}
	}

	[Fact]
	public void FirstStartWritesTheSaveFileAndALaterStartReadsIt()
	{
		using (var player = new Player()) {
			player.Play();
			byte[] data = File.ReadAllBytes(player.SaveFile);
			// Stage blocks start every 16 bytes after the 256 of the config; the last one holds its 3 bytes.
			Assert.Equal(256 + 127 * 16 + 3, data.Length);
			Assert.Equal(1, data[0]);									//	sound on
			Assert.Equal(1L, BitConverter.ToInt64(data, 3));			//	version
			for (int i = 0; i < 128; i++) {
				Assert.Equal(i >= 1 && i <= 10 ? 1 : 0, data[256 + 16 * i + 1]);	//	released
				Assert.Equal(0, data[256 + 16 * i]);					//	not cleared
			}

			// A later start loads the file: stage 1 cleared there sends the title to stage select.
			player.Save(10);
			Assert.Contains("scene: select", player.Play("tap 10 10", "wait 1"));
			Assert.Equal(1, File.ReadAllBytes(player.SaveFile)[256 + 16]);
		}
	}
}
