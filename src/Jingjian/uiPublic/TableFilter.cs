using System.Data;

namespace Talranor.UI
{
    internal static class TableFilter
    {
        // the rows whose column holds the value, duplicate rows removed
        public static DataTable DistinctRowsWithValue(DataTable table, string column, string value)
        {
            return new DataView(table, "[" + column + "] = '" + value.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows).ToTable(true);
        }
    }
}
