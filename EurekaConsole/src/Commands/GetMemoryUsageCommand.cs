/*
 * Handles "/memory" by asking ProcessInspector for the memory usage of the attached browser's
 * process and printing it in kilobytes.
 */
using System;
using Eureka.Lib.Memory;
using EurekaConsole.Interfaces;

namespace EurekaConsole.Commands
{
	public class GetMemoryUsageCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/memory"; }
		}

		public string Description
		{
			get { return "Displays the physical memory being used by IE."; }
		}

		public bool AttachRequired
		{
			get { return true; }
		}

		public void Execute(Eureka eureka)
		{
			// Integer division truncates, so 1,500,000 bytes prints as "1464 KB".
			long mem = ProcessInspector.GetProcessMemoryUsageById(eureka.InstanceProcessId) / 1024;
			eureka.WriteLine(String.Format("{0} KB", mem));
		}
	}
}
