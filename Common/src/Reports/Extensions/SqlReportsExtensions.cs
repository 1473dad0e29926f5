/*
 * Builds SQL Server connections from encrypted connection strings in configuration, and writes
 * DataTables to a stream as CSV. The returned connections are not opened, and the caller must open
 * and dispose them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Common.Constans;
using Microsoft.Data.SqlClient;
using Microsoft.Data.SqlClient.Server;
using Microsoft.Extensions.Configuration;

namespace Common.Reports.Extensions
{
    public static class SqlReportsExtensions
    {
        public static SqlConnection GetSpecificSqlConnection(this IConfiguration configuration, string connectionName)
        {
            var cn = EncryptionConnectionStringHelper.DecryptConnectionString(configuration.GetConnectionString(connectionName), null);
            return new SqlConnection(cn);
        }

        public static IEnumerable<SqlConnection> GetAllSqlConnections(this IConfiguration configuration)
        {
            // Always returns three connections, one for each named database, each decrypted
            // separately.
            return new List<SqlConnection>
            {
                configuration.GetSpecificSqlConnection(DBNames.COMMANDX_WEB_DBNAME),
                configuration.GetSpecificSqlConnection(DBNames.COMMANDX_WEB_DOCUMENTS_DBNAME),
                configuration.GetSpecificSqlConnection(DBNames.COMMANDX_WEB_LOGSNAME)
            };
        }

        /// <summary>
        /// Each table writes its own header row followed by its rows, and the tables follow one
        /// another with no blank line between them.
        /// </summary>
        public static void CreateCSV(this IEnumerable<DataTable> dataTables, Stream stream)
        {
            try
            {
                var sw = new StreamWriter(stream);

                foreach (var dataTable in dataTables)
                {
                    int columnCount = dataTable.Columns.Count;
                    for (int i = 0; i < columnCount; i++)
                    {
                        // The header text is the column's ToString result and is written without
                        // CSV escaping.
                        sw.Write(dataTable.Columns[i]);
                        if (i < columnCount - 1)
                        {
                            sw.Write(",");
                        }
                    }
                    sw.Write(sw.NewLine);

                    // Now write all the rows.
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        for (int i = 0; i < columnCount; i++)
                        {
                            // DBNull cells become empty fields, so a row (1, DBNull, "x") prints
                            // as 1,,x.
                            if (!Convert.IsDBNull(dr[i]))
                            {
                                sw.Write(EscapeCsvField(dr[i].ToString()));
                            }
                            if (i < columnCount - 1)
                            {
                                sw.Write(",");
                            }
                        }
                        sw.Write(sw.NewLine);
                    }
                }
                // Closing the writer flushes it and also closes the caller's stream.
                sw.Close();
            }
            catch
            {
                throw;
            }
        }

        private static string EscapeCsvField(string value)
        {
            // A field is quoted only when it contains a comma, quote, CR or LF, and inner quotes
            // are doubled: a,b becomes "a,b" and 5"x becomes "5""x".
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
