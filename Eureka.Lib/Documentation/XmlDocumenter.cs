using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Eureka.Lib.Documentation
{
	/// <summary>
	/// Turns the /// comments of a JavaScript file into member elements of a
	/// &lt;doc&gt;&lt;members&gt; document, each named after the code line that follows it.
	/// </summary>
	public class XmlDocumenter
	{
		/// <summary>
		/// Matches "function NAME(", "NAME = ", "var NAME = " and "NAME: "; a dotted name stays whole.
		/// </summary>
		private static Regex namePattern = new Regex(@"^\s*(?:function\s+|var\s+)?([\w$.]+)\s*[(=:]");

		public XmlDocument Document(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<doc><members/></doc>");
			return Document(doc, path);
		}

		/// <summary>
		/// Appends the members of the file to doc. A comment that is not well-formed XML throws
		/// the XmlException.
		/// </summary>
		public XmlDocument Document(XmlDocument doc, string path)
		{
			XmlNode members = doc.SelectSingleNode("/doc/members");
			string comment = null;

			foreach (string line in File.ReadAllLines(path))
			{
				string text = line.Trim();
				if (text.StartsWith("///"))
				{
					comment += text.Substring(3) + "\n";
					continue;
				}
				if (text == "" || comment == null)
					continue;

				Match name = namePattern.Match(text);
				if (name.Success)
				{
					XmlElement member = doc.CreateElement("member");
					member.SetAttribute("name", name.Groups[1].Value);
					member.SetAttribute("file", path);
					member.InnerXml = comment;
					members.AppendChild(member);
				}
				comment = null;
			}
			return doc;
		}
	}
}
