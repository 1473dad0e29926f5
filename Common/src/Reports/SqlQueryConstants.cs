/*
 * Holds the SQL text the report classes run. Each property builds its value anew on every read,
 * and only the size query depends on an argument.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Reports
{
    public static class SqlQueryConstants
    {
        public static string AllTablesAndRowsCount
        {
            get
            {
                // Sums rows over all partitions of the heap or clustered index of each user
                // table, so a partitioned or multi-index table counts each row once.
                return @"SELECT SCHEMA_NAME(A.schema_id) + '.' + A.Name AS TableName , SUM(B.rows) AS RecordCount  
                FROM sys.objects A  
                INNER JOIN sys.partitions B ON A.object_id = B.object_id  
                WHERE A.type = 'U' AND B.index_id IN (0, 1)  
                GROUP BY A.schema_id, A.Name;";
            }
        }

        /// <summary>
        /// Reads the Entity Framework Core migration history table, so a database without that
        /// table makes the query fail.
        /// </summary>
        public static string MigrationsQuery 
        {
            get
            {
                return "select * from __EFMigrationsHistory;";
            }
        }

        /// <summary>
        /// A new list is returned on each read, so a caller's changes do not carry over. With the
        /// left joins, a resource with no history rows still counts 1, because count(*) counts the
        /// joined row itself. The two Mission queries differ only in the EndDate filter.
        /// </summary>
        public static List<string> CommandXCountsQueries 
        {
            get
            {
                return new List<string>()
                {
                    @"select r.Id, r.Name, count(*) as HistoryNumber from Resource r left join ResourceHistory rh on rh.ResourceId = r.Id group by r.Id, r.Name order by count(*) desc;",
                    @"select r.Id, r.Name, count(*) as FMSsNumber from Resource r left join ResourceFMSHistory rfh on rfh.ResourceId = r.Id group by r.Id, r.Name order by count(*) desc;",
                    @"select r.Id, r.Name, count(*) as PositionsNumber from Resource r left join ResourcePositionHistory rph on rph.ResourceId = r.Id group by r.Id, r.Name order by count(*) desc;",
                    @"select IsLocked, IsActive, MissionState, MissionCategory, IsElsTakenover, count(*) as MissionsNumber from Mission where EndDate is not null group by IsLocked, IsActive, MissionState, MissionCategory, IsElsTakenover;",
                    @"select IsLocked, IsActive, MissionState, MissionCategory, IsElsTakenover, count(*) as MissionsNumber from Mission group by IsLocked, IsActive, MissionState, MissionCategory, IsElsTakenover;",
                    @"select r.Id, r.Name, count(*) as HistoryNumber from Resource r left join MissionResourceHistory mrh on mrh.ResourceId = r.Id where exists (select 1 from MissionResource mr where mr.ResourceId = r.Id) group by r.Id, r.Name order by count(*) desc;"
                };
            }
        }

        /// <summary>
        /// Size in sys.master_files is in 8 KB pages, so dividing by 128.0 gives megabytes, for
        /// example 1280 pages gives 10.0 MB. Single quotes in the name are doubled so the name
        /// stays inside the SQL string literal.
        /// </summary>
        public static string BuildQueryForDbSize(string dbName)
        {
            return $@"SELECT DB_NAME(database_id) AS database_name, 
                type_desc, 
                name AS FileName, 
                size/128.0 AS CurrentSizeMB
                FROM sys.master_files
                WHERE DB_NAME(database_id) = '{dbName?.Replace("'", "''")}';";
        }
    }
}
