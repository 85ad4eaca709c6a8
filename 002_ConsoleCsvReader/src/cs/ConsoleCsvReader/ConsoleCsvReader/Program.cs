/*
 * Reads the whole of input.txt, parses it as CSV, writes the resulting table to output.txt, and
 * reports success or a handled failure on the console.
 */
using System;
using System.IO;
using CSVParser;

namespace ConsoleCsvReader
{
	class Program
	{
		static void Main(string[] args)
		{
			try
			{
				using (StreamReader sr = new StreamReader("input.txt"))
				{
					var data = sr.ReadToEnd();
					// Parsing before output.txt is opened means a parse error leaves any existing
					// output file untouched.
					var table = CsvReader.Parse(data);

					using (StreamWriter sw = new StreamWriter("output.txt"))
					{
						CsvWriter.Write(table, sw);
					}
				}
				Console.WriteLine("Successfully wrote to output.txt!");
			}
			catch(FileNotFoundException)
			{
				Console.WriteLine("'input.txt' not found");
			}
			catch (InvalidOperationException e)
			{
				Console.WriteLine("Error processing csv: " + e.Message);
			}
			// Waits for Enter after success or a handled error; other exceptions skip this pause.
			Console.ReadLine();
		}
	}
}
