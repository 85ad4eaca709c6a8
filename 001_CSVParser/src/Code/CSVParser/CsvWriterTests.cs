/*
 * NUnit tests that write tables to a StringWriter and compare the exact output, including the
 * Environment.NewLine after every line.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;

namespace CSVParser
{
    [TestFixture]
    public class CsvWriterTests
    {
        [Test]
        public void EmptyDataTable()
        {
            var content = new StringWriter();
            CsvWriter.Write(new DataTable(), content);
            // With no columns the header line is an empty join, so only the line break is written.
            Assert.That(content.ToString(), Is.EqualTo(Environment.NewLine));
        }

        [Test]
        public void PrintsHeaders()
        {
            var table = new DataTable();
            table.Columns.Add("Foo");
            table.Columns.Add("Bar");
            var content = new StringWriter();
            CsvWriter.Write(table, content);
            Assert.That(content.ToString(), Is.EqualTo("[Foo] [Bar]" + Environment.NewLine));
        }

        [Test]
        public void FullTable()
        {
            var table = new DataTable();
            table.Columns.Add("Foo");
            table.Columns.Add("Bar");
            table.Rows.Add(new object[] { "a", "\"b\"" });
            table.Rows.Add(new object[] { "1", "2" });

            var writer = new StringWriter();
            CsvWriter.Write(table, writer);

            // The quotes in "b" pass through unchanged, and each of the three lines ends with
            // Environment.NewLine.
            string expected = string.Format("[Foo] [Bar]{0}[a] [\"b\"]{0}[1] [2]{0}", Environment.NewLine);

            Assert.That(writer.ToString(), Is.EqualTo(expected));
        }


    }
}
