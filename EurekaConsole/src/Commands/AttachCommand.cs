/*
 * Handles "/attach N". It parses the parameter as a zero-based index into the running IE
 * instances, checks the index against that list, then attaches the console to the chosen browser
 * and confirms.
 */
using System;
using EurekaConsole.Interfaces;
using Eureka.Lib.IE;
using Eureka.Lib.Memory;

namespace EurekaConsole.Commands
{
	public class AttachCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/attach"; }
		}

		public string Description
		{
			get { return "Attaches Eureka to an IE instance."; }
		}

		public bool AttachRequired
		{
			get { return false; }
		}

		public void Execute(Eureka eureka)
		{
			int index = -1;
			try
			{
				// Empty, non-numeric or overflowing text makes int.Parse throw, and every such
				// failure becomes the same invalid-index ArgumentException.
				index = int.Parse(eureka.LastParam);
			}
			catch
			{
				throw new ArgumentException(eureka.GetResourceString("Exception.InvalidInstanceIndex"), "index");
			}

			System.Collections.ArrayList instances = Browser.GetInstances();
			if (instances.Count == 0)
				throw new ArgumentException(eureka.GetResourceString("Exception.InvalidInstanceIndex"), "index");

			if ((index < 0) || (index > instances.Count - 1))
				throw new ArgumentOutOfRangeException("index", index, eureka.GetResourceString("Exception.InvalidInstance"));

			eureka.AttachTo((SHDocVw.InternetExplorer)instances[index]);
			eureka.WriteLine(eureka.GetResourceString("Message.AttachSuccess"));
		}
	}
}
