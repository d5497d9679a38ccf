// Stand-in for Internet Explorer's SHDocVw automation types: one browser window for each HTML file
// named in the environment variable IE_PAGES (paths joined by ':'), living in this process.
using System;
using System.Collections;

namespace SHDocVw
{
	public class ShellWindows : IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			ArrayList windows = new ArrayList();
			string pages = Environment.GetEnvironmentVariable("IE_PAGES");
			if (pages != null && pages != "")
			{
				foreach (string path in pages.Split(':'))
					windows.Add(new InternetExplorer(path));
			}
			return windows.GetEnumerator();
		}
	}

	public class InternetExplorer
	{
		private mshtml.HTMLDocumentClass document;

		public InternetExplorer(string path)
		{
			document = new mshtml.HTMLDocumentClass(path);
		}

		public string LocationName
		{
			get { return document.title; }
		}

		public string LocationURL
		{
			get { return document.URL; }
		}

		public int HWND
		{
			get { return GetHashCode(); }
		}

		public object Document
		{
			get { return document; }
		}

		/// <summary>
		/// Refresh reads the page synchronously, so the window is never busy.
		/// </summary>
		public bool Busy
		{
			get { return false; }
		}

		public void Refresh()
		{
			document.Load();
		}
	}
}
