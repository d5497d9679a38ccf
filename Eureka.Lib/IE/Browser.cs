using System.Collections;

namespace Eureka.Lib.IE
{
	public class Browser
	{
		/// <summary>
		/// The open browser windows in the shell's order. The shell also lists folder windows, so
		/// only windows that hold an HTML document are kept.
		/// </summary>
		public static ArrayList GetInstances()
		{
			ArrayList instances = new ArrayList();
			foreach (SHDocVw.InternetExplorer ie in new SHDocVw.ShellWindows())
			{
				if (ie.Document is mshtml.IHTMLDocument2)
					instances.Add(ie);
			}
			return instances;
		}
	}
}
