/*
 * Acts as a catch-all sync processor that writes a record straight into the table named by its
 * type, using raw SQL on the EF context's own connection for PostgreSQL or SQL Server. ProcessData
 * first stores the detected provider in databaseProvider, which every SQL-building helper switches
 * on, so it must run before them. It then validates names and sends patch and put to PatchRecord
 * and delete to a direct DELETE. PatchRecord reads the table's columns from information_schema,
 * reshapes the fields, skips records older than the stored row and upserts with values bound
 * through ColumnValueConverter.
 */
using BraneMex.CXMobile.Services.DeviceSync.Services;
using BraneMex.CXMobile.Services.DeviceSync.Models;
using BraneMex.CXMobile.Services.CX5Api.Repository;
using BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;
using Microsoft.Extensions.Logging;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using BraneMex.CXMobile.Services.CXDatabase;

namespace BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;

[ProcessorTypeSelector("*")]
internal class UnhandledRecordProcessor : ISyncDataProcessor
{
    private ILogger<UnhandledRecordProcessor> _logger;
    private ColumnValueConverter _converter;

    public const string PropagationIdColumn = "HubPropagationId";

    /// <summary>
    /// Table and column names are spliced into SQL text because they cannot be bound as parameters,
    /// so each must match this pattern: a letter or underscore, then letters, digits or
    /// underscores. "Mission" and "Date_2" pass; "Order Item", or any name containing quotes or
    /// brackets, fails.
    /// </summary>
    private static readonly Regex SafeIdentifier = new(@"^[A-Za-z_][A-Za-z0-9_]*$");

    private enum DatabaseProvider
    {
        PostgreSQL,
        SqlServer
    }

    /// <summary>
    /// Set on each ProcessData call and read by GetSchema, GetQuotedIdentifier and the SQL
    /// switches. While it is null, those switches throw NotSupportedException and
    /// GetQuotedIdentifier returns the bare name.
    /// </summary>
    private DatabaseProvider? databaseProvider = null;

    public UnhandledRecordProcessor(ILogger<UnhandledRecordProcessor> logger, ColumnValueConverter converter)
    {
        _logger = logger;
        _converter = converter;
    }

    public bool CanProcessData(Data data)
    {
        // Can process any data as a fallback handler
        return true;
    }

    public bool IsCxApiRequest => false;

    public Task<bool> ProcessData(Data data, CxCoreDbContext dbContext)
    {
        var provider = dbContext.Database.ProviderName;
        // Only these two exact EF Core provider names are recognised; any other provider throws
        // instead of returning false.
        databaseProvider = provider switch
        {
            "Npgsql.EntityFrameworkCore.PostgreSQL" => DatabaseProvider.PostgreSQL,
            "Microsoft.EntityFrameworkCore.SqlServer" => DatabaseProvider.SqlServer,
            _ => throw new NotSupportedException($"Database provider '{dbContext.Database.ProviderName}' is not supported")
        };

        // The record's type is used as the table name, and it is checked before the operation so a
        // bad name is rejected whatever the operation is.
        var tableName = data.type;
        if (tableName == null)
        {
            _logger.LogWarning("Data type is null, cannot process unhandled record");
            return Task.FromResult(false);
        }

        if (!IsSafeIdentifier(tableName))
        {
            _logger.LogWarning("Data type is not a valid table name, cannot process unhandled record");
            return Task.FromResult(false);
        }

        if (data.op == null)
        {
            _logger.LogWarning("Data operation is null for table {TableName}, Id: {Id}", tableName, data.id);
            return Task.FromResult(false);
        }

        // Handle patch and put operations
        if (data.op.Equals("patch", StringComparison.OrdinalIgnoreCase) ||
            data.op.Equals("put", StringComparison.OrdinalIgnoreCase))
        {
            if (data.data == null)
            {
                _logger.LogWarning("Data for operation '{Operation}' is null for table {TableName}, Id: {Id}",
                    data.op, tableName, data.id);
                return Task.FromResult(false);
            }

            // Copies the incoming fields so the removals and additions PatchRecord makes leave
            // data.data unchanged.
            var fields = new Dictionary<string, object>(data.data);
            return Task.FromResult(PatchRecord(data.id, data.op, fields, dbContext, tableName));
        }

        // Handle delete operations
        if (data.op.Equals("delete", StringComparison.OrdinalIgnoreCase))
        {
            if (data.id == null)
            {
                _logger.LogWarning("Id is null for delete operation on table {TableName}", tableName);
                return Task.FromResult(false);
            }

            // The table name is quoted for the provider after passing the identifier check, while
            // the Id value is bound as the @Id parameter.
            var sql = databaseProvider switch
            {
                DatabaseProvider.PostgreSQL => $"DELETE FROM \"{tableName}\" WHERE \"Id\" = @Id;",
                DatabaseProvider.SqlServer => $"DELETE FROM [{tableName}] WHERE [Id] = @Id;",
                _ => throw new NotSupportedException($"Database provider '{databaseProvider}' is not supported")
            };

            using var cmd = dbContext.Database.GetDbConnection().CreateCommand();
            cmd.CommandText = sql;

            // The schema is read here only so the Id parameter gets the right type, a Guid when
            // the Id column is uuid or uniqueidentifier.
            AddIdParameterToCommand(data.id, GetSchema(dbContext, tableName), cmd);

            var rowsAffected = cmd.ExecuteNonQuery();
            _logger.LogInformation(
                "Deleted unhandled record for table {TableName}, Id: {Id}, RowsAffected: {RowsAffected}",
                tableName, data.id, rowsAffected);

            // Returns true whatever the row count, so deleting an Id that is not in the table
            // still counts as processed.
            return Task.FromResult(true);
        }

        _logger.LogWarning("Unhandled operation '{Operation}' for table {TableName}, Id: {Id}", data.op, tableName, data.id);
        return Task.FromResult(false);
    }

