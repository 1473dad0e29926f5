/*
 * Fallback PostgreSQL connection strings, one database per context, on the loopback host and
 * default port, with SSL off and no credentials.
 */
namespace MiviZo.Configurator.AppSettings
{
    public static class PostgreSqlDefaultConnectionStrings
    {
        /// <summary>
        /// "Include Error Detail" here is removed again by DbExistenceContext before it opens a
        /// connection.
        /// </summary>
        public const string CoreEntitiesContext = "Host=127.0.0.1;Port=5432;Database=cx5_core;SSL Mode=disable;Include Error Detail=True;";

        public const string DocumentArchiveContext = "Host=127.0.0.1;Port=5432;Database=cx5_documents;SSL Mode=disable;Include Error Detail=True;";

        public const string LogEntitiesContext = "Host=127.0.0.1;Port=5432;Database=cx5_logs;SSL Mode=disable;Include Error Detail=True;";
    }
}
