// Stand-in for Internet Explorer's mshtml document and window types, read from an HTML file.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace mshtml
{
	/// <summary>
	/// Imitates mshtml by reading an HTML file from disk: the title comes from its title element,
	/// the URL comes from its full path, Load reads the file again, and each document holds one
	/// window that points back to it.
	/// </summary>
	public interface IHTMLDocument2
	{
		string title { get; }
		string URL { get; }
		IHTMLWindow2 parentWindow { get; }
	}

	public interface IHTMLWindow2
	{
		IHTMLDocument2 document { get; }
		void CollectGarbage();
	}

	public class HTMLDocumentClass : IHTMLDocument2
	{
		private string path;
		private string text;
		private IHTMLWindow2 window;

		public HTMLDocumentClass(string path)
		{
			this.path = Path.GetFullPath(path);
			window = new HTMLWindowClass(this);
			Load();
		}

		public string title
		{
			get { return Regex.Match(text, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value; }
		}

		public string URL
		{
			get { return new Uri(path).AbsoluteUri; }
		}

		public IHTMLWindow2 parentWindow
		{
			get { return window; }
		}

		public void Load()
		{
			text = File.ReadAllText(path);
		}
	}

	public class HTMLWindowClass : IHTMLWindow2
	{
		private IHTMLDocument2 doc;

		public HTMLWindowClass(IHTMLDocument2 doc)
		{
			this.doc = doc;
		}

		public IHTMLDocument2 document
		{
			get { return doc; }
		}

		public void CollectGarbage()
		{
			// This runs the .NET collector in this process, whereas Internet Explorer's
			// CollectGarbage runs the page's script collector.
			GC.Collect();
		}
	}
}
