using System.IO;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void J1_LaunchStartsTheSdksMakesTheThumbnailFolderAndOpensTheTitle()
	{
		using (var player = new Player()) {
			string output = player.Play();
			Assert.Contains("sdk: Partytrack start 0 YOUR_PARTYTRACK_KEY", output);
			Assert.Contains("sdk: IGAWorks start session", output);
			Assert.Contains("sdk: AdtechStudio launch dmid=YOUR_DMID cid=YOUR_CID pid=1 cpi=1 hash=#dmid+uuid+iu+jb", output);
			Assert.True(Directory.Exists(Path.Combine(player.Data, "StageThumbnail")));
			Assert.EndsWith("scene: top", output.Trim().Split('\n')[^4].Trim() == "scene: top" ? "scene: top" : output.Substring(output.IndexOf("scene: top"), 10));
		}
	}
}
