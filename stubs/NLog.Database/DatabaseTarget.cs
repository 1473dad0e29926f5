// Stand-in for NLog's Database target (package NLog.Database), which no registry here serves: only the settings the
// shipped NLog configs use. Each log event runs commandText once on a new connection of the ADO.NET type that
// dbProvider names ("Npgsql.NpgsqlConnection, Npgsql"), with connectionString and the <parameter> values rendered
// for the event as strings.
using System.Data.Common;
using NLog.Config;
using NLog.Layouts;

namespace NLog.Targets
{
    [Target("Database")]
    public class DatabaseTarget : Target
    {
        /// <summary> Assembly-qualified name of the DbConnection type. </summary>
        [RequiredParameter]
        public string DBProvider { get; set; }

        [RequiredParameter]
        public Layout ConnectionString { get; set; }

        [RequiredParameter]
        public Layout CommandText { get; set; }

        [ArrayParameter(typeof(DatabaseParameterInfo), "parameter")]
        public IList<DatabaseParameterInfo> Parameters { get; } = new List<DatabaseParameterInfo>();

        protected override void Write(LogEventInfo logEvent)
        {
            var connectionType = Type.GetType(DBProvider, throwOnError: true);
            using var connection = (DbConnection)Activator.CreateInstance(connectionType);
            connection.ConnectionString = RenderLogEvent(ConnectionString, logEvent);
            connection.Open();

            using var command = connection.CreateCommand();
            command.CommandText = RenderLogEvent(CommandText, logEvent);
            foreach (var parameterInfo in Parameters)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = parameterInfo.Name;
                parameter.Value = RenderLogEvent(parameterInfo.Layout, logEvent);
                command.Parameters.Add(parameter);
            }

            command.ExecuteNonQuery();
        }
    }

    [NLogConfigurationItem]
    public class DatabaseParameterInfo
    {
        [RequiredParameter]
        public string Name { get; set; }

        [RequiredParameter]
        public Layout Layout { get; set; }
    }
}
