/*
 * Handles "/time expr". It evaluates the expression as /eval does, times only the script call, and
 * prints the result and the elapsed time through a resource format string.
 */
using System;
using Eureka.Lib.Util;
using EurekaConsole.Interfaces;

namespace EurekaConsole.Commands
{
	public class TimedEvalCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/time"; }
		}

		public string Description
		{
			get { return "Times how long a JavaScript expression takes to evaluate."; }
		}

		public bool AttachRequired
		{
			get { return false; }
		}

		public void Execute(Eureka eureka)
		{
			Timer timer = new Timer();
			timer.Start();
			object result = eureka.EvaluateJavaScript("$eureka$eval(" + eureka.LastParam + ")");
			timer.Stop();

			eureka.WriteLine(String.Format(eureka.GetResourceString("Message.TimedEvalResult"), result, timer.Elapsed));
		}
	}
}
