/*
 * NUnit tests for CsvReader.Parse. Each test feeds in a literal string and checks row and column
 * counts, values read by index or by column name, and quote handling. Another test expects an
 * exception when a row's field count differs from the header's.
 */
using System;
using System.Data;
using NUnit.Framework;

namespace CSVParser
{
    [TestFixture]
    public class CsvReaderTests
    {
        [Test]
        public void ParsesEmptyString()
        {
            DataTable result = CsvReader.Parse("");
            Assert.That(result.Rows.Count, Is.EqualTo(0));
        }

        [Test]
        public void OneRowPerLine()
        {
            // Three lines give two rows because the first line is taken as the header.
            DataTable result = CsvReader.Parse("foo\nbar\nbaz");
            Assert.That(result.Rows.Count, Is.EqualTo(2));
        }

        [Test]
        public void ForgivingOfLineEndings()
        {
            // Splitting on \n and \r with empty entries removed leaves six lines (foo, bar, baz,
            // moo, baa, woof), so five data rows follow the header.
            DataTable result = CsvReader.Parse("foo\nbar\rbaz\r\nmoo\n\rbaa\n\n\n\nwoof");
            Assert.That(result.Rows.Count, Is.EqualTo(5));
        }

        [Test]
        public void ColumnHeadingsSet()
        {
            DataTable result = CsvReader.Parse("Foo,Bar");
            Assert.That(result.Columns.Count, Is.EqualTo(2));
            Assert.That(result.Columns["Foo"], Is.Not.Null);
            Assert.That(result.Columns[1].ColumnName, Is.EqualTo("Bar"));
        }

        [Test]
        public void DataAccessibleByIndexOrColumnName()
        {
            DataTable result = CsvReader.Parse("Foo,Bar\na,b");
            DataRow dataRow = result.Rows[0];
            Assert.That(dataRow[0], Is.EqualTo("a"));
            Assert.That(dataRow["Bar"], Is.EqualTo("b"));
        }


        [Test]
        public void MismatchedDataRowThrowsException()
        {

            // The header "Foo,Bar " yields two columns, the second named "Bar " with its trailing
            // space. The line " one value only" has one field and " a,b,c" has three, so both fail
            // the count check.
            Assert.Throws<InvalidOperationException>(
                () => CsvReader.Parse("Foo,Bar \n one value only"));

            Assert.Throws<InvalidOperationException>(
               () => CsvReader.Parse("Foo,Bar \n a,b,c"));

        }

        [Test]
        public void QuotedValuesOk()
        {
            DataTable result = CsvReader.Parse("Foo,Bar\n\"aaa\",b");
            DataRow dataRow = result.Rows[0];
            Assert.That(dataRow["Foo"], Is.EqualTo("aaa"));
        }

        [Test]
        public void QuotesEscapeCommas()
        {
            DataTable result = CsvReader.Parse("Foo,Bar\n\"aa,a\",b");
            DataRow dataRow = result.Rows[0];
            Assert.That(dataRow["Foo"], Is.EqualTo("aa,a"));
        }

        [Test]
        public void QuotesEscapeQuotes()
        {
            // The doubled quote inside the quoted field collapses to one, giving aa"a.
            DataTable result = CsvReader.Parse("Foo,Bar\n\"aa\"\"a\",b");
            DataRow dataRow = result.Rows[0];
            Assert.That(dataRow["Foo"], Is.EqualTo("aa\"a"));

        }
    }
}
