/*
 * Every console command implements this contract for lookup, help text and dispatch.
 */
namespace EurekaConsole.Interfaces
{
	public interface IEurekaCommand
	{
		string CommandText { get; }
		string Description { get; }
		bool AttachRequired { get; }
		void Execute(Eureka eureka);
	}
}
