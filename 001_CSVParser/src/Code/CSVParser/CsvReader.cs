/*
 * Turns CSV text into a DataTable. The text is cut into non-blank lines, the first line's fields
 * become the column names, and every later line becomes one row. CsvTokenizer.TokenizeLine splits
 * each line into fields. A line whose field count differs from the header's, or a repeated column
 * name, ends the parse with InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CSVParser
{
    public class CsvReader
    {
        public static DataTable Parse(string text)
        {
            var table = new DataTable();
            if (string.IsNullOrEmpty(text)) return table;

            // Splitting on both characters and dropping empty entries treats \r\n, \n\r and runs
            // of blank lines alike, so "a\r\n\r\nb" gives just two lines. A line holding only
            // spaces is kept and is tokenized like any other line.
            string[] lines = text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0) return table;

            const int headerRowLine = 0;
            string headerLine = lines[headerRowLine];

            BuildColumnHeaders(headerLine, table);

            IEnumerable<string> dataLines = lines.Skip(1);
            foreach (string line in dataLines)
            {
                AddDataRow(line, table);
            }

            return table;
        }

        private static void AddDataRow(string line, DataTable table)
        {
            DataRow row = table.NewRow();

            IList<string> tokens = CsvTokenizer.TokenizeLine(line);
            if (tokens.Count != table.Columns.Count)
                throw new InvalidOperationException("Data Row does not have same field count as header row.");

            for (int i = 0; i < tokens.Count; i++)
            {
                row[i] = tokens[i];
            }

            table.Rows.Add(row);
        }

        private static void BuildColumnHeaders(string headerLine, DataTable table)
        {
            IList<string> tokens = CsvTokenizer.TokenizeLine(headerLine);
            foreach (string t in tokens)
            {
                try
                {
                    table.Columns.Add(t);
                }
                catch (DuplicateNameException e)
                {
                    // A repeated header name is reported as InvalidOperationException, the same
                    // type that the row count check and the tokenizer throw.
                    throw new InvalidOperationException(e.Message, e);
                }
            }
        }
    }
}
