using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the example, as a fresh process with its own PlayerPrefs file, fed the commands.</summary>
sealed class ExampleRun
{
	public readonly string Output;
	public readonly string Prefs;

	public ExampleRun(string prefs, string commands)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, prefs);
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		start.ArgumentList.Add(file);
		using (Process process = Process.Start(start))
		{
			process.StandardInput.Write(commands);
			process.StandardInput.Close();
			Output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
		}
		Prefs = File.ReadAllText(file);
		File.Delete(file);
		Assert.DoesNotContain("Exception", Output);
		Assert.DoesNotContain("bad command", Output);
	}

	/// <summary>From the menu into level n of the gameplay scene, its panel down.</summary>
	public static string Play(int level)
	{
		return "send MainMenu btnPlay\nwait 0.1\nsend LevelSelect btnPlay " + level + "\nwait 3.5\n";
	}

	public string[] Shown(string name) { return Output.Split('\n').Where(l => Regex.IsMatch(l, "^" + Regex.Escape(name) + ": (in)?active ")).ToArray(); }
	public string[] Lines(string start) { return Output.Split('\n').Where(l => l.StartsWith(start)).ToArray(); }

	/// <summary>The numbers behind a label of a shown line, such as "pos" or "euler".</summary>
	public static float[] Numbers(string line, string label)
	{
		string inside = Regex.Match(line, label + @" [A-Z]*\(([^)]*)\)").Groups[1].Value;
		return inside.Split(',').Select(s => float.Parse(s.Substring(s.IndexOf(':') + 1), CultureInfo.InvariantCulture)).ToArray();
	}
}
