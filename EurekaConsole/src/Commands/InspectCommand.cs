/*
 * Handles "/inspect expr" by passing the parameter to $eureka$inspect and echoing the multi-line
 * text it returns one line at a time.
 */
using System.IO;
using EurekaConsole.Interfaces;

namespace EurekaConsole.Commands
{
	public class InspectCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/inspect"; }
		}

		public string Description
		{
			get { return "Prints out an object's properties."; }
		}

		public bool AttachRequired
		{
			get { return false; }
		}

		public void Execute(Eureka eureka)
		{
			object result = eureka.EvaluateJavaScript("$eureka$inspect(" + eureka.LastParam + ")");
			StringReader output = new StringReader(result.ToString());

			string line = "";
			// ReadLine splits on \n, \r or \r\n, so each line ends with the console's own line
			// ending.
			while ((line = output.ReadLine()) != null)
				eureka.WriteLine(line);
		}
	}
}
