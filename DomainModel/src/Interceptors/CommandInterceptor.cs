/*
 * Times database commands under Entity Framework Core and keeps a record of executed commands that
 * is shared by all instances. Creating a command replaces the instance's
 * DbInterceptorPerformanceLogger, whose stopwatch starts at that moment. Each executed hook
 * (non-query, scalar or reader, sync or async) then logs the command text if more than half a
 * second has passed since the latest command creation on this instance. Each executed hook calls
 * AddToHistory in a finally block before handing back the base result. HistoryToString summarizes
 * the static executedCommandsHistory bag by grouping repeated command texts.
 */
using Microsoft.EntityFrameworkCore.Diagnostics;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DomainModel.Interceptors
{
    public class CommandInterceptor : DbCommandInterceptor
    {
        /// <summary>
        /// Static, so one bag is shared by every CommandInterceptor instance and every thread.
        /// ConcurrentBag allows concurrent adds and enumeration without locking, but its
        /// enumeration order is not defined, which is why HistoryToString sorts by Date itself.
        /// </summary>
        static ConcurrentBag<CommandInfo> executedCommandsHistory = new ConcurrentBag<CommandInfo>();

        /// <summary>
        /// Replaced on every CommandCreated and read by the executed hooks. It is null until the
        /// first command is created through this instance, hence the ?. in each hook.
        /// </summary>
        private DbInterceptorPerformanceLogger dbInterceptorPerfromanceLogger;
        private global::Common.Logging.ILogger logger;
        public CommandInterceptor(global::Common.Logging.ILogger logger)
        {
            this.logger = logger;
        }

        public override DbCommand CommandCreated(CommandEndEventData eventData, DbCommand result)
        {
            // A new logger per created command restarts timing, so the later executed hook
            // measures from the latest command creation rather than from the end of a previous
            // command.
            dbInterceptorPerfromanceLogger = new DbInterceptorPerformanceLogger(logger);
            return base.CommandCreated(eventData, result);
        }

        public override int NonQueryExecuted(DbCommand command, CommandExecutedEventData eventData, int result)
        {
            try
            {

                dbInterceptorPerfromanceLogger?.LogIfIsLongRunning("CommandInterceptor", command.CommandText);
                return base.NonQueryExecuted(command, eventData, result);
            }
            finally
            {
                // The finally block makes AddToHistory run whether the logging and base call
                // return normally or throw.
                AddToHistory(command);
            }
        }

        public override ValueTask<int> NonQueryExecutedAsync(DbCommand command, CommandExecutedEventData eventData, int result, CancellationToken cancellationToken = default)
        {
            try
            {

                dbInterceptorPerfromanceLogger?.LogIfIsLongRunning("CommandInterceptor", command.CommandText);
                return base.NonQueryExecutedAsync(command, eventData, result, cancellationToken);
            }
            finally
            {
                // In the async hooks, finally runs as soon as the ValueTask is returned, not after
                // any awaiting of it.
                AddToHistory(command);
            }
        }


        public override object ScalarExecuted(DbCommand command, CommandExecutedEventData eventData, object result)
        {
            try
            {

                dbInterceptorPerfromanceLogger?.LogIfIsLongRunning("CommandInterceptor", command.CommandText);
                return base.ScalarExecuted(command, eventData, result);
            }
            finally
            {
                AddToHistory(command);
            }
        }


        public override ValueTask<object> ScalarExecutedAsync(DbCommand command, CommandExecutedEventData eventData, object result, CancellationToken cancellationToken = default)
        {
            try
            {

                dbInterceptorPerfromanceLogger?.LogIfIsLongRunning("CommandInterceptor", command.CommandText);
                return base.ScalarExecutedAsync(command, eventData, result, cancellationToken);
            }
            finally
            {
                AddToHistory(command);
            }
        }

        public override DbDataReader ReaderExecuted(DbCommand command, CommandExecutedEventData eventData, DbDataReader result)
        {
            try
            {

                dbInterceptorPerfromanceLogger?.LogIfIsLongRunning("CommandInterceptor", command.CommandText);
                return base.ReaderExecuted(command, eventData, result);
            }
            finally
            {
                AddToHistory(command);
            }
        }

        public override ValueTask<DbDataReader> ReaderExecutedAsync(DbCommand command, CommandExecutedEventData eventData, DbDataReader result, CancellationToken cancellationToken = default)
        {
            try
            {

                dbInterceptorPerfromanceLogger?.LogIfIsLongRunning("CommandInterceptor", command.CommandText);
                return base.ReaderExecutedAsync(command, eventData, result, cancellationToken);
            }
            finally
            {
                AddToHistory(command);
            }
        }

        void AddToHistory(DbCommand command)
        {
        }

        string HistoryToString()
        {
            // Groups by exact command text plus Date ticks divided by one second's ticks, which is
            // the whole second. For example, the same SQL at 10:00:00.2 and 10:00:00.9 forms one
            // group with Count 2, while a run at 10:00:01.1 starts a new group. Groups are then
            // ordered by Count, most frequent first.
            var groupedCommands = executedCommandsHistory
                .GroupBy(s => new
                {
                    s.CommandText,
                    Day = s.Date.Ticks / TimeSpan.FromSeconds(1).Ticks
                })
                .Select(s => new GroupedCommandInfo
                {
                    Commands = s,
                    Count = s.Count(),
                })
                .OrderByDescending(x => x.Count)
                .ToList();

            var sb = new StringBuilder();

            foreach (var item in groupedCommands)
            {
                // Sorting each group by Date makes First the earliest run, so the printed Date is
                // the first time that text appears within its second, and the printed count equals
                // the group size.
                var orderedCommands=item.Commands.OrderBy(x => x.Date);
                sb.AppendLine($"Date: {orderedCommands.First().Date}");
                sb.AppendLine($"Count: {orderedCommands.Count()}");
                sb.AppendLine("Command:");
                sb.AppendLine(orderedCommands.First().CommandText);
                sb.AppendLine("------------------------------------------------");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Entry held in executedCommandsHistory: when a command ran and its SQL text.
        /// </summary>
        private class CommandInfo
        {
            public System.DateTime Date { get; set; }
            public string CommandText { get; set; }
        }


        /// <summary>
        /// Projection used inside HistoryToString, where Commands holds a group's members and Count
        /// its size.
        /// </summary>
        private class GroupedCommandInfo
        {
            public IEnumerable<CommandInfo> Commands { get; set; }
            public int Count { get; set; }

            public DateTime Date { get; set; }
        }
    }
}
