/*
 * Handles "/help". It copies the registered command keys, sorts them alphabetically and prints
 * each command's text and description as two columns.
 */
using System;
using EurekaConsole.Interfaces;
using EurekaConsole.Core;

namespace EurekaConsole.Commands
{
	public class HelpCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/help"; }
		}

		public string Description
		{
			get { return "Provides help on Eureka Console syntax."; }
		}

		public bool AttachRequired
		{
			get { return false; }
		}

		public void Execute(Eureka eureka)
		{
			CommandHashtable cmdList = eureka.AvailableCommands;
			eureka.WriteLine("");

			string[] keys = new string[cmdList.Count];
			cmdList.Keys.CopyTo(keys, 0);
			Array.Sort(keys);

			foreach (string key in keys)
			{
				IEurekaCommand cmd = cmdList[key];
				eureka.Write("  " + cmd.CommandText + "\t");
				// Assuming 8-column tab stops, "  /help" is 7 characters and its tab reaches only
				// column 8, so the extra tab carries it to column 16 like the longer names.
				if (cmd.CommandText.Length < 7)
					eureka.Write("\t");
				eureka.WriteLine(cmd.Description);
			}
		}
	}
}
