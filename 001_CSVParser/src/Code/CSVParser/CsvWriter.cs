/*
 * Prints a DataTable as text lines: one line for the column names and one per row. Each value is
 * wrapped in square brackets, and values are separated by single spaces.
 */
using System.Data;
using System.IO;
using System.Linq;

namespace CSVParser
{
    public class CsvWriter
    {
        public static void Write(DataTable table, TextWriter writer)
        {
            string[] headers = table.Columns.Cast<DataColumn>().Select(x => "[" + x.ColumnName + "]").ToArray();
            string line = string.Join(" ", headers);
            writer.WriteLine(line);

            foreach (DataRow row in table.Rows)
            {
                // Values are written through ToString with no quoting or escaping.
                string[] dataValues = row.ItemArray.Select(x => "[" + x.ToString() + "]").ToArray();
                string dataLine = string.Join(" ", dataValues);
                writer.WriteLine(dataLine);
            }
        }
    }
}
