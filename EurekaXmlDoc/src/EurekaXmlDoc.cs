/*
 * Command-line tool that collects JavaScript files from the given paths and runs each through an
 * XmlDocumenter to build one XmlDocument. It then writes that document to eurekaxmldoc.xml in the
 * current directory. The first file creates the document, and each later file is passed along with
 * the document returned for the file before it.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.IO;
using System.Xml;
using Eureka.Lib.Documentation;

namespace EurekaXmlDoc
{
	class EurekaXmlDoc
	{
		[STAThread]
		static void Main(string[] args)
		{
			ResourceManager theResources = new ResourceManager("EurekaXmlDoc.Resources", Assembly.GetExecutingAssembly());
			Console.WriteLine(theResources.GetString("XmlDoc.Preamble"));
			ArrayList theFiles = new ArrayList();
			for (int i = 0; i < args.Length; i++)
			{
				string thePath = args[i];
				// A path without a colon counts as relative and gets the current directory
				// prefixed, so "scripts" run from C:\work becomes C:\work\scripts; the Replace
				// collapses the doubled backslash produced when the current directory is a root
				// such as C:\.
				if (thePath.IndexOf(":") == -1)
				{
					thePath = Environment.CurrentDirectory + "\\" + thePath;
					thePath = thePath.Replace("\\\\", "\\");
				}
				if (Directory.Exists(thePath))
				{
					// Only the directory's top level is searched; subdirectories are not.
					theFiles.AddRange(Directory.GetFiles(thePath, "*.js"));
				}
				else if (File.Exists(thePath))
				{
					theFiles.Add(thePath);
				}
				else
				{
					Console.WriteLine("Warning: Could not find file or directory {0}.", thePath);
				}
			}
			if (theFiles.Count == 0)
			{
				Console.WriteLine(theResources.GetString("XmlDoc.Usage"));
				Console.WriteLine("Press any key to continue...");
				Console.ReadLine();
				return;
			}
			XmlDocumenter theEngine = new XmlDocumenter();
			XmlDocument theDocument = null;
			if (theFiles.Count > 0)
			{
				//set up the first one
				try
				{
					Console.Write("Documenting {0}...", theFiles[0]);
					theDocument = theEngine.Document(theFiles[0].ToString());
					Console.WriteLine("Done");
					for (int i = 1; i < theFiles.Count; i++)
					{
						Console.Write("Documenting {0}...", theFiles[i]);
						theDocument = theEngine.Document(theDocument, theFiles[i].ToString());
						Console.WriteLine("Done");
					}
				}
				catch(Exception ex)
				{
					Console.WriteLine("Error: {0}", ex.Message);
				}
				StreamWriter theOutput = null;
				try
				{
					// If documenting the first file threw, theDocument is still null here and this
					// line fails into the catch below before an earlier output file is overwritten.
					string theXml = theDocument.OuterXml;
					theOutput = File.CreateText("eurekaxmldoc.xml");
					theOutput.Write(theXml);
				}
				catch(Exception ex)
				{
					Console.WriteLine("Error: {0}", ex.Message);
				}
				finally
				{
					// Closing here flushes and releases the file even if Write threw.
					if (theOutput != null)
					{
						theOutput.Close();
					}
				}
			}
			else
			{
				Console.WriteLine("No files to document.");
			}
			Console.WriteLine("Documentation complete, output to: {0}", (Environment.CurrentDirectory + "\\eurekaxmldoc.xml").Replace("\\\\", "\\"));
		}
	}
}