    private bool PatchRecord(string dataId, string operation, Dictionary<string, object> fields, CxCoreDbContext dbContext, string tableName)
    {
        // Every key is checked before anything runs, so one bad field name rejects the whole
        // record without touching the database.
        if (fields.Keys.Any(k => !IsSafeIdentifier(k)))
        {
            _logger.LogWarning("Invalid field name in data for table {TableName}, Id: {Id}", tableName, dataId);
            return false;
        }

        var columnSchema = GetSchema(dbContext, tableName);

        // Remove Id field as it's handled separately
        if (fields.ContainsKey("Id"))
        {
            fields.Remove("Id");
        }

        // Mission.IsActive is never written from sync data. For a Message patch, the group key,
        // sender and receiver are dropped as well. This keeps them out of both the update and the
        // insert lists, unless the non-nullable default step below adds them back with a default.
        if (tableName == "Mission" && fields.ContainsKey("IsActive"))
        {
            fields.Remove("IsActive");
        }

        if (tableName == "Message" && operation == "patch")
        {
            fields.Remove("MessageGroupKey");
            fields.Remove("SenderId");
            fields.Remove("ReceiverId");
        }

        AddPropagationId(dataId, fields, tableName, columnSchema);

        // Build UPSERT SQL (insert or update on conflict)
        // Note: This is a generic implementation - columns may not exist in target table
        var updateFields = string.Join(", ", fields.Keys.Select(k => $"\"{k}\" = EXCLUDED.\"{k}\""));
        // Both SET lists are fixed here, after AddPropagationId but before Priority and the
        // non-nullable defaults are added, so those extra columns only take part in an insert. For
        // example, incoming Name and DateModified on a table with HubPropagationId give a SET list
        // of those three columns. A NOT NULL column missing from the input is filled in only for a
        // new row.
        var updateFieldsSqlServer = string.Join(", ", fields.Keys.Select(k => $"target.[{k}] = source.[{k}]"));

        if (tableName == "Message" && !fields.ContainsKey("Priority"))
        {
            // Category is compared as text, so an int 8 or a string "8" both skip the default. A
            // missing Category yields null, which is not "8", so Priority 0 is added.
            if (fields.GetValueOrDefault("Category")?.ToString() != "8") // Chat message
            {
                fields.Add("Priority", 0);
            }
        }

        // Columns that information_schema reports as NOT NULL and that the input lacks get the
        // converter's default for their type, so an insert does not fail on them. Id is excluded
        // because it is bound separately as @Id.
        foreach (var column in columnSchema.Where(c => !c.Value.IsNullable))
        {
            if (!fields.ContainsKey(column.Key) && !column.Key.Equals("Id", StringComparison.OrdinalIgnoreCase))
            {
                fields.Add(column.Key, ColumnValueConverter.GetDefaultValue(column.Value));
            }
        }

        var insertColumns = string.Join(", ", fields.Keys.Select(k => GetQuotedIdentifier(k)));
        var insertValues = string.Join(", ", fields.Keys.Select(k => "@" + k));
        var sourceColumnNames = fields.Keys;
        var insertValuesSqlServer = string.Join(", ", fields.Keys.Select(k => $"@{k} AS [{k}]"));

        // PostgreSQL upserts with INSERT ... ON CONFLICT on "Id", taking the new values from
        // EXCLUDED. SQL Server uses MERGE with a one-row source built from the same parameters and
        // matched on Id.
        var sql = databaseProvider switch
        {
            DatabaseProvider.PostgreSQL => $@"INSERT INTO ""{tableName}"" (""Id"", {insertColumns})
VALUES (@Id, {insertValues})
ON CONFLICT (""Id"") DO UPDATE SET {updateFields};",

            DatabaseProvider.SqlServer => $@"MERGE INTO [{tableName}] AS target
USING (SELECT @Id AS [Id], {insertValuesSqlServer}) AS source
ON target.[Id] = source.[Id]
WHEN MATCHED THEN
    UPDATE SET {updateFieldsSqlServer}  -- only user-provided columns
WHEN NOT MATCHED THEN
    INSERT ([Id], {sourceColumnNames.Select(c => $"[{c}]").Aggregate((a, b) => a + ", " + b)})
    VALUES (source.[Id], {sourceColumnNames.Select(c => $"source.[{c}]").Aggregate((a, b) => a + ", " + b)});",

            _ => throw new NotSupportedException($"Database provider '{databaseProvider}' is not supported")
            };

        // Writes older than the stored row are skipped: if the stored DateModified is 10:05 UTC
        // and the incoming one is 10:00 UTC, the method returns false without writing, while an
        // equal or later value proceeds. A side that cannot be parsed becomes null, and a lifted
        // comparison with null is false, so the write then goes ahead.
        var incomingTimestampObject = fields.GetValueOrDefault("DateModified");
        if (incomingTimestampObject != null)
        {
            var incomingTimestamp = GetDateTimeFromObject(incomingTimestampObject);

            using var cmd = dbContext.Database.GetDbConnection().CreateCommand();
            cmd.CommandText = databaseProvider switch
            {
                DatabaseProvider.PostgreSQL => $@"SELECT ""DateModified"" FROM ""{tableName}"" WHERE ""Id"" = @Id;",
                DatabaseProvider.SqlServer => $@"SELECT [DateModified] FROM [{tableName}] WHERE [Id] = @Id;",
                _ => throw new NotSupportedException($"Database provider '{databaseProvider}' is not supported")
            };

            AddIdParameterToCommand(dataId, columnSchema, cmd);


            // ExecuteScalar gives null when no row has this Id, meaning a new record, which is
            // logged and then inserted. A stored NULL comes back as DBNull, which parses to null
            // below.
            var result = cmd.ExecuteScalar();

            if (result != null)
            {
                var dbTimestamp = GetDateTimeFromObject(result);

                if (incomingTimestamp < dbTimestamp)
                {
                    _logger.LogInformation(
                        "Skipping update for table {TableName}, Id: {Id} because DateModified {DateModified} is older than database value {DbDateModified}",
                        tableName, dataId, incomingTimestamp, dbTimestamp);
                    return false;
                }
                else
                {
                    _logger.LogTrace(
                        "Proceeding with update for table {TableName}, Id: {Id} because DateModified {DateModified} is newer than database value {DbDateModified}",
                        tableName, dataId, incomingTimestamp, dbTimestamp);
                }
            }
            else
                _logger.LogWarning(
                    "Could not retrieve DateModified from database for table {TableName}, Id: {Id}. Proceeding with update",
                    tableName, dataId);
        }

        using var dbCmd = dbContext.Database.GetDbConnection().CreateCommand();
        dbCmd.CommandText = sql;

        AddIdParameterToCommand(dataId, columnSchema, dbCmd);

        // Add field parameters
        foreach (var field in fields)
        {
            // A key that is not a column of the table leaves column null, and that null is what
            // the converter receives.
            columnSchema.TryGetValue(field.Key, out var column);
            var param = dbCmd.CreateParameter();
            param.ParameterName = field.Key;
            param.Value = _converter.ToDbValue(field.Key, field.Value, column);
            _converter.ApplyDbType(param, column);
            dbCmd.Parameters.Add(param);
        }

        var rowsAffected = dbCmd.ExecuteNonQuery();
        _logger.LogInformation(
            "Processed unhandled record for table {TableName}, Id: {Id}, RowsAffected: {RowsAffected}",
            tableName, dataId, rowsAffected);

        return rowsAffected > 0; // Consider successful if any row was affected
    }

