using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the Player as the game is started, on its own save folder, with commands typed on its
/// stdin, and gives back what it printed.
/// </summary>
public sealed class Player : IDisposable
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "puzzle-game-test-" + Guid.NewGuid().ToString("N"));

	public Player() { Directory.CreateDirectory(Data); }

	public void Dispose() { Directory.Delete(Data, true); }

	public string SaveFile { get { return Path.Combine(Data, "savedata.bin"); } }

	public string Play(params string[] commands)
	{
		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		info.Environment["PERSISTENT_DATA_PATH"] = Data;
		using (Process p = Process.Start(info)) {
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	/// <summary>A save made as the game makes it: stage 1 cleared, stages 1..released released.</summary>
	public void Save(int released = 70, params int[] cleared)
	{
		var data = new byte[256 + 128 * 16];
		data[0] = 1;
		BitConverter.GetBytes(1L).CopyTo(data, 3);
		for (int i = 1; i <= released; i++) data[256 + 16 * i + 1] = 1;
		foreach (int i in cleared.Append(1)) data[256 + 16 * i] = 1;
		File.WriteAllBytes(SaveFile, data);
	}

	/// <summary>The screen pixel of a board cell.</summary>
	public static string Cell(int x, int y) { return string.Format("{0} {1}", 440 + 80 * x, 20 + 80 * y); }

	/// <summary>From the title through stage select into stage n, past the loading screen.</summary>
	public static string[] Enter(int n, string state = "close")
	{
		var c = new System.Collections.Generic.List<string> {
			"tap 10 10", "wait 1.5",
			string.Format("press Canvas/Scroll/Content/StageSelectButton(Clone)[{0}]/{1}", n, state),
			"press Canvas/Confirm/Yes", "wait 6.5", "press Canvas/Popup/Loading/Play", "wait 1",
		};
		if (Define.GimmickTutorialStageNo.Contains(n)) c.Add("press Canvas/Popup/Gimmick/Close");
		return c.ToArray();
	}

	/// <summary>Lays a part: picks its panel (unless it is still picked), taps the cell, then the
	/// direction arrow for arrows, conveyors and ghosts.</summary>
	public static string[] Lay(int panel, int x, int y, string dir = null, bool pick = true)
	{
		var c = new System.Collections.Generic.List<string>();
		if (pick) c.Add("press Canvas/Panel/Panel" + panel);
		c.Add("tap " + Cell(x, y));
		if (dir == "up") c.Add("tap " + Cell(x, y + 1));
		if (dir == "right") c.Add("tap " + Cell(x + 1, y));
		if (dir == "down") c.Add("tap " + Cell(x, y - 1));
		if (dir == "left") c.Add("tap " + Cell(x - 1, y));
		return c.ToArray();
	}

	public static string[] Join(params object[] parts)
	{
		return parts.SelectMany(p => p is string s ? new[] { s } : (string[])p).ToArray();
	}

	/// <summary>Where the (not ghost) cube of a screen stands: x, y, z.</summary>
	public static float[] Cube(string[] screen)
	{
		string line = screen.First(l => l.StartsWith("cube: ("));
		return line.Substring(7).TrimEnd(')').Split(", ").Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>The screens that `show` printed, in order: each from its scene line to its bgm line.</summary>
	public static string[][] Shows(string output)
	{
		string[] lines = output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		var shows = new System.Collections.Generic.List<string[]>();
		for (int i = 0; i < lines.Length; i++) {
			if (!lines[i].StartsWith("bgm: ")) continue;
			int start = Array.FindLastIndex(lines, i, l => l.StartsWith("scene: "));
			shows.Add(lines.Skip(start).Take(i - start + 1).ToArray());
		}
		return shows.ToArray();
	}

	/// <summary>The lines of the last `show`.</summary>
	public static string[] Screen(string output) { return Shows(output).Last(); }
}
