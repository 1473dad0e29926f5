using Microsoft.Data.SqlClient;

namespace Common;

/// <summary>
/// File locations of LocalDB databases: where the data and log files of a database are, and moving
/// them into the application's databases directory.
/// </summary>
public static class DataBaseSettings
{
    /// <summary>
    /// Reads the physical data (ROWS) and log file names of the connection's database. Throws when
    /// the database cannot be reached.
    /// </summary>
    public static void GetDBFilesDirectories(string connectionString, out string databaseFile, out string logFile)
    {
        databaseFile = null;
        logFile = string.Empty;

        using var connection = new SqlConnection(connectionString);
        connection.Open();
        using var command = new SqlCommand("SELECT type, physical_name FROM sys.database_files", connection);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            var type = Convert.ToInt32(reader.GetValue(0));
            var physicalName = reader.GetString(1);
            if (type == 0 && databaseFile == null)
            {
                databaseFile = physicalName;
            }
            else if (type == 1 && string.IsNullOrEmpty(logFile))
            {
                logFile = physicalName;
            }
        }
    }

    /// <summary>
    /// Detaches the connection's database, moves its data and log files into the databases
    /// directory and attaches it again from there.
    /// </summary>
    public static void MoveLocalDBFiles(string connectionString, string databaseFile, string logFile)
    {
        var builder = new SqlConnectionStringBuilder(connectionString);
        var databaseName = builder.InitialCatalog;
        var targetDirectory = FileSettings.ApplicationDocuments.DatabasesDirectoryPath;
        Directory.CreateDirectory(targetDirectory);

        var newDatabaseFile = Path.Combine(targetDirectory, Path.GetFileName(databaseFile));
        var newLogFile = string.IsNullOrEmpty(logFile) ? null : Path.Combine(targetDirectory, Path.GetFileName(logFile));

        builder.InitialCatalog = "master";
        builder.AttachDBFilename = string.Empty;
        using var connection = new SqlConnection(builder.ConnectionString);
        connection.Open();

        using (var detach = new SqlCommand("EXEC sp_detach_db @dbname", connection))
        {
            detach.Parameters.AddWithValue("@dbname", databaseName);
            detach.ExecuteNonQuery();
        }

        File.Move(databaseFile, newDatabaseFile);
        if (newLogFile != null && File.Exists(logFile))
        {
            File.Move(logFile, newLogFile);
        }

        const string attachSql =
            "DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@dbname) + N' ON (FILENAME = ' + QUOTENAME(@dataFile, '''') + N')' " +
            "+ CASE WHEN @logFile IS NULL THEN N'' ELSE N', (FILENAME = ' + QUOTENAME(@logFile, '''') + N')' END + N' FOR ATTACH'; EXEC (@sql);";
        using var attach = new SqlCommand(attachSql, connection);
        attach.Parameters.AddWithValue("@dbname", databaseName);
        attach.Parameters.AddWithValue("@dataFile", newDatabaseFile);
        attach.Parameters.AddWithValue("@logFile", (object)newLogFile ?? DBNull.Value);
        attach.ExecuteNonQuery();
    }
}
