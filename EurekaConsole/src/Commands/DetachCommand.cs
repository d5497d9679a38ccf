/*
 * Handles "/detach" by calling Eureka.Detach, which clears the attached browser and reloads the
 * helper scripts, then confirms; the dispatcher runs it only while attached.
 */
using EurekaConsole.Interfaces;

namespace EurekaConsole.Commands
{
	public class DetachCommand : IEurekaCommand
	{
		public string CommandText
		{
			get { return "/detach"; }
		}

		public string Description
		{
			get { return "Detaches Eureka from an IE instance."; }
		}

		public bool AttachRequired
		{
			get { return true; }
		}

		public void Execute(Eureka eureka)
		{
			eureka.Detach();
			eureka.WriteLine(eureka.GetResourceString("Message.DetachSuccess"));
		}
	}
}
