/*
 * Supplies the SQL text that truncates a table named by its schema-qualified name.
 */
namespace Framework.DataAccess.Database;

public interface IDatabaseSqlProvider
{
    string GetTruncateTableSql(string schemaQualifiedTableName);
}
