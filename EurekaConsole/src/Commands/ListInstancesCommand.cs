/*
 * Handles "/instances" by printing either a no-instances message or one line per running IE
 * instance with its index, page name and URL.
 */
using System;
using SHDocVw;
using EurekaConsole.Interfaces;

namespace EurekaConsole.Commands
{
	public class ListInstancesCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/instances"; }
		}

		public string Description
		{
			get { return "Lists all running instances of IE."; }
		}

		public bool AttachRequired
		{
			get { return false; }
		}

		public void Execute(Eureka eureka)
		{
			System.Collections.ArrayList instances = global::Eureka.Lib.IE.Browser.GetInstances();
			InternetExplorer instance;

			if (instances.Count == 0)
			{
				eureka.WriteLine(eureka.GetResourceString("Message.NoInstances"));
				return;
			}
			else
			{
				string ieInfo = eureka.GetResourceString("Message.InstanceInfo");
				for (int i=0; i < instances.Count; i++)
				{
					instance = (InternetExplorer)instances[i];
					// The printed index i is the position /attach parses, since both read
					// Browser.GetInstances, as long as the list order holds between the two calls.
					eureka.WriteLine(String.Format(ieInfo, i, instance.LocationName, instance.LocationURL));
				}
			}
		}
	}
}