    /// <summary>
    /// Normalises a timestamp to UTC. A DateTimeOffset keeps its instant, a DateTime's clock value
    /// is given a zero offset, and anything else is parsed from its text, with text lacking an
    /// offset read as UTC. Unparseable input, such as an empty string, returns null.
    /// </summary>
    private static DateTimeOffset? GetDateTimeFromObject(object raw)
    {
        switch (raw)
        {
            case DateTimeOffset dto:
                return dto.ToUniversalTime();

            case DateTime dt:
                // Assume UTC if no offset info
                return new DateTimeOffset(dt, TimeSpan.Zero).ToUniversalTime();

            default:
                if (DateTimeOffset.TryParse(raw.ToString(), null, System.Globalization.DateTimeStyles.AssumeUniversal, out var parsed))
                    return parsed.ToUniversalTime();
                return null; // unable to parse correctly
        }
    }

    private static void AddIdParameterToCommand(string dataId, Dictionary<string, ColumnDefinition> columnSchema, DbCommand cmd)
    {
        var idColumn = columnSchema.GetValueOrDefault("Id");
        var idParam = cmd.CreateParameter();
        if (idColumn != null)
        {
            if (idColumn.DataType.Equals("uuid", StringComparison.OrdinalIgnoreCase)
                || idColumn.DataType.Equals("uniqueidentifier", StringComparison.OrdinalIgnoreCase))
            {
                idParam.ParameterName = "Id";
                idParam.Value = Guid.Parse(dataId);
                cmd.Parameters.Add(idParam);
            }
            else
            {
                idParam.ParameterName = "Id";
                idParam.Value = dataId;
                cmd.Parameters.Add(idParam);
            }
        }
        else
        {
            idParam.ParameterName = "Id";
            idParam.Value = dataId;
            cmd.Parameters.Add(idParam);
        }
    }

