/*
 * Tests drive the console program end to end through Run, which loads the ConsoleCsvReader
 * assembly's entry point and invokes it inside a new temporary folder with the console redirected.
 * The current directory and console streams are process-wide, so Run restores them afterwards. The
 * tests then check the printed text and, on success, the output.txt written next to input.txt.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace ConsoleCsvReader
{
	[TestFixture]
	public class ProgramTests
	{
		// Runs the built program's Main in a fresh scratch folder holding the given input.txt (none when null).
		static string Run(string input, out string folder)
		{
			folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			if (input != null) File.WriteAllText(Path.Combine(folder, "input.txt"), input);

			string oldFolder = Environment.CurrentDirectory;
			TextWriter oldOut = Console.Out;
			TextReader oldIn = Console.In;
			var printed = new StringWriter();
			try
			{
				Environment.CurrentDirectory = folder;
				Console.SetOut(printed);
				// Supplies one empty line, so a console line read by the program returns at once
				// instead of waiting.
				Console.SetIn(new StringReader(Environment.NewLine));
				Assembly.Load("ConsoleCsvReader").EntryPoint.Invoke(null, new object[] { new string[0] });
			}
			finally
			{
				// Restored in finally even when Main throws, so later tests do not run in the
				// scratch folder or print into a stale writer.
				Environment.CurrentDirectory = oldFolder;
				Console.SetOut(oldOut);
				Console.SetIn(oldIn);
			}
			return printed.ToString();
		}

		[Test]
		public void WritesOutputFromInput()
		{
			string printed = Run("Name,Note\n\"Smith, J\",plain\nLee,\"say \"\"hi\"\"\"\n", out string folder);

			Assert.That(printed, Is.EqualTo("Successfully wrote to output.txt!" + Environment.NewLine));
			// Each field is bracketed and fields are space-separated: "Smith, J" keeps its comma,
			// and say ""hi"" becomes say "hi".
			string expected = string.Format("[Name] [Note]{0}[Smith, J] [plain]{0}[Lee] [say \"hi\"]{0}", Environment.NewLine);
			Assert.That(File.ReadAllText(Path.Combine(folder, "output.txt")), Is.EqualTo(expected));
		}

		[Test]
		public void ReportsErrors()
		{
			Assert.That(Run(null, out _), Is.EqualTo("'input.txt' not found" + Environment.NewLine));
			// Three fields under two headers.
			Assert.That(Run("Foo,Bar\na,b,c\n", out _), Is.EqualTo(
				"Error processing csv: Data Row does not have same field count as header row." + Environment.NewLine));
			// The duplicate header surfaces DataTable's own message.
			Assert.That(Run("Foo,Foo\na,b\n", out _), Is.EqualTo(
				"Error processing csv: A column named 'Foo' already belongs to this DataTable." + Environment.NewLine));
		}
	}
}
