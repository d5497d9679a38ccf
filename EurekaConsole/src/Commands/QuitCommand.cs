/*
 * Handles "/quit" by ending the process with exit code 0 from inside Execute, so the read loop in
 * Main never resumes.
 */
using System;
using EurekaConsole.Interfaces;

namespace EurekaConsole.Commands
{
	public class QuitCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/quit"; }
		}

		public string Description
		{
			get { return "Exits the application."; }
		}

		public bool AttachRequired
		{
			get { return false; }
		}

		public void Execute(Eureka eureka)
		{
			Environment.Exit(0);
		}
	}
}
