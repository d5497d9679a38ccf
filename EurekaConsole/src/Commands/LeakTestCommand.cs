/*
 * Handles "/leaktest". It refreshes the attached page ten times, forces script garbage collection
 * after each load and records process memory before the first refresh and after each one. It
 * prints each step's total and change in KB, then averages the ten changes into a leak rate and
 * reports a leak when that rate reaches 1 KB per refresh.
 */
using System;
using System.Threading;
using Eureka.Lib.Memory;
using EurekaConsole.Interfaces;
using SHDocVw;

namespace EurekaConsole.Commands
{
	public class LeakTestCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/leaktest"; }
		}

		public string Description
		{
			get { return "Runs a test to determine if the page in IE has a memory leak."; }
		}

		public bool AttachRequired
		{
			get { return true; }
		}

		public void Execute(Eureka eureka)
		{
			int numBrowsers = 0;
			InternetExplorer browser = null;
			int refreshCount = 0, curRefresh = 0;

			// The instance count is taken before the test, so a note can follow the result when
			// more than one IE instance is running.
			numBrowsers = global::Eureka.Lib.IE.Browser.GetInstances().Count;
			browser = eureka.Instance;

			refreshCount = 10;

			int[] memoryUsage = new int[refreshCount + 1];
			memoryUsage[0] = (int)ProcessInspector.GetProcessMemoryUsageById(eureka.InstanceProcessId);
			curRefresh = 1;

			string text;

			while (refreshCount > 0)
			{
				browser.Refresh();
				// Waiting until the page stops loading means each reading is taken on the reloaded
				// page.
				while (browser.Busy)
					Thread.Sleep(0);
				eureka.EvaluateJavaScript("window.CollectGarbage()");
				Thread.Sleep(0);

				memoryUsage[curRefresh] = (int)ProcessInspector.GetProcessMemoryUsageById(eureka.InstanceProcessId);
				text = ((memoryUsage[curRefresh] - memoryUsage[curRefresh - 1]) / 1024).ToString();

				// Non-negative changes get a plus sign, and negative ones already carry a minus:
				// 2048 bytes prints "+2", -3072 prints "-3".
				if (text.IndexOf("-") == -1)
					text = "+" + text;

				eureka.WriteLine(String.Format(eureka.GetResourceString("Message.LeakTestRefresh"), curRefresh, memoryUsage[curRefresh] / 1024, text));

				curRefresh++;
				refreshCount--;
			}

			int[] memoryDiffs = new int[memoryUsage.Length - 1];
			int totalDiff = 0;
			double leakRate = 0.0;

			for (int i = 1, j = 0; i < memoryUsage.Length; i++, j++)
			{
				memoryDiffs[j] = memoryUsage[i] - memoryUsage[j];
				totalDiff += memoryDiffs[j];
			}

			// This is the mean change per refresh in KB, floored at zero. Diffs totalling 20480
			// bytes over 10 refreshes give 2.0, which reports a leak.
			leakRate = Math.Max((((double)totalDiff / memoryDiffs.Length) / 1024.0), 0.0);

			if (leakRate < 1.0)
				eureka.WriteLine(String.Format(eureka.GetResourceString("Message.NoLeaks"), leakRate));
			else
				eureka.WriteLine(String.Format(eureka.GetResourceString("Message.LeaksDetected"), leakRate));

			if (numBrowsers > 1)
				eureka.WriteLine(String.Format(eureka.GetResourceString("Message.LeaksMultipleInstances"), numBrowsers));
		}
	}
}
