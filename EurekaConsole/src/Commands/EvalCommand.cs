/*
 * Handles "/eval expr", which is also where plain input is routed: it wraps the parameter text in
 * a $eureka$eval(...) call and prints the result's ToString.
 */
using Eureka.Lib.IE;
using EurekaConsole.Interfaces;

namespace EurekaConsole.Commands
{
	public class EvalCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/eval"; }
		}

		public string Description
		{
			get { return "Evaluates a JavaScript expression."; }
		}

		public bool AttachRequired
		{
			get { return false; }
		}

		public void Execute(Eureka eureka)
		{
			object result = eureka.EvaluateJavaScript("$eureka$eval(" + eureka.LastParam + ")");
			eureka.WriteLine(result.ToString());
		}
	}
}
