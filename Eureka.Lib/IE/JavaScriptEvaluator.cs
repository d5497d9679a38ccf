using System;
using System.Reflection;
using Jint;

namespace Eureka.Lib.IE
{
	/// <summary>
	/// Runs JavaScript with the calls of the Windows script control, on a Jint engine.
	/// </summary>
	public class JavaScriptEvaluator
	{
		private Engine engine = new Engine();

		/// <summary>
		/// Starts a fresh engine that has forgotten all code and objects.
		/// </summary>
		public void Reset()
		{
			engine = new Engine();
		}

		public void AddCode(string code)
		{
			engine.Execute(code);
		}

		/// <summary>
		/// Binds name to obj. With addMembers, each public property and method of obj is also
		/// reachable as a global of its own name, read from obj when used.
		/// </summary>
		public void AddObject(string name, object obj, bool addMembers)
		{
			engine.SetValue(name, obj);
			if (!addMembers)
				return;

			foreach (MemberInfo member in obj.GetType().GetMembers())
			{
				if (member is PropertyInfo || (member is MethodInfo && !((MethodInfo)member).IsSpecialName))
					engine.Execute(String.Format("if (!('{1}' in this)) Object.defineProperty(this, '{1}', {{ get: function() {{ return {0}.{1}; }} }});", name, member.Name));
			}
		}

		public object Eval(string code)
		{
			return engine.Evaluate(code).ToObject();
		}

		public void AttachTo(object window)
		{
			AddObject("window", window, true);
		}
	}
}