    /// <summary>
    /// Only tables with a HubPropagationId column get one. Its value is "resync-trigger/" plus
    /// DateModified in round-trip format, which ends in +00:00 because the timestamp is UTC. A
    /// missing DateModified is set to UtcNow when the table has that column, which also writes it
    /// to the record. Without a usable DateModified, no propagation ID is set.
    /// </summary>
    private void AddPropagationId(string dataId, Dictionary<string, object>? fields, string tableName, Dictionary<string, ColumnDefinition> columnSchema)
    {
        if (columnSchema.GetValueOrDefault(PropagationIdColumn) != null && fields != null)
        {
            var dateModified = fields.GetValueOrDefault("DateModified");

            if (dateModified == null)
            {
                if (columnSchema.ContainsKey("DateModified"))
                {
                    DateTimeOffset now = DateTimeOffset.UtcNow;
                    fields["DateModified"] = now;
                    dateModified = now;
                    _logger.LogDebug("DateModified was not set for record with Id {Id} in table {TableName}. Defaulting to UtcNow", dataId, tableName);
                }
                else
                    _logger.LogWarning("DateModified column is missing from schema for record with Id {Id} in table {TableName}. Cannot set propagation ID", dataId, tableName);
            }

            if (dateModified != null)
            {
                var timestamp = GetDateTimeFromObject(dateModified);
                if (!timestamp.HasValue)
                {
                    _logger.LogWarning("Could not parse DateModified value '{Value}' as DateTimeOffset for record with Id {Id} in table {TableName}. Cannot set propagation ID",
                        dateModified, dataId, tableName);
                    return;
                }

                var propagationId = $"resync-trigger/{timestamp.Value:O}";

                fields[PropagationIdColumn] = propagationId;
            }
        }
    }

    /// <summary>
    /// Reads the name, nullability and data type of each column of the table, limited to the public
    /// schema on PostgreSQL and to the current database on SQL Server, with the table name bound as
    /// a parameter. Keys are compared case-sensitively, and an unknown table gives an empty
    /// dictionary. A column counts as nullable unless is_nullable is exactly "NO".
    /// </summary>
    private Dictionary<string, ColumnDefinition> GetSchema(CxCoreDbContext dbContext, string tableName)
    {
        using var cmd = dbContext.Database.GetDbConnection().CreateCommand();

        cmd.CommandText = databaseProvider switch
        {
            DatabaseProvider.PostgreSQL => @"
SELECT column_name, is_nullable, data_type
FROM information_schema.columns
WHERE table_schema = 'public' AND table_name = @tableName",

            DatabaseProvider.SqlServer => @"
SELECT column_name, is_nullable, data_type
FROM information_schema.columns
WHERE table_catalog = DB_NAME() AND table_name = @tableName",

            _ => throw new NotSupportedException($"Database provider '{databaseProvider}' is not supported")
        };

        var tableParam = cmd.CreateParameter();
        tableParam.ParameterName = "tableName";
        tableParam.Value = tableName;
        cmd.Parameters.Add(tableParam);

        var columnNames = new Dictionary<string, ColumnDefinition>();

        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            var columnName = reader.GetString(0);
            var nullString = reader.GetString(1);
            var dataType = reader.GetString(2);
            columnNames.Add(columnName, new ColumnDefinition(columnName, dataType, nullString != "NO"));
        }

        return columnNames;
    }

    private string GetQuotedIdentifier(string identifier)
    {
        return databaseProvider switch
        {
            DatabaseProvider.PostgreSQL => $"\"{identifier}\"",
            DatabaseProvider.SqlServer => $"[{identifier}]",
            _ => identifier
        };
    }

    private static bool IsSafeIdentifier(string identifier)
    {
        return SafeIdentifier.IsMatch(identifier);
    }
}
