/*
 * Tests the XmlDocumenter class directly and the EurekaXmlDoc.exe program through
 * ConsoleTests.RunProgram, each time in a new random temp folder that contains a lib folder.
 */
using System.IO;
using System.Xml;
using Eureka.Lib.Documentation;
using Xunit;

public class XmlDocTests
{
	private string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public XmlDocTests()
	{
		Directory.CreateDirectory(Path.Combine(folder, "lib"));
	}

	private string Write(string name, string text)
	{
		File.WriteAllText(Path.Combine(folder, name), text);
		return Path.Combine(folder, name);
	}

	[Fact]
	public void DocumentsFilesAndFolders()
	{
		Write("math.js", "/// <summary>Adds.</summary>\n/// <param name=\"a\">A.</param>\nfunction add(a) {}\n");
		Write("lib/shape.js", "/// <summary>Draws.</summary>\nShape.prototype.draw = function() {};\n");
		int exitCode;
		// The arguments are a file, a name that does not exist and a folder: the missing name only
		// warns, and shape.js is found inside lib.
		string output = ConsoleTests.RunProgram("EurekaXmlDoc.exe", "math.js missing lib", folder, "", out exitCode);
		Assert.Contains("Warning: Could not find file or directory", output);
		Assert.Contains("shape.js...Done", output);
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(folder, "eurekaxmldoc.xml"));
		XmlNodeList members = doc.SelectNodes("/doc/members/member");
		Assert.Equal("add", members[0].Attributes["name"].Value);
		Assert.Equal("A.", members[0].SelectSingleNode("param[@name='a']").InnerText);
		Assert.Equal("Draws.", members[1].SelectSingleNode("summary").InnerText);

		File.Delete(Path.Combine(folder, "eurekaxmldoc.xml"));
		// When the only argument is missing, the program prints its usage and writes no output
		// file.
		Assert.Contains("Usage:", ConsoleTests.RunProgram("EurekaXmlDoc.exe", "missing", folder, "", out exitCode));
		Assert.False(File.Exists(Path.Combine(folder, "eurekaxmldoc.xml")));
	}

	[Fact]
	public void NamesMembersByTheirCodeForm()
	{
		// The blank line after comment 1 keeps the comment, skipped and var o have no comment, and
		// the indented four: is trimmed before matching.
		string path = Write("forms.js", "/// <summary>1</summary>\n\nfunction one(a) {}\nfunction skipped() {}\n/// <summary>2</summary>\nA.prototype.two = function() {};\n/// <summary>3</summary>\nvar three = 3;\nvar o = {\n\t/// <summary>4</summary>\n\tfour: function() {}\n};\n");
		XmlDocument doc = new XmlDocumenter().Document(path);
		// The second call appends to the same members element, so five comes after four.
		doc = new XmlDocumenter().Document(doc, Write("more.js", "/// <summary>5</summary>\nfunction five() {}\n"));
		string names = "";
		foreach (XmlNode member in doc.SelectNodes("/doc/members/member"))
			names += member.Attributes["name"].Value + "=" + member.InnerText.Trim() + " ";
		Assert.Equal("one=1 A.prototype.two=2 three=3 four=4 five=5 ", names);
	}

	[Fact]
	public void MalformedCommentThrows()
	{
		// The summary is never closed, so setting InnerXml throws.
		Assert.Throws<XmlException>(() => new XmlDocumenter().Document(Write("bad.js", "/// <summary>open\nfunction bad() {}\n")));
	}
}
