// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper: the modules' stored procedures are
// PostgreSQL functions here, run through Npgsql in place of SQL Server.
using System;
using System.Data;
using Npgsql;

namespace Microsoft.ApplicationBlocks.Data
{
    public static class SqlHelper
    {
        /// <summary>Runs the function and returns its rows, read into memory; the connection is
        /// closed before the reader is returned.</summary>
        public static IDataReader ExecuteReader(string connectionString, string spName, params object[] parameterValues)
        {
            DataTable table = new DataTable();
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            using (NpgsqlCommand command = CreateCommand(connection, spName, parameterValues))
            {
                connection.Open();
                using (IDataReader reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
            }
            return table.CreateDataReader();
        }

        public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            using (NpgsqlCommand command = CreateCommand(connection, spName, parameterValues))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        private static NpgsqlCommand CreateCommand(NpgsqlConnection connection, string spName, object[] parameterValues)
        {
            NpgsqlCommand command = new NpgsqlCommand("", connection);
            // A null parameterValues throws here, unlike SqlHelper, which then runs the procedure
            // with no parameters; values bind by position as @p0, @p1 and so on, with no parameter
            // discovery.
            string[] names = new string[parameterValues.Length];
            for (int i = 0; i < parameterValues.Length; i++)
            {
                names[i] = "@p" + i;
                command.Parameters.AddWithValue(names[i], parameterValues[i] ?? DBNull.Value);
            }
            command.CommandText = "SELECT * FROM " + spName + "(" + string.Join(", ", names) + ")";
            return command;
        }
    }
}
