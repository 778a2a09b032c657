using System.Data;
using Npgsql;

namespace FT.IPOBL
{
    internal static class DBHelper
    {
        /// <summary>
        /// Runs the SQL, whose values are the parameters @p0, @p1, ... in the order given, and fills a table for each
        /// statement
        /// </summary>
        internal static DataSet Fill(string connectionString, string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i] ?? System.DBNull.Value);
                }
                DataSet dataSet = new DataSet();
                new NpgsqlDataAdapter(command).Fill(dataSet);
                return dataSet;
            }
        }
    }
}
