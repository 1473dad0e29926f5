using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;

/// <summary>
/// Converts JSON-deserialized column values to proper .NET types based on the database schema.
///
/// JSON round-trips (e.g., when Android caches sync data in an offline SQLite and re-POSTs it)
/// turn typed values into <see cref="JsonElement"/> objects. Postgres strictly enforces types
/// (timestamptz, uuid, bool, etc.) and rejects JsonElement with "Cannot write DateTime with
/// Kind=Unspecified…". This converter unwraps those elements and coerces strings back to their
/// proper .NET types (DateTimeOffset, TimeSpan, Guid) so Npgsql can send the right wire format.
/// </summary>
internal class ColumnValueConverter
{
    public static readonly Guid DefaultSiteId = Guid.Parse("39C03AE7-ADCB-4E3E-890C-8F9E958F57A3");

    private readonly ILogger<ColumnValueConverter> _logger;

    public ColumnValueConverter(ILogger<ColumnValueConverter> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Converts a raw value from the sync payload to a database-compatible value (object)
    /// before it is bound to an <see cref="DbParameter"/>. Prefer assigning to
    /// <c>param.Value</c> (as typed object) rather than <c>param.Value = (object)value</c>
    /// so Npgsql can infer the correct DbType.
    /// </summary>
    public object ToDbValue(string columnName, object? rawValue, ColumnDefinition? colDef)
    {
        // SiteId is always the well-known default regardless of value.
        if (colDef?.Name == "SiteId")
            return DefaultSiteId;

        // Null returns before the JSON unwrapping step, but only after the SiteId override, so a
        // null SiteId still becomes DefaultSiteId.
        if (rawValue is null)
            return DBNull.Value;

        // ── Step 1: unwrap JsonElement deserialized by System.Text.Json ───────────
        var value = rawValue is JsonElement je
            ? UnwrapJsonElement(je, columnName, colDef)
            : rawValue;

        // SQLNull sentinel for null-valued JSON fields.
        if (value is DBNull)
            return DBNull.Value;

        // ── Step 2: enforce the schema-declared type ──────────────────────────────
        if (colDef is not null)
            value = ApplySchemaCoercion(value, columnName, colDef);

        // ── Step 3: name-based heuristics for common patterns ─────────────────────
        value = ApplyNameHeuristics(value, columnName, colDef);

        return value;
    }

    /// <summary>
    /// Sets an explicit <see cref="DbParameter.DbType"/> hint on <paramref name="param"/> after
    /// the value has been assigned. Call this when sending UUID values to SQL Server.
    /// Npgsql-based PostgreSQL databases do NOT need explicit DbType — Npgsql reads the runtime
    /// value type (<c>Guid</c>) directly and maps it to <c>uuid</c>.
    /// </summary>
    public void ApplyDbType(DbParameter param, ColumnDefinition? colDef)
    {
        // Only Guid values get a hint. A uuid column whose value stayed a string because it failed
        // to parse is left alone.
        if (colDef is null || param.Value is not Guid)
            return;

        // For SQL Server (uniqueidentifier): set DbType.Guid so the driver treats the
        // parameter as a GUID rather than a generic object.
        // For Npgsql (uuid): do NOT set an explicit DbType — Npgsql's default mapping of
        // Guid → uuid is correct and setting DbType.Guid can cause issues with certain
        // Npgsql configurations.
        if (!colDef.DataType.Equals("uuid", StringComparison.OrdinalIgnoreCase) &&
            !colDef.DataType.Equals("uniqueidentifier", StringComparison.OrdinalIgnoreCase))
            return;

        // When this variable is "true" in any case, DbType is left unset. When it is unset or has
        // any other value, DbType.Guid is applied.
        var isPostgres = Environment.GetEnvironmentVariable("CGM_USE_STRING_AS_UUID")
            ?.Equals("true", StringComparison.OrdinalIgnoreCase) ?? false;

        if (!isPostgres)
            param.DbType = DbType.Guid;
    }

    // ── private helpers ──────────────────────────────────────────────────────────

    /// <summary>Unwraps a <see cref="JsonElement"/> to a natural .NET type.</summary>
    private object UnwrapJsonElement(JsonElement je, string columnName, ColumnDefinition? colDef)
    {
        return je.ValueKind switch
        {
            JsonValueKind.Null => DBNull.Value,
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            // Always unwrap as string first; schema coercion in Step 2 handles date/uuid parsing.
            JsonValueKind.String => je.GetString() ?? (object)DBNull.Value,
            JsonValueKind.Number => UnwrapNumber(je, columnName, colDef),
            _ => DBNull.Value
        };
    }

    private object UnwrapNumber(JsonElement je, string columnName, ColumnDefinition? colDef)
    {
        var dt = colDef?.DataType ?? "";

        // ── Numeric coercion ────────────────────────────────────────────────────────
        // Match on schema type names: PostgreSQL (integer, smallint, etc.) and SQL Server
        // (int, tinyint, etc.) both appear in practice. Unknown types default to decimal for
        // backward compatibility with any existing non-typed numeric columns.
        
        // Integer types → int
        if (dt.Equals("integer", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("int", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("int4", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("smallint", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("tinyint", StringComparison.OrdinalIgnoreCase))
        {
            // GetInt32 throws when the number has a fraction or falls outside the int range.
            // Nothing here catches that, so a value like 3.5 for an integer column fails the whole
            // conversion.
            return je.GetInt32();
        }
        
        // Long/bigint types → long
        if (dt.Equals("bigint", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("int8", StringComparison.OrdinalIgnoreCase))
        {
            return je.GetInt64();
        }
        
        // Boolean-as-bit types (some databases use bit(1) or tinyint(1) for booleans)
        if (dt.Equals("boolean", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("bit", StringComparison.OrdinalIgnoreCase))
        {
            // Any nonzero integer becomes true, for example 2 becomes true. A fractional number
            // throws in GetInt32.
            var intVal = je.GetInt32();
            return Convert.ToBoolean(intVal);
        }

        // ── Time as numeric fallback ────────────────────────────────────────────────
        // A numeric value for a time column is read as microseconds from midnight.
        if (IsTimeType(dt))
        {
            _logger.LogDebug(
                "Column {Column}: interpreting numeric {Value} as TimeSpan (microseconds from midnight)",
                columnName, je.GetRawText());
            // Fractional input is allowed, so 5400000000 becomes 01:30:00. GetDouble can lose
            // precision for very large values.
            return TimeSpan.FromMicroseconds(je.GetDouble());
        }

        // A numeric value for a timestamp column is read as epoch milliseconds.
        if (IsTimestampType(dt))
            return DateTimeOffset.FromUnixTimeMilliseconds(je.GetInt64());

        // Column types not listed here, including an empty type when colDef is null, come back as
        // decimal. GetDecimal throws on values outside the decimal range.
        return je.GetDecimal();
    }

    /// <summary>
    /// Enforces the coercion dictated by the column's schema <c>DataType</c>.
    /// The schema is authoritative: a value coming in as any JSON shape is coerced toward
    /// the column's declared type whenever the raw payload allows it.
    /// </summary>
    private object ApplySchemaCoercion(object value, string columnName, ColumnDefinition colDef)
    {
        var dt = colDef.DataType;

        // Timestamp and time checks must stay ahead of the uuid and boolean branches because
        // IsTimeType and IsTimestampType match by prefix. "timestamptz" is caught here, never by
        // the time branch.
        if (IsTimestampType(dt))
        {
            if (value is string s)
                value = ParseDateTimeOffset(s, columnName);

            // Postgres timestamptz stores instants in UTC; normalize incoming
            // DateTimeOffset values (including those already deserialized by
            // System.Text.Json, e.g. "2026-05-20T16:00:00+02:00") to prevent zone drift
            // when Npgsql writes timestamp with time zone.
            if (IsPostgresTimestampWithTimeZoneType(dt) && value is DateTimeOffset)
                return ((DateTimeOffset)value).ToUniversalTime();

            return value;
        }

        if (IsTimeType(dt))
        {
            if (value is string s)
            {
                // Invariant culture accepts forms like "13:45:30" and "1.02:00:00". The second
                // form is one day and two hours, which is outside a time-of-day column's range.
                if (TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out var ts))
                {
                    _logger.LogDebug(
                        "Column {Column}: parsed time string '{Raw}' → {Parsed}",
                        columnName, s, ts);
                    return ts;
                }

                _logger.LogWarning(
                    "Column {Column}: unable to parse '{Raw}' as TimeSpan, keeping raw string",
                    columnName, s);
            }
            return value;
        }

        if (dt.StartsWith("bytea", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("varbinary", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("binary", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("image", StringComparison.OrdinalIgnoreCase))
        {
            if (value is string s)
            {
                try
                {
                    // A string that is not valid base64 is logged and kept as a string rather than
                    // turning into null.
                    return Convert.FromBase64String(s);
                }
                catch (FormatException ex)
                {
                    _logger.LogWarning(ex,
                        "Column {Column}: failed to base64-decode '{Raw}', keeping raw string",
                        columnName, s);
                }
            }
            return value;
        }

        if (dt.Equals("uuid", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("uniqueidentifier", StringComparison.OrdinalIgnoreCase))
        {
            // Try to parse UUIDs that arrived as strings (e.g., coming back from the
            // Android cache). Npgsql can technically bind strings to uuid columns on
            // INSERT/UPDATE, but keeping a proper Guid end-to-end is safer.
            if (value is string s && Guid.TryParse(s, out var guid))
            {
                _logger.LogDebug(
                    "Column {Column}: parsed GUID '{Raw}'",
                    columnName, s);
                return guid;
            }
            return value;
        }

        if (dt.Equals("boolean", StringComparison.OrdinalIgnoreCase) ||
            dt.Equals("bit", StringComparison.OrdinalIgnoreCase))
            return value switch
            {
                bool b => b,
                string s when bool.TryParse(s, out var b) => b,
                decimal d => d != 0m,
                int i => i != 0,
                ulong u => u != 0UL,
                long l => l != 0L,
                uint ui => ui != 0U,
                short sh => sh != 0,
                byte b => b != 0,
                sbyte sb => sb != 0,
                ushort us => us != 0,
                _ => value
            };

        return value;
    }

    /// <summary>
    /// Applies heuristics based on the column name when the schema type is unknown or generic.
    /// Keeps the same behaviour the old <c>DateTimeOffset.TryParse</c> attempt provided for
    /// columns whose names end in <c>"Date"</c> but whose schema type is <c>string</c> or missing.
    /// </summary>
    private object ApplyNameHeuristics(object value, string columnName, ColumnDefinition? colDef)
    {

        // This check is case-sensitive and matches anywhere in the name, so "UpdatedDate" and
        // "DateCreated" match while "updatedate" does not. It runs after schema coercion, so a
        // string the timestamp branch already turned into a DateTimeOffset is not parsed twice.
        if (columnName.Contains("Date", StringComparison.Ordinal))
        {
            if (value is string s)
                return ParseDateTimeOffset(s, columnName);
        }

        return value;
    }

    private object ParseDateTimeOffset(string raw, string columnName)
    {
        var trimmed = raw.Trim();

        // Postgres timestamp sentinels. The Android client collapses these to epoch millis
        // before caching, so we won't see them via the normal sync path, but the parser is
        // here for completeness.
        if (trimmed.Equals("-infinity", StringComparison.OrdinalIgnoreCase))
            return DateTimeOffset.MinValue;
        // The infinity words map to the DateTimeOffset range ends and skip ToUniversalTime, which
        // keeps the extreme values from being shifted past the valid range.
        if (trimmed.Equals("infinity", StringComparison.OrdinalIgnoreCase) ||
            trimmed.Equals("+infinity", StringComparison.OrdinalIgnoreCase))
            return DateTimeOffset.MaxValue;

        // First try with AssumeUniversal, so values without an offset are taken as UTC.
        if (DateTimeOffset.TryParse(
                trimmed,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal,
                out var dto))
        {
            _logger.LogDebug(
                "Column {Column}: parsed '{Raw}' → {Parsed} (offset {Offset})",
                columnName, trimmed, dto, dto.Offset);
            // The result is always shifted to offset zero. Input "2026-05-20T16:00:00+02:00"
            // becomes 14:00:00 +00:00, the same instant.
            return dto.ToUniversalTime();
        }

        // Fallback: use DateTimeOffset.TryParse with AssumeUniversal.
        if (DateTimeOffset.TryParse(
                trimmed,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces
                | DateTimeStyles.AllowTrailingWhite
                | DateTimeStyles.AllowInnerWhite
                | DateTimeStyles.AssumeUniversal,
                out dto))
        {
            _logger.LogDebug(
                "Column {Column}: parsed '{Raw}' → {Parsed} (offset {Offset})",
                columnName, trimmed, dto, dto.Offset);
            return dto.ToUniversalTime();
        }

        _logger.LogWarning(
            "Column {Column}: unable to parse '{Raw}' as DateTimeOffset, using raw string",
            columnName, trimmed);
        // The trimmed input goes back unchanged as a string, so the caller still receives a value
        // and the database decides whether to accept it.
        return trimmed;
    }

    // ── type classification helpers ──────────────────────────────────────────────

    private static bool IsTimeType(string dataType) =>
        dataType.StartsWith("time", StringComparison.OrdinalIgnoreCase) &&
        !dataType.StartsWith("timestamp", StringComparison.OrdinalIgnoreCase);

    private static bool IsTimestampType(string dataType) =>
        dataType.StartsWith("timestamp", StringComparison.OrdinalIgnoreCase) ||
        dataType.StartsWith("datetime", StringComparison.OrdinalIgnoreCase) ||
        dataType.Equals("datetimeoffset", StringComparison.OrdinalIgnoreCase) ||
        dataType.Equals("smalldatetime", StringComparison.OrdinalIgnoreCase);

    private static bool IsPostgresTimestampWithTimeZoneType(string dataType)
    {
        var normalized = dataType.Trim();
        return normalized.Equals("timestamptz", StringComparison.OrdinalIgnoreCase) ||
               normalized.Equals("timestamp with time zone", StringComparison.OrdinalIgnoreCase);
    }

    // ── default-value helper (for DBNull substitution on fill) ───────────────────

    /// <summary>
    /// Returns the type-appropriate default value when a DB column is NULL.
    /// Keeping this here makes it easy to swap defaults without searching scattered code.
    /// </summary>
    public static object GetDefaultValue(ColumnDefinition columnDef)
    {
        // These name checks win over the schema type. DateCreated takes the current UTC time even
        // when its type would map elsewhere.
        if (columnDef.Name == "SiteId") return DefaultSiteId;
        if (columnDef.Name == "DateCreated") return DateTimeOffset.UtcNow;

        // Use the schema-declared type to pick an appropriate empty value.
        // Extract the base type name before any suffix qualifiers
        // (e.g. "character varying" → "character", "timestamp with time zone" → "timestamp").
        var baseType = columnDef.DataType.Split(' ')[0].ToLowerInvariant();
        // The switch keys on the first space-separated word only, lower-cased, so "timestamp with
        // time zone" matches "timestamp" and "double precision" matches "double". A type not
        // listed, such as "date" or "bytea", yields DBNull.Value.
        return baseType switch
        {
            // PostgreSQL / common aliases
            "timestamp" or "timestamptz"             => DateTimeOffset.UtcNow,
            "boolean"                                => false,
            "integer" or "tinyint" or "int4" or "int8" or "smallint" or "bigint" => 0,
            "numeric" or "decimal" or "double"        => 0m,
            "uuid"                                    => Guid.NewGuid(),
            "character" or "varchar" or "text"          => "",
            "json" or "jsonb"                          => "{}",

            // SQL Server aliases
            "time" or "timetz"                       => TimeSpan.Zero,
            "datetime2" or "datetime" or "smalldatetime" or "datetimeoffset" => DateTimeOffset.UtcNow,
            "bit"                                    => false,
            "int"                                    => 0,
            "real" or "money" or "float" or "smallmoney" => 0m,
            "uniqueidentifier"                        => Guid.NewGuid(),
            "char" or "nvarchar" or "nchar" or "ntext" => "",

            _ => DBNull.Value
        };
    }
}
