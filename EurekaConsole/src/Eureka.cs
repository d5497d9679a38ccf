/*
 * Runs the console. Main reads lines, Evaluate routes each one, and EvaluateCommand splits it into
 * LastCommand and LastParam before running the matching IEurekaCommand. The class also holds the
 * attached browser, its process id and a JavaScript evaluator, which gets the three resource
 * scripts on construction, attach and detach. Commands call back into it for output, resource
 * strings and script evaluation.
 */
using System;
using System.Reflection;
using System.Resources;
using EurekaConsole.Core;
using Eureka.Lib.Memory;
using Eureka.Lib.IE;

namespace EurekaConsole
{
	public class Eureka
	{
		private ResourceManager rm;
		private string lastParam;
		private string lastCommand;
		private CommandHashtable commands;
		private JavaScriptEvaluator scripting;
		private SHDocVw.InternetExplorer instance;
		/// <summary>
		/// The value is -1 while no browser is attached.
		/// </summary>
		private int instanceProcessId;

		public CommandHashtable AvailableCommands
		{
			get { return commands; }
		}

		public string LastCommand
		{
			get { return lastCommand; }
		}

		public string LastParam
		{
			get { return lastParam; }
		}

		public bool IsAttached
		{
			get { return instance != null; }
		}

		public SHDocVw.InternetExplorer Instance
		{
			get { return instance; }
		}

		public int InstanceProcessId
		{
			get { return instanceProcessId; }
		}

		public Eureka()
		{
			rm = new ResourceManager("EurekaConsole.Resources", System.Reflection.Assembly.GetExecutingAssembly());
			commands = new CommandHashtable(this);
			scripting = new JavaScriptEvaluator();
			// /eval, /inspect and /time wrap their input in calls to these helper scripts, so the
			// scripts must be loaded before any of those commands run.
			ResetScripting();
			instance = null;
			instanceProcessId = -1;
		}

		/// <summary>
		/// The IE and MSHTML COM objects are used from this thread, which STAThread runs in a
		/// single-threaded apartment.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Eureka eConsole = new Eureka();
			eConsole.WritePreamble();

			string strCommand = eConsole.ReadCommand();
			// The loop runs until /quit leaves through Environment.Exit, or until the input ends.
			while (strCommand != null)
			{
				eConsole.Evaluate(strCommand);
				strCommand = eConsole.ReadCommand();
			}
		}

		public void AttachTo(SHDocVw.InternetExplorer ie)
		{
			ResetScripting();
			instance = ie;
			// The process is found through the browser's window handle, and /memory and /leaktest
			// measure that process.
			instanceProcessId = ProcessInspector.GetProcessByWindow(ie.HWND).Id;
			scripting.AttachTo(((mshtml.IHTMLDocument2)ie.Document).parentWindow);
		}

		public void Detach()
		{
			ResetScripting();
			instance = null;
			instanceProcessId = -1;
		}

		public string ReadCommand()
		{
			WriteLine("");
			WritePrompt();
			return Console.ReadLine();
		}

		public void Write(string text)
		{
			Console.Write(text);
		}

		public void WriteLine(string text)
		{
			Console.WriteLine(text);
		}

		public void WritePreamble()
		{
			WriteLine(rm.GetString("Console.Preamble"));
		}

		public void WritePrompt()
		{
			Write(rm.GetString("Console.Prompt"));
		}

		public void WriteError(string message)
		{
			Write(rm.GetString("Exception.Head"));
			WriteLine(message);
		}

		public void Evaluate(string input)
		{
			try
			{
				// Input without a leading slash runs as JavaScript, so "1+1" becomes "/eval 1+1".
				if (input.StartsWith("/"))
					EvaluateCommand(input);
				else
					EvaluateCommand("/eval " + input);
			}
			catch (Exception e)
			{
				// Catching here keeps Main's loop alive: a failing command prints its message and
				// the prompt returns.
				WriteLine(e.Message);
			}
		}

		public void EvaluateCommand(string input)
		{
			// The split happens at the first space only. "/attach 2" gives command "/attach" and
			// parameter "2", and "/help" gets an empty parameter.
			int commandTokenIndex = input.IndexOf(" ");
			if (commandTokenIndex > -1)
			{
				lastParam = input.Substring(commandTokenIndex + 1).Trim();
				lastCommand = input.Substring(0, commandTokenIndex);
			}
			else
			{
				lastParam = "";
				lastCommand = input.Trim();
			}

			// Hashtable keys compare case-sensitively, so "/HELP" is reported as an invalid
			// command.
			if (commands.Contains(lastCommand))
			{
				Interfaces.IEurekaCommand command = commands[lastCommand];

				// A command flagged AttachRequired runs only while a browser is attached;
				// otherwise a not-attached error is thrown for Evaluate to print.
				if (command.AttachRequired)
				{
					if (IsAttached)
						command.Execute(this);
					else
						throw new ApplicationException(rm.GetString("Exception.Head") + rm.GetString("Exception.NotAttached"));
				}
				else
					command.Execute(this);
			}
			else
				throw new ApplicationException(rm.GetString("Exception.Head") + string.Format(rm.GetString("Exception.InvalidCommand"), lastCommand));
		}

		public object EvaluateJavaScript(string code)
		{
			return scripting.Eval(code);
		}

		public void ResetScripting()
		{
			scripting.Reset();
			scripting.AddCode(rm.GetString("Script.FormatValue"));
			scripting.AddCode(rm.GetString("Script.Eval"));
			scripting.AddCode(rm.GetString("Script.Inspect"));
		}

		public void AddScriptingObject(string name, object obj)
		{
			scripting.AddObject(name, obj, true);
		}

		public void AddScriptingCode(string code)
		{
			scripting.AddCode(code);
		}

		public string GetResourceString(string name)
		{
			return rm.GetString(name);
		}
	}
}
