/*
 * Stores the console's commands keyed by their CommandText, such as "/help". The constructor
 * registers ten commands, and the dispatcher looks up the first token of each input line here.
 */
using System;
using System.Collections;
using EurekaConsole.Interfaces;
using EurekaConsole.Commands;

namespace EurekaConsole.Core
{
	public class CommandHashtable : DictionaryBase
	{
		public IEurekaCommand this[string key]
		{
			get { return (IEurekaCommand)this.Dictionary[key]; }
		}

		public CommandHashtable(Eureka eureka)
		{
			Add(new EvalCommand());
			Add(new AttachCommand());
			Add(new DetachCommand());
			Add(new GetMemoryUsageCommand());
			Add(new HelpCommand());
			Add(new InspectCommand());
			Add(new LeakTestCommand());
			Add(new ListInstancesCommand());
			Add(new QuitCommand());
			Add(new TimedEvalCommand());
		}

		public void Add(IEurekaCommand command)
		{
			// Two commands with the same CommandText make Dictionary.Add throw ArgumentException.
			Dictionary.Add(command.CommandText, command);
		}

		public bool Contains(string key)
		{
			return Dictionary.Contains(key);
		}

		public ICollection Keys
		{
			get { return Dictionary.Keys; }
		}
	}
}
