/*
 * Tests the Eureka console in two ways: Run drives an in-process EurekaConsole.Eureka, sending
 * each input to Evaluate and returning what was printed, and RunProgram starts a built executable
 * as a child process. The constructor writes two HTML files to the temp folder and lists them in
 * IE_PAGES, so the SHDocVw stub shows two browser windows. Window 0 is titled One and window 1 is
 * titled Two. xUnit builds a new instance for each test, so every test starts with both windows
 * listed again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class ConsoleTests
{
	private string one = Path.Combine(Path.GetTempPath(), "eureka-one.html");
	private string two = Path.Combine(Path.GetTempPath(), "eureka-two.html");

	public ConsoleTests()
	{
		File.WriteAllText(one, "<html><head><title>One</title></head></html>");
		File.WriteAllText(two, "<html><head><title>Two</title></head></html>");
		// The stub makes one window per path, in this order, so the index used by /attach and
		// /instances is 0 for one and 1 for two.
		Environment.SetEnvironmentVariable("IE_PAGES", one + ":" + two);
	}

	private static string Run(params string[] inputs)
	{
		StringWriter output = new StringWriter();
		// Console.SetOut redirects Console output for the whole process, so the StringWriter
		// collects everything the console prints while the inputs run.
		Console.SetOut(output);
		EurekaConsole.Eureka eureka = new EurekaConsole.Eureka();
		foreach (string input in inputs)
			eureka.Evaluate(input);
		return output.ToString();
	}

	/// <summary>
	/// Runs a built program with its standard input and returns what it printed.
	/// </summary>
	public static string RunProgram(string exe, string args, string folder, string input, out int exitCode)
	{
		// The executable is found next to the test assembly, but it runs in folder, so relative
		// arguments such as math.js resolve there.
		ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe), args);
		start.WorkingDirectory = folder;
		start.UseShellExecute = false;
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		// Under Mono this makes file paths match regardless of case and slash direction.
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		Process process = Process.Start(start);
		process.StandardInput.Write(input);
		// Closing standard input gives the program end of input, which StartsAndQuits relies on to
		// end a session that never sends /quit.
		process.StandardInput.Close();
		if (!process.WaitForExit(30000))
			process.Kill();
		string output = process.StandardOutput.ReadToEnd();
		// This second wait, which has no timeout, lets the process finish exiting after the read
		// so that ExitCode can be read.
		process.WaitForExit();
		exitCode = process.ExitCode;
		return output;
	}

	[Fact]
	public void StartsAndQuits()
	{
		int exitCode;
		string output = RunProgram("EurekaConsole.exe", "", Path.GetTempPath(), "/quit\n", out exitCode);
		Assert.Equal(0, exitCode);
		Assert.StartsWith("Eureka Console", output);
		// The prompt is printed last and has no line break after it.
		Assert.EndsWith("eureka> ", output);
		// Input that ends without /quit ends the console too.
		output = RunProgram("EurekaConsole.exe", "", Path.GetTempPath(), "1+2\n", out exitCode);
		Assert.Equal(0, exitCode);
		// The input 1+2 prints 3, then an empty line, and then the next prompt before the input
		// ends.
		Assert.EndsWith("3\n\neureka> ", output);
	}

	[Fact]
	public void HelpListsEveryCommandSorted()
	{
		string output = Run("/help");
		int last = -1;
		foreach (string command in new string[] { "/attach", "/detach", "/eval", "/help", "/inspect", "/instances", "/leaktest", "/memory", "/quit", "/time" })
		{
			// Each command must appear as two spaces, its name and a tab; a missing one gives -1,
			// which is not greater than the starting -1, so the test fails.
			int at = output.IndexOf("  " + command + "\t");
			Assert.True(at > last, command);
			last = at;
		}
		Assert.Contains("Exits the application.", output);
	}

	[Fact]
	public void ListsInstances()
	{
		// Window 1 is listed as its index, its title and its URL in brackets.
		Assert.Contains("1: Two (" + new Uri(two).AbsoluteUri + ")", Run("/instances"));
		Environment.SetEnvironmentVariable("IE_PAGES", "");
		Assert.Contains("No browser instances are open.", Run("/instances"));
	}

	[Fact]
	public void AttachesEvaluatesInPageAndDetaches()
	{
		string output = Run("/attach 1", "document.title", "/eval window.document.title", "/detach", "document.title");
		// Strings print in double quotes; once detached, document is no longer a global, so the
		// last input fails.
		Assert.Contains("Attached.\n\"Two\"\n\"Two\"\nDetached.\ndocument is not defined", output.Replace("\r", ""));
	}

	[Fact]
	public void AttachRejectsBadIndexesAndGoesOn()
	{
		// A missing or non-numeric index gives the first message; 2 and -1 lie outside 0 and 1 and
		// give the second; the final 1+2 shows the console goes on.
		string output = Run("/attach", "/attach x", "/attach 2", "/attach -1", "1+2");
		Assert.Equal(2, Regex.Matches(output, "Give the index").Count);
		Assert.Equal(2, Regex.Matches(output, "No instance has that index").Count);
		Assert.EndsWith("3" + Environment.NewLine, output);
	}

	[Fact]
	public void RefusesAttachRequiredCommandsWhenDetached()
	{
		Assert.Equal(3, Regex.Matches(Run("/detach", "/memory", "/leaktest"), "Error: Not attached").Count);
	}

	[Fact]
	public void RejectsUnknownCommand()
	{
		Assert.Contains("Error: Unknown command /nope.", Run("/nope 1"));
	}

	[Fact]
	public void EvaluatesBareInputAndFormatsValues()
	{
		string output = Run("1+2", "/eval [\"a\", [1, null], undefined]");
		Assert.Equal("3\n[\"a\", [1, null], undefined]\n", output.Replace("\r", ""));
	}

	[Fact]
	public void InspectsObject()
	{
		string output = Run("/attach 0", "/inspect window.document");
		Assert.Contains("title: \"One\"\nURL: \"" + new Uri(one).AbsoluteUri + "\"\nparentWindow: ", output.Replace("\r", ""));
	}

	[Fact]
	public void TimesEvaluation()
	{
		Assert.Matches(@"^3 \([\d.]+ ms\)", Run("/time 1+2"));
	}

	[Fact]
	public void ReportsMemoryAndLeakTest()
	{
		string output = Run("/attach 0", "/memory", "/leaktest");
		Assert.Matches(@"\n\d+ KB", output);
		// The leak test refreshes ten times and prints the working set after each refresh, with
		// its signed change.
		Assert.Equal(10, Regex.Matches(output, @"Refresh \d+: \d+ KB \([+-]\d+ KB\)").Count);
		Assert.Matches("(No leaks detected|Leak detected).* per refresh", output);
		// The note counts the open windows, two here.
		Assert.Contains("Note: 2 browser windows are open", output);
	}
}
