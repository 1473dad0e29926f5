/*
 * Builds PostgreSQL command text as plain strings for IDatabaseOperationsSqlProvider callers. The
 * scripts cover a grouped message overview query, temp-table loaders, cascade deletes of users,
 * department stations, landmark objects and missions, archive selection, video stream cleanup and
 * refresh-token expiry. Nothing here opens a connection: each method returns text that the caller
 * executes. Several scripts read a temp table that an earlier string created in the same session,
 * such as tempUserIds, tempMissionIds or temp_failed_mission_ids. GetSelectIntoTempTableQuery and
 * GetSelectIntoTempTableQueryFromIds produce such loaders, the former after folding "--" parameter
 * comment lines back into the query body. Caller fragments such as where clauses, IN lists and
 * table names are spliced in verbatim.
 */
using System.Text.RegularExpressions;
using Common.Database;

namespace DomainModel.PostgresMigrations;

internal partial class PostgreSqlOperationsSqlProvider : IDatabaseOperationsSqlProvider
{
    public string GetOverviewMessageContractsQuery(string groupKeyWhere)
    {
        // The messages CTE puts rows together only when group key, parent, category and text all
        // match. Id is the earliest-created row of the group and IdMap the earliest one with a
        // non-empty MapAddress; the subqueries spell out the both-NULL parent case because NULL =
        // NULL is not true. GroupDetailsJson uses chr(123) and chr(125) for its braces and orders
        // every array by GlobalNumber then LocalNumber, so position i of Ids, Statuses and the
        // number arrays refers to the same row. The outer query joins back to Message for the
        // representative row and takes its map fields from the IdMap row, which are NULL when no
        // row had an address.
        return @"WITH messages AS (SELECT
    m.""MessageGroupKey"", m.""ParentMessageId"", m.""Category"", m.""Text"",
    CASE WHEN COUNT(DISTINCT ""MapAddress"") <= 1 THEN true ELSE false END as ""IsSameAddressForAllMessagesInGroup"",
    (SELECT m1.""Id"" FROM ""Message"" m1 WHERE m1.""MessageGroupKey"" = m.""MessageGroupKey"" 
     AND ((m.""ParentMessageId"" IS NULL AND m1.""ParentMessageId"" IS NULL) OR m1.""ParentMessageId"" = m.""ParentMessageId"") 
     AND m1.""Text"" = m.""Text"" AND m1.""Category"" = m.""Category"" ORDER BY m1.""DateCreated"" LIMIT 1) as ""Id"",
    (SELECT m1.""Id"" FROM ""Message"" m1 WHERE m1.""MessageGroupKey"" = m.""MessageGroupKey"" 
     AND ((m.""ParentMessageId"" IS NULL AND m1.""ParentMessageId"" IS NULL) OR m1.""ParentMessageId"" = m.""ParentMessageId"") 
     AND m1.""Text"" = m.""Text"" AND m1.""Category"" = m.""Category"" AND m1.""MapAddress"" IS NOT NULL AND m1.""MapAddress"" <> '' 
     ORDER BY m1.""DateCreated"" LIMIT 1) as ""IdMap"",
     
    chr(123) || '""Ids"":[' || COALESCE(STRING_AGG('""' || REPLACE(REPLACE(m.""Id""::text, '\', '\\'), '""', '\""') || '""', ',' ORDER BY m.""GlobalNumber"", m.""LocalNumber""), '""""') || '],' ||
    '""ReceiverNames"":[' || COALESCE(STRING_AGG('""' || REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(mr.""Text"", '\', '\\'), '""', '\""'), chr(10), '\n'), chr(13), '\r'), chr(9), '\t') || '""', ',' ORDER BY m.""GlobalNumber"", m.""LocalNumber""), '""""') || '],' ||
    '""Statuses"":[' || COALESCE(STRING_AGG(m.""Status""::text, ',' ORDER BY m.""GlobalNumber"", m.""LocalNumber""), '0') || '],' ||
    '""LocalNumbers"":[' || COALESCE(STRING_AGG('""' || REPLACE(REPLACE(m.""LocalNumber""::text, '\', '\\'), '""', '\""') || '""', ',' ORDER BY m.""GlobalNumber"", m.""LocalNumber""), '""?""') || '],' ||
    '""GlobalNumbers"":[' || COALESCE(STRING_AGG('""' || REPLACE(REPLACE(m.""GlobalNumber""::text, '\', '\\'), '""', '\""') || '""', ',' ORDER BY m.""GlobalNumber"", m.""LocalNumber""), '""?""') || '],' ||
    '""IsViewed"":[' || COALESCE(STRING_AGG((m.""ViewStatus""::int & 1)::text, ',' ORDER BY m.""GlobalNumber"", m.""LocalNumber""), '0') || ']' || chr(125) as ""GroupDetailsJson"",
     
    MAX(m.""Status"") as ""Status"", 
    CASE WHEN MAX(CASE WHEN m.""IsSituationReport"" THEN 1 ELSE 0 END) = 1 THEN true ELSE false END as ""IsSituationReport"",
    CASE WHEN MAX(CASE WHEN m.""IsPressRelease"" THEN 1 ELSE 0 END) = 1 THEN true ELSE false END as ""IsPressRelease"",
    CASE WHEN COUNT(mfr.""Id"") > 0 THEN true ELSE false END as ""IsFavourite"",
    CASE WHEN MAX(CASE WHEN m.""IsNewsMessage"" THEN 1 ELSE 0 END) = 1 THEN true ELSE false END as ""IsNewsMessage"",
    CASE WHEN MAX(m.""ViewStatus""::int & @viewStatusMask) > 0 THEN true ELSE false END as ""ViewStatus"",
    CASE WHEN COUNT(ma.""Id"") > 0 THEN true ELSE false END as ""HasAttachments""
FROM ""Message"" m 
    LEFT JOIN ""MessageFavouriteForRole"" mfr ON m.""Id"" = mfr.""MessageId"" AND mfr.""RoleId"" = @roleId
    LEFT JOIN ""MessageAttachment"" ma ON m.""Id"" = ma.""MessageId""
    LEFT JOIN ""MessageReceiver"" mr ON m.""ReceiverId"" = mr.""Id""
WHERE 
    (m.""MissionId"" = @missionId OR m.""RelatedMissionId"" = @missionId 
     OR (@isMultiMission = true AND EXISTS(SELECT * FROM ""Mission"" WHERE ""ParentMissionId"" = @missionId AND ""Id"" = m.""MissionId"")))
    AND m.""Status"" NOT IN (11, 8, 4, 16) AND m.""Text"" IS NOT NULL AND m.""Text"" <> ''
    AND (" + groupKeyWhere + @")

GROUP BY m.""MessageGroupKey"", m.""ParentMessageId"", m.""Category"", m.""Text""
)

SELECT 
    m.""Id"", COALESCE(m.""DateCreated"", now() at time zone 'utc') as ""DateCreated"", 
    mtype.""Name"" as ""MessageTypeName"", msubtype.""Name"" as ""MessageSubTypeName"", 
    COALESCE(m.""Priority"", 0) as ""Priority"",
    m2.""IsSameAddressForAllMessagesInGroup"",
    ms.""Text"" as ""SenderName"", ms.""DepartmentStationId"" as ""SenderDepartmentStationId"", 
    m2.""Status"", COALESCE(m.""Text"", '') as ""Text"", m2.""IsSituationReport"", m2.""IsPressRelease"", 
    m.""TransportWay"", m2.""IsFavourite"",
    m2.""IsNewsMessage"", @canUpdatePressRelease as ""CanUpdatePressReleaseFlag"", 
    @canUpdateSituationReport as ""CanUpdateSituationReportFlag"", @canUpdateNewsMessageFlag as ""CanUpdateNewsMessageFlag"",
    mmap.""MapAddress"", mmap.""MapLatitude"", mmap.""MapLongitude"", 
    m.""LocalNumber"" as ""LocalNumberForMessageWithAddress"", m.""GlobalNumber"" as ""GlobalNumberForMessageWithAddress"",
    m.""MessageSubTypeId"", 
    CASE WHEN EXISTS(SELECT msub.""Id"" FROM ""Mission"" msub WHERE msub.""ParentMissionId"" = m.""MissionId"") THEN true ELSE false END as ""IsParentMission"",
    CASE WHEN m.""MissionId"" IS NOT NULL THEN true ELSE false END as ""IsInMission"", 
    m.""DateSent"", mi.""YearId"" as ""MissionYearId"", mi.""StartDate"" as ""MissionStartDate"", mi.""DispatchNumber"" as ""DispatchNumber"",
    m2.""ViewStatus"" as ""IsViewed"", 
    CASE WHEN EXISTS(SELECT mh.""Id"" FROM ""MessageHistory"" mh WHERE mh.""MessageId"" = m.""Id"") THEN true ELSE false END as ""HasChildMessages"",
    m2.""HasAttachments"", m.""MissionId"",
    m.""MessageGroupKey"", m.""ParentMessageId"", m.""Category"", ""GroupDetailsJson""
FROM messages m2
    INNER JOIN ""Message"" m ON m.""Id"" = m2.""Id""
    LEFT JOIN ""Message"" mmap ON mmap.""Id"" = m2.""IdMap""
    LEFT JOIN ""MessageType"" mtype ON m.""MessageTypeId"" = mtype.""Id""
    LEFT JOIN ""MessageSubType"" msubtype ON m.""MessageSubTypeId"" = msubtype.""Id""
    LEFT JOIN ""MessageSender"" ms ON m.""SenderId"" = ms.""Id""
    LEFT JOIN ""Mission"" mi ON m.""MissionId"" = mi.""Id""
ORDER BY m.""DateCreated"" DESC";
    }

    public string GetSelectIntoTempTableQuery(string selectQuery, string tempTableName)
    {
        // Removing every '#' lets callers pass a '#'-prefixed name: '#tempUserIds' becomes
        // tempUserIds, the name the delete-users script reads.
        var name = tempTableName.Replace("#", "");
        // Parameter values are only present as "--" comment lines, so they are inlined into the query
        var inlinedAndCleanedQuery = InlineNpgsqlParameterComments(selectQuery);

        // The newline keeps the inlined select on its own line. PostgreSQL creates the table with
        // the select's column names and types and fills it in the same statement.
        return $"CREATE TEMP TABLE {name} AS\n{inlinedAndCleanedQuery}";
    }

    /// <summary>
    /// Builds a temp table with one uuid column "Id" holding the given ids, for scripts that filter
    /// with EXISTS against it. Duplicate ids become separate rows, since unnest does not
    /// deduplicate.
    /// </summary>
    public string GetSelectIntoTempTableQueryFromIds(IReadOnlyCollection<Guid> ids, string tempTableName)
    {
        // The same '#' stripping as GetSelectIntoTempTableQuery, so both loaders accept the same
        // names.
        var name = tempTableName.Replace("#", "");
        // A null or empty collection must still create the table, because the statements that
        // follow reference it by name and would otherwise fail on a missing relation.
        if (ids == null || ids.Count == 0)
        {
            // CAST(NULL AS uuid) fixes the column type while WHERE FALSE keeps the table empty, so
            // every EXISTS check against it finds nothing and the dependent updates and deletes
            // touch no rows.
            return $"CREATE TEMP TABLE {name} AS SELECT CAST(NULL AS uuid) AS \"Id\" WHERE FALSE";
        }

        // Each Guid is written in its default hyphenated form inside single quotes, so two ids
        // give 'a…','b…'. The ::uuid[] cast below turns that list into a uuid array. Guid text
        // contains no quote characters, so the values are not escaped.
        var valuesList = string.Join(",", ids.Select(id => $"'{id}'"));
        // unnest expands the array into one row per element under the column name "Id"; three ids
        // yield a three-row table.
        return $@"CREATE TEMP TABLE {name} AS SELECT unnest(ARRAY[{valuesList}]::uuid[]) AS ""Id""";
    }

    /// <summary>
    /// Turns a query carrying parameter comment lines into standalone SQL. It first scans every
    /// line, collecting name/value pairs from matching comment lines and keeping all other lines in
    /// order, and then replaces each placeholder in the kept text. Scalar values are copied exactly
    /// as written, so a string written as 'x' stays quoted. Brace-wrapped list values become typed
    /// ARRAY literals.
    /// </summary>
    private static string InlineNpgsqlParameterComments(string query)
    {
        // Maps each placeholder name, including its '@', to the SQL text that replaces it. When a
        // name appears on two comment lines, the later line's value wins.
        var params_ = new Dictionary<string, string>();
        // Splitting on '\n' alone leaves any '\r' at line ends. Matching uses the trimmed copy,
        // while kept lines retain their original text.
        var allLines = query.Split('\n');
        // Holds every non-parameter line in original order, including ordinary SQL comments that
        // do not fit the pattern.
        var remainingLines = new List<string>();

        // Each line is classified once: it is either consumed as a parameter or kept as query
        // text, never both.
        foreach (var line in allLines)
        {
            // Trimming lets indented comment lines match, since the pattern is anchored at the
            // start of the string.
            var trimmed = line.Trim();
            // For the line -- @p0='42' (DbType = Int32), name is @p0, value is '42' with its
            // quotes, and dbtype is Int32.
            var match = NpgsqlParameterCommentRegex().Match(trimmed);

            // Matching lines are consumed here and never reach the output text.
            if (match.Success)
            {
                // The group includes the '@', so the later Replace targets the placeholder exactly
                // as it appears in the SQL.
                var paramName = match.Groups["name"].Value;
                // The lazy value group stops before the DbType suffix, and Trim removes any
                // padding left around it.
                var rawValue = match.Groups["value"].Value.Trim();
                // This is read for every match but used only for brace-wrapped values, where it
                // selects the array cast.
                var dbType = match.Groups["dbtype"].Value.Trim();

                // Braces mark a list value: -- @ids={ 'x', 'y' } (DbType = Object) is turned into
                // an array rather than substituted as a scalar.
                if (rawValue.StartsWith('{') && rawValue.EndsWith('}'))
                {
                    // Drops the outer braces and surrounding padding and keeps the elements as
                    // written, so { 'x', 'y' } gives 'x', 'y'. Empty braces give an empty element
                    // list.
                    var inner = rawValue.Substring(1, rawValue.Length - 2).Trim();
                    // A type name outside the mapping gives an empty cast, which leaves the array
                    // type to PostgreSQL's own inference.
                    var cast = MapDbTypeToPostgresCast(dbType);
                    // Continuing the example, DbType Object turns the value into ARRAY['x',
                    // 'y']::uuid[].
                    params_[paramName] = $"ARRAY[{inner}]{cast}";
                }
                else
                {
                    // Scalars are substituted verbatim: numbers stay bare and strings keep the
                    // quotes written in the comment.
                    params_[paramName] = rawValue;
                }
            }
            else
            {
                // The original line is kept, not the trimmed copy, so the SQL's own indentation
                // survives.
                remainingLines.Add(line);
            }
        }

        // Rejoining with '\n' restores the original layout minus the removed comment lines. Trim
        // then drops blank lines left at either end, for instance where the comments formed a
        // header block.
        var cleaned = string.Join('\n', remainingLines).Trim();

        // Replacement is plain text substitution of the placeholder name, applied once per
        // collected parameter, longest name first so a name is never replaced inside a longer one.
        foreach (var (placeholder, value) in params_.OrderByDescending(p => p.Key.Length))
        {
            // With @p1 and @p10 both collected, @p10 is replaced first. Replacing @p1 first would
            // turn @p10 into the value of @p1 followed by a 0.
            cleaned = cleaned.Replace(placeholder, value);
        }

        // Placeholders without a matching comment line are still present in the returned text.
        return cleaned;
    }

    /// <summary>
    /// Chooses the cast for a brace-wrapped value from its DbType name. Object and Guid both map to
    /// uuid[], so an Object-typed list is cast as uuids. Any other name, such as Boolean, yields no
    /// cast.
    /// </summary>
    private static string MapDbTypeToPostgresCast(string dbType) => dbType switch
    {
        "Object" => "::uuid[]",
        "Guid" => "::uuid[]",
        "Int32" => "::int[]",
        "Int64" => "::bigint[]",
        "String" => "::text[]",
        _ => ""
    };

    /// <summary>
    /// The line must start with "--". The name is '@' plus the shortest run of non-space characters
    /// before '=', and the value is the shortest text before optional spaces and "(DbType = word)".
    /// Anything after the closing parenthesis is ignored. GeneratedRegex emits the matcher at
    /// compile time, which requires the partial method and a partial class.
    /// </summary>
    [GeneratedRegex(@"^--\s*(?<name>@\S+?)=(?<value>.+?)\s*\(DbType\s*=\s*(?<dbtype>\w+)\)")]
    private static partial Regex NpgsqlParameterCommentRegex();

    /// <summary>
    /// Reassigns or clears references to a set of users, deletes their per-user rows, then deletes
    /// the users. Every statement reads tempUserIds with column "Id", so tempTableQuery must create
    /// that table, for example GetSelectIntoTempTableQueryFromIds(ids, "#tempUserIds"). It runs
    /// first, and the table is dropped at the end. currentUserId becomes the new owner of
    /// reassigned columns and must be uuid text.
    /// </summary>
    public string GetDeleteUsersSql(string tempTableQuery, string currentUserId)
    {
        // Doubling single quotes keeps the value inside its string literal, so O'x becomes O''x.
        var userId = currentUserId?.Replace("'", "''");
        // The UPDATEs come first so that, by the time DELETE FROM "User" runs, no row in those
        // tables still points at a removed user. Link rows such as roles, settings, tokens and
        // department assignments are deleted outright before the user rows. Each column is either
        // reassigned or cleared: for example, Mission creator moves to the current user while
        // Mission lock holder becomes NULL.
        return $@"{tempTableQuery};
UPDATE ""ResourcePositionHistory"" SET ""UserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""ResourcePositionHistory"".""UserId"");
UPDATE ""MapHistoricalVersion"" SET ""CreatorUserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""MapHistoricalVersion"".""CreatorUserId"");
UPDATE ""Map"" SET ""CreatorUserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""Map"".""CreatorUserId"");
UPDATE ""Mission"" SET ""CreatorUserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""Mission"".""CreatorUserId"");
UPDATE ""Message"" SET ""CreatorUserId"" = NULL WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""Message"".""CreatorUserId"");
UPDATE ""MissionHistory"" SET ""UserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""MissionHistory"".""UserId"");
UPDATE ""MessageHistory"" SET ""UserId"" = NULL WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""MessageHistory"".""UserId"");
UPDATE ""VictimHistory"" SET ""UserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""VictimHistory"".""UserId""); 
UPDATE ""ElsMissionTakeOverHistory"" SET ""UserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""ElsMissionTakeOverHistory"".""UserId"");
UPDATE ""LandmarkObjectHistory"" SET ""UserId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""LandmarkObjectHistory"".""UserId"");
UPDATE ""LandmarkObjectManagerTask"" SET ""SenderId"" = '{userId}'::uuid WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""LandmarkObjectManagerTask"".""SenderId"");
UPDATE ""LandmarkObjectManagerTask"" SET ""RecipientId"" = NULL WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""LandmarkObjectManagerTask"".""RecipientId"");
UPDATE ""Mission"" SET ""LockedByUserId"" = NULL WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""Mission"".""LockedByUserId"");
UPDATE ""MissionResourceHistoryV2"" SET ""UserId"" = '{userId}' WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""MissionResourceHistoryV2"".""UserId"");
UPDATE ""MissionResourceStatusHistory"" SET ""UserId"" = NULL WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""MissionResourceStatusHistory"".""UserId"");
UPDATE ""ResourceFMSHistory"" SET ""UserId"" = NULL WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""ResourceFMSHistory"".""UserId"");
UPDATE ""ResourceHistory"" SET ""UserId"" = NULL WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""ResourceHistory"".""UserId"");
DELETE FROM ""ResourceTypeDepartmentStation"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""ResourceTypeDepartmentStation"".""UserId"");
DELETE FROM ""UserDepartmentStation"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""UserDepartmentStation"".""UserId"");
DELETE FROM ""UserRole"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""UserRole"".""UserId"");
DELETE FROM ""MapUserSetting"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""MapUserSetting"".""UserId"");
DELETE FROM ""UserResourceRole"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""UserResourceRole"".""UserId"");
DELETE FROM ""UserResourceType"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""UserResourceType"".""UserId"");
DELETE FROM ""UserRefreshToken"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""UserRefreshToken"".""UserId"");
DELETE FROM ""SecurityToken"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""SecurityToken"".""UserId"");
DELETE FROM ""UserSetting"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""UserSetting"".""UserId"");
DELETE FROM ""User"" WHERE EXISTS(SELECT 1 FROM tempUserIds i WHERE i.""Id"" = ""User"".""Id"");
DROP TABLE IF EXISTS tempUserIds;";
    }


    /// <summary>
    /// Detaches and deletes the department stations listed in departmentIdsInClause. That argument
    /// is spliced into every IN (...) unchanged, so it must be a comma-separated list of SQL
    /// literals such as 'a','b'. An empty string would produce IN (), which PostgreSQL rejects.
    /// </summary>
    public string GetDeleteDepartmentStationsSql(string departmentIdsInClause)
    {
        // Every referencing column is set to NULL first, across receivers, senders, resources,
        // organogram areas, maps, missions, tasks and tokens. Next, per-station link rows such as
        // user, role, filter, setting and share rows are deleted, and only then the stations, so
        // no remaining row points at a removed station. Mission has three separate columns cleared
        // by three statements.
        return $@"UPDATE ""SimulationMessageReceiver"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""SimulationMessageSender"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""PlannedMessageReceiver"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""PlannedMessageSender"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""MessageReceiver"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""MessageSender"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""MessageReceiverGroupMember"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""Message"" SET ""CreatorDepartmentStationId"" = NULL WHERE ""CreatorDepartmentStationId"" IN ({departmentIdsInClause});                

UPDATE ""ResourceGroupTemplate"" SET ""DepartmentId"" = NULL WHERE ""DepartmentId"" IN ({departmentIdsInClause});
UPDATE ""ResourceHistory"" SET ""DepartmentId"" = NULL WHERE ""DepartmentId"" IN ({departmentIdsInClause});
UPDATE ""Resource"" SET ""DepartmentId"" = NULL WHERE ""DepartmentId"" IN ({departmentIdsInClause});
UPDATE ""OrganogramAreaPredefinedData"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""OrganogramAreaHistory"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""OrganogramArea"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""MissionEnforcementInformation"" SET ""PoliceOrganogramDepartmentId"" = NULL WHERE ""PoliceOrganogramDepartmentId"" IN ({departmentIdsInClause});
UPDATE ""MapHistoricalVersion"" SET ""CreatorDepartmentId"" = NULL WHERE ""CreatorDepartmentId"" IN ({departmentIdsInClause});
UPDATE ""Map"" SET ""CreatorDepartmentId"" = NULL WHERE ""CreatorDepartmentId"" IN ({departmentIdsInClause});
UPDATE ""CrmTask"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""MissionChecklistState"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""MissionShareConfiguration"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""Mission"" SET ""MainDepartmentStationId"" = NULL WHERE ""MainDepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""Mission"" SET ""PoliceOrganogramDepartmentId"" = NULL WHERE ""PoliceOrganogramDepartmentId"" IN ({departmentIdsInClause});
UPDATE ""Mission"" SET ""CreatorDepartmentId"" = NULL WHERE ""CreatorDepartmentId"" IN ({departmentIdsInClause});
UPDATE ""MissionDepartmentData"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
UPDATE ""SecurityToken"" SET ""DepartmentStationId"" = NULL WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""UserDepartmentStation"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""DepartmentStationActiveDirectoryGroup"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""Filter"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""DepartmentSetting"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""ResourceTypeDepartmentStation"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""SynchronizationMasterClientDepartmentStation"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""SynchronizationClientAvailableDepartmentStation"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""RoleDepartmentStation"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""MobileDeviceDepartment"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""LandmarkObjectShareConfiguration"" WHERE ""DepartmentStationId"" IN ({departmentIdsInClause});
DELETE FROM ""DepartmentStation"" WHERE ""Id"" IN ({departmentIdsInClause});";
    }

    public string GetDeleteLandmarkObjectSql()
    {
        // CREATE … IF NOT EXISTS followed by INSERT means a temp table left over in the session is
        // reused and appended to; the DROPs at the end clear them. A victim's link is set to NULL
        // rather than deleting the victim. External order items and documents are reached through
        // ExternalOrder joined to the id table, before the orders themselves. If @id matches no
        // row, every temp table stays empty and nothing is removed.
        return @"CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_ids (id uuid);
INSERT INTO temp_landmark_object_ids SELECT ""Id"" FROM ""LandmarkObject"" WHERE ""Id"" = @id;
CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_contact (id uuid);
INSERT INTO temp_landmark_object_contact SELECT loc.""Id"" FROM ""LandmarkObjectContact"" loc WHERE EXISTS (SELECT 1 FROM temp_landmark_object_ids i where i.id = loc.""LandmarkObjectId"");
CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_equipment (id uuid);
INSERT INTO temp_landmark_object_equipment SELECT loe.""Id"" FROM ""LandmarkObjectEquipment"" loe WHERE EXISTS (SELECT 1 FROM temp_landmark_object_ids i where i.id = loe.""LandmarkObjectId"");
CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_fire_department (id uuid);
INSERT INTO temp_landmark_object_fire_department SELECT lofd.""Id"" FROM ""LandmarkObjectFireDepartment"" lofd WHERE EXISTS (SELECT 1 FROM temp_landmark_object_ids i where i.id = lofd.""LandmarkObjectId"");
CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_hazard (id uuid);
INSERT INTO temp_landmark_object_hazard SELECT loh.""Id"" FROM ""LandmarkObjectHazard"" loh WHERE EXISTS (SELECT 1 FROM temp_landmark_object_ids i where i.id = loh.""LandmarkObjectId"");
CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_manager_task (id uuid);
INSERT INTO temp_landmark_object_manager_task SELECT lomt.""Id"" FROM ""LandmarkObjectManagerTask"" lomt WHERE EXISTS (SELECT 1 FROM temp_landmark_object_ids i where i.id = lomt.""LandmarkObjectId"");
CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_preventive_fp (id uuid);
INSERT INTO temp_landmark_object_preventive_fp SELECT lopf.""Id"" FROM ""LandmarkObjectPreventiveFP"" lopf WHERE EXISTS (SELECT 1 FROM temp_landmark_object_ids i where i.id = lopf.""LandmarkObjectId"");
CREATE TEMP TABLE IF NOT EXISTS temp_landmark_object_rescue (id uuid);
INSERT INTO temp_landmark_object_rescue SELECT lor.""Id"" FROM ""LandmarkObjectRescue"" lor WHERE EXISTS (SELECT 1 FROM temp_landmark_object_ids i where i.id = lor.""LandmarkObjectId"");
UPDATE ""Victim"" SET ""LandmarkObjectId"" = NULL WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""Victim"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectContactIncidentPerson"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_contact i WHERE i.id = ""LandmarkObjectContactIncidentPerson"".""LandmarkObjectContactId"");
DELETE FROM ""LandmarkObjectContactEntry"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_contact i WHERE i.id = ""LandmarkObjectContactEntry"".""LandmarkObjectContactId"");
DELETE FROM ""LandmarkObjectContact"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectContact"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectDocument"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectDocument"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectEquipmentHistory"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_equipment i WHERE i.id = ""LandmarkObjectEquipmentHistory"".""LandmarkObjectEquipmentId"");
DELETE FROM ""LandmarkObjectEquipment"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectEquipment"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectFireDepartmentOtherItem"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_fire_department i WHERE i.id = ""LandmarkObjectFireDepartmentOtherItem"".""LandmarkObjectFireDepartmentId"");
DELETE FROM ""LandmarkObjectFireDepartment"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectFireDepartment"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectHazardInnerItem"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_hazard i WHERE i.id = ""LandmarkObjectHazardInnerItem"".""LandmarkObjectHazardId"");
DELETE FROM ""LandmarkObjectHazard"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectHazard"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectHistory"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectHistory"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectManagerTaskAttachment"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_manager_task i WHERE i.id = ""LandmarkObjectManagerTaskAttachment"".""LandmarkObjectManagerTaskId"");
DELETE FROM ""LandmarkObjectManagerTask"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectManagerTask"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectPreventiveFPDistributor"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_preventive_fp i WHERE i.id = ""LandmarkObjectPreventiveFPDistributor"".""LandmarkObjectPreventiveFPId"");
DELETE FROM ""LandmarkObjectPreventiveFP"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectPreventiveFP"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectRescueWard"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_rescue i WHERE i.id = ""LandmarkObjectRescueWard"".""LandmarkObjectRescueId"");
DELETE FROM ""LandmarkObjectRescue"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectRescue"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObjectShareConfiguration"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObjectShareConfiguration"".""LandmarkObjectId"");
DELETE FROM ""ExternalOrderItem"" WHERE EXISTS(SELECT 1 FROM ""ExternalOrder"" eo JOIN temp_landmark_object_ids i ON i.id = eo.""LandmarkObjectId"" WHERE eo.""Id"" = ""ExternalOrderItem"".""ExternalOrderId"");
DELETE FROM ""ExternalOrderDocument"" WHERE EXISTS(SELECT 1 FROM ""ExternalOrder"" eo JOIN temp_landmark_object_ids i ON i.id = eo.""LandmarkObjectId"" WHERE eo.""Id"" = ""ExternalOrderDocument"".""ExternalOrderId"");
DELETE FROM ""ExternalOrder"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""ExternalOrder"".""LandmarkObjectId"");
DELETE FROM ""LandmarkObject"" WHERE EXISTS(SELECT 1 FROM temp_landmark_object_ids i WHERE i.id = ""LandmarkObject"".""Id"");
DROP TABLE IF EXISTS temp_landmark_object_ids;
DROP TABLE IF EXISTS temp_landmark_object_contact;
DROP TABLE IF EXISTS temp_landmark_object_equipment;
DROP TABLE IF EXISTS temp_landmark_object_fire_department;
DROP TABLE IF EXISTS temp_landmark_object_hazard;
DROP TABLE IF EXISTS temp_landmark_object_manager_task;
DROP TABLE IF EXISTS temp_landmark_object_preventive_fp;
DROP TABLE IF EXISTS temp_landmark_object_rescue;";
    }

    /// <summary>
    /// Deletes a batch of missions with all dependent rows and reports the missions it could not
    /// clear. tempMissionIdsQuery is inserted first and must create tempMissionIds with an "Id"
    /// column. The script ends by returning temp_failed_mission_ids: a mission whose attachments
    /// and victims survived shows Step '+MessageAttachment+Victim'. Each loop pass creates
    /// _deleted_organogram_area_ids without IF NOT EXISTS, so the pass drops it explicitly; ON
    /// COMMIT DROP alone would keep it until commit and break the next pass. pg_sleep(0.05) pauses
    /// 50 ms between missions.
    /// </summary>
    public string GetDeleteMissionDataSql(string tempMissionIdsQuery)
    {
        // Runs in three phases. Preload copies ids into temp tables: single-mission resources
        // linked through MissionResource, plus the batch's messages, victims, maps and organogram
        // areas. The update phase sets links into the batch to NULL, such as senders and receivers
        // pointing at its mission resources or areas, message and number parents, and child
        // missions. The loop then deletes children before parents for each mission and recounts
        // each table, and Mission is deleted only if every count was zero. Resource deletes read
        // temp_resources for the whole batch, and the EventDispatches and MobileDeviceResource
        // deletes clear orphans table-wide without a count.
        return $@"-----------------------
-- PRELOAD COMMANDS
-----------------------
{tempMissionIdsQuery};

CREATE TEMP TABLE IF NOT EXISTS temp_failed_mission_ids (""Id"" uuid PRIMARY KEY, ""Step"" text);

DO $$
DECLARE
    _count int;
BEGIN
    SELECT COUNT(*) INTO _count FROM tempMissionIds;
    IF _count = 0 THEN
        RETURN;
    END IF;
END
$$;

CREATE TEMP TABLE IF NOT EXISTS temp_resources (""Id"" uuid);
INSERT INTO temp_resources SELECT r.""Id"" FROM ""Resource"" r INNER JOIN ""MissionResource"" mr ON mr.""ResourceId"" = r.""Id"" WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = mr.""MissionId"") AND r.""IsSingleMissionResource"" = true;

CREATE TEMP TABLE IF NOT EXISTS temp_messages (""Id"" uuid);
INSERT INTO temp_messages SELECT m.""Id"" FROM ""Message"" m WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = m.""MissionId"");

CREATE TEMP TABLE IF NOT EXISTS temp_victims (""Id"" uuid);
INSERT INTO temp_victims SELECT v.""Id"" FROM ""Victim"" v WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = v.""MissionId"");

CREATE TEMP TABLE IF NOT EXISTS temp_maps (""Id"" uuid);
INSERT INTO temp_maps SELECT mp.""Id"" FROM ""Map"" mp WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = mp.""MissionId"");

CREATE TEMP TABLE IF NOT EXISTS temp_organogram_areas (""Id"" uuid);
INSERT INTO temp_organogram_areas SELECT oa.""Id"" FROM ""OrganogramArea"" oa WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = oa.""MissionId"");

-----------------------
-- UPDATE COMMANDS
-----------------------
-- MESSAGES
UPDATE ""MessageReceiver""
SET ""MissionResourceId"" = NULL
WHERE ""MissionResourceId"" IS NOT NULL
AND EXISTS (SELECT 1 FROM ""MissionResource"" mr JOIN tempMissionIds i ON mr.""MissionId"" = i.""Id"" WHERE mr.""Id"" = ""MessageReceiver"".""MissionResourceId"");

UPDATE ""MessageReceiver""
SET ""OrganogramAreaId"" = NULL
WHERE ""OrganogramAreaId"" IS NOT NULL
AND EXISTS (SELECT 1 FROM temp_organogram_areas temp WHERE temp.""Id"" = ""MessageReceiver"".""OrganogramAreaId"");

UPDATE ""MessageSender""
SET ""MissionResourceId"" = NULL
WHERE ""MissionResourceId"" IS NOT NULL
AND EXISTS (SELECT 1 FROM ""MissionResource"" mr JOIN tempMissionIds i ON mr.""MissionId"" = i.""Id"" WHERE mr.""Id"" = ""MessageSender"".""MissionResourceId"");

UPDATE ""MessageSender""
SET ""OrganogramAreaId"" = NULL
WHERE ""OrganogramAreaId"" IS NOT NULL
AND EXISTS (SELECT 1 FROM temp_organogram_areas temp WHERE temp.""Id"" = ""MessageSender"".""OrganogramAreaId"");

UPDATE ""MessageNumber""
SET ""ParentId"" = NULL
WHERE EXISTS (SELECT 1 FROM temp_messages i WHERE i.""Id"" = ""MessageNumber"".""MessageId"")
OR EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""MessageNumber"".""MissionId"");

UPDATE ""MessageNumber""
SET ""ParentId"" = NULL
WHERE EXISTS (SELECT 1 FROM ""MessageNumber"" mn WHERE mn.""Id"" = ""MessageNumber"".""ParentId""
AND EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = mn.""MissionId""));

UPDATE ""Message""
SET ""ParentMessageId"" = NULL
WHERE ""ParentMessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""MissionId""));

UPDATE ""Message""
SET ""Category"" = 0, ""Priority"" = 6, ""CrmTaskId"" = NULL
WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""MissionId"");

UPDATE ""SimulationMessage""
SET ""MessageId"" = NULL, ""SenderId"" = NULL
WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""SimulationMessage"".""MissionId"");

UPDATE ""CrmTask""
SET ""CrmTimelineEventId"" = NULL
WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""CrmTask"".""MissionId"");

UPDATE ""ResourceDevice""
SET ""ResourceId"" = NULL
WHERE EXISTS (SELECT 1 FROM temp_resources t WHERE t.""Id"" = ""ResourceDevice"".""ResourceId"");

UPDATE ""ResourceDevice""
SET ""SingleMissionResourceId"" = NULL
WHERE EXISTS (SELECT 1 FROM temp_resources t WHERE t.""Id"" = ""ResourceDevice"".""SingleMissionResourceId"");

UPDATE ""Mission""
SET ""ParentMissionId"" = NULL
WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""Mission"".""ParentMissionId"");

UPDATE ""Victim""
SET ""TransportResourceId"" = NULL
WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""Victim"".""MissionId"");

UPDATE ""Victim""
SET ""DoctorResourceId"" = NULL
WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""Victim"".""MissionId"");

UPDATE ""MissionResource""
SET ""OrganogramAreaId"" = NULL
WHERE EXISTS (SELECT 1 FROM tempMissionIds i WHERE i.""Id"" = ""MissionResource"".""MissionId"");

-----------------------
-- DELETE COMMANDS
-----------------------
DO $$
DECLARE
    _mission_id uuid;
    _failed boolean;
    _failed_step text;
    _count int;
BEGIN
    FOR _mission_id IN SELECT ""Id"" FROM tempMissionIds
    LOOP
        _failed := false;
        _failed_step := '';

-- SYNC
        DELETE FROM ""SentDocumentArchiveSynchronizationEvent"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SentDocumentArchiveSynchronizationEvent"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SentDocumentArchiveSynchronizationEvent'; END IF;

        DELETE FROM ""SynchronizationMasterClientMissions"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SynchronizationMasterClientMissions"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SynchronizationMasterClientMissions'; END IF;

        DELETE FROM ""SynchronizationMasterEvents"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SynchronizationMasterEvents"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SynchronizationMasterEvents'; END IF;

        DELETE FROM ""EventDispatches""
        WHERE NOT EXISTS (
            SELECT 1 FROM ""SynchronizationMasterEvents""
            WHERE ""SynchronizationMasterEvents"".""Id"" = ""EventDispatches"".""EventId""
        );

        DELETE FROM ""SynchronizationClientEvents"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SynchronizationClientEvents"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SynchronizationClientEvents'; END IF;

-- MISSION EQUIPMENT
        DELETE FROM ""MissionEquipmentResource""
        WHERE EXISTS (SELECT 1 FROM ""MissionEquipment"" WHERE ""MissionId"" = _mission_id AND ""MissionEquipment"".""Id"" = ""MissionEquipmentResource"".""MissionEquipmentId"");
        SELECT COUNT(*) INTO _count FROM ""MissionEquipmentResource"" WHERE EXISTS (SELECT 1 FROM ""MissionEquipment"" WHERE ""MissionId"" = _mission_id AND ""MissionEquipment"".""Id"" = ""MissionEquipmentResource"".""MissionEquipmentId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionEquipmentResource'; END IF;

        DELETE FROM ""MissionEquipment"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionEquipment"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionEquipment'; END IF;

-- MISSION RESOURCES
        DELETE FROM ""MissionResourceAlarmDateHistory"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionResourceAlarmDateHistory"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceAlarmDateHistory'; END IF;

        DELETE FROM ""MissionResourceMarkerHistory""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceMarkerHistory"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceMarkerHistory"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceMarkerHistory"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceMarkerHistory'; END IF;

        DELETE FROM ""MissionResourceStatusHistory""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceStatusHistory"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceStatusHistory"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceStatusHistory"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceStatusHistory'; END IF;

        DELETE FROM ""MissionResourceStatusHistory""
        WHERE EXISTS (SELECT 1 FROM ""OrganogramArea"" oa WHERE oa.""MissionId"" = _mission_id AND oa.""Id"" = ""MissionResourceStatusHistory"".""OrganogramAreaId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceStatusHistory"" WHERE EXISTS (SELECT 1 FROM ""OrganogramArea"" oa WHERE oa.""MissionId"" = _mission_id AND oa.""Id"" = ""MissionResourceStatusHistory"".""OrganogramAreaId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceStatusHistoryOA'; END IF;

        DELETE FROM ""MissionResourceHistoryV2""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceHistoryV2"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceHistoryV2"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceHistoryV2"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceHistoryV2'; END IF;


        DELETE FROM ""MissionResourceStaticMapPositionHistory""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceStaticMapPositionHistory"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceStaticMapPositionHistory"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceStaticMapPositionHistory"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceStaticMapPositionHistory'; END IF;

        DELETE FROM ""MissionResourceStaticMapPosition""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceStaticMapPosition"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceStaticMapPosition"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceStaticMapPosition"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceStaticMapPosition'; END IF;

        DELETE FROM ""MissionResourcePersonnel""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourcePersonnel"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourcePersonnel"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourcePersonnel"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourcePersonnel'; END IF;

        DELETE FROM ""MissionResourceTargetPositionHistory""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceTargetPositionHistory"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceTargetPositionHistory"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceTargetPositionHistory"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceTargetPositionHistory'; END IF;

        DELETE FROM ""MissionResourceSSRResult""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceSSRResult"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceSSRResult"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceSSRResult"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceSSRResult'; END IF;

        DELETE FROM ""MissionResourceSSRData""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceSSRData"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceSSRData"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceSSRData"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceSSRData'; END IF;

        DELETE FROM ""MissionResourceExternalDataHistory""
        WHERE EXISTS (SELECT 1 FROM ""MissionResourceExternalData"" mred JOIN ""MissionResource"" mr ON mr.""Id"" = mred.""MissionResourceId"" WHERE mr.""MissionId"" = _mission_id AND mred.""Id"" = ""MissionResourceExternalDataHistory"".""MissionResourceExternalDataId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceExternalDataHistory"" WHERE EXISTS (SELECT 1 FROM ""MissionResourceExternalData"" mred JOIN ""MissionResource"" mr ON mr.""Id"" = mred.""MissionResourceId"" WHERE mr.""MissionId"" = _mission_id AND mred.""Id"" = ""MissionResourceExternalDataHistory"".""MissionResourceExternalDataId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceExternalDataHistory'; END IF;

        DELETE FROM ""MissionResourceExternalData""
        WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceExternalData"".""MissionResourceId"");
        SELECT COUNT(*) INTO _count FROM ""MissionResourceExternalData"" WHERE EXISTS (SELECT 1 FROM ""MissionResource"" mr WHERE mr.""MissionId"" = _mission_id AND mr.""Id"" = ""MissionResourceExternalData"".""MissionResourceId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResourceExternalData'; END IF;

        DELETE FROM ""MissionResource"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionResource"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionResource'; END IF;

-- RESOURCES
        DELETE FROM ""ResourceSpecialEquipment"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        SELECT COUNT(*) INTO _count FROM ""ResourceSpecialEquipment"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ResourceSpecialEquipment'; END IF;

        DELETE FROM ""ResourcePositionHistory"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        SELECT COUNT(*) INTO _count FROM ""ResourcePositionHistory"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ResourcePositionHistory'; END IF;

        DELETE FROM ""ResourceHistory"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        SELECT COUNT(*) INTO _count FROM ""ResourceHistory"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ResourceHistory'; END IF;

        DELETE FROM ""ResourceFMSHistory"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        SELECT COUNT(*) INTO _count FROM ""ResourceFMSHistory"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ResourceFMSHistory'; END IF;

        DELETE FROM ""ResourceDeviceHistory""
        WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources)
        OR ""SingleMissionResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        SELECT COUNT(*) INTO _count FROM ""ResourceDeviceHistory"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources) OR ""SingleMissionResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ResourceDeviceHistory'; END IF;

        DELETE FROM ""ResourceStreamUrl""
        WHERE EXISTS (SELECT 1 FROM ""ResourceStream"" rs JOIN temp_resources t ON rs.""ResourceId"" = t.""Id"" WHERE rs.""Id"" = ""ResourceStreamUrl"".""ResourceStreamId"");
        SELECT COUNT(*) INTO _count FROM ""ResourceStreamUrl"" WHERE EXISTS (SELECT 1 FROM ""ResourceStream"" rs JOIN temp_resources t ON rs.""ResourceId"" = t.""Id"" WHERE rs.""Id"" = ""ResourceStreamUrl"".""ResourceStreamId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ResourceStreamUrl'; END IF;

        DELETE FROM ""ResourceStream"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        SELECT COUNT(*) INTO _count FROM ""ResourceStream"" WHERE ""ResourceId"" IN (SELECT ""Id"" FROM temp_resources);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ResourceStream'; END IF;

        DELETE FROM ""Resource"" WHERE ""IsSingleMissionResource"" = true AND ""Id"" IN (SELECT ""Id"" FROM temp_resources);
        SELECT COUNT(*) INTO _count FROM ""Resource"" WHERE ""IsSingleMissionResource"" = true AND ""Id"" IN (SELECT ""Id"" FROM temp_resources);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+Resource'; END IF;

        DELETE FROM ""MobileDeviceResource"" WHERE NOT EXISTS (SELECT 1 FROM ""Resource"" r WHERE r.""Id"" = ""MobileDeviceResource"".""ResourceId"");

-- SHARE
        DELETE FROM ""MissionShareConfiguration"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionShareConfiguration"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionShareConfiguration'; END IF;

-- CRM
        DELETE FROM ""CrmTimelineEvent"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""CrmTimelineEvent"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+CrmTimelineEvent'; END IF;

        DELETE FROM ""CrmTask""
        WHERE ""MissionId"" = _mission_id
        OR EXISTS (SELECT 1 FROM ""Message"" m WHERE m.""MissionId"" = _mission_id AND m.""CrmTaskId"" = ""CrmTask"".""Id"");
        SELECT COUNT(*) INTO _count FROM ""CrmTask"" WHERE ""MissionId"" = _mission_id OR EXISTS (SELECT 1 FROM ""Message"" m WHERE m.""MissionId"" = _mission_id AND m.""CrmTaskId"" = ""CrmTask"".""Id"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+CrmTask'; END IF;

        DELETE FROM ""CrmShiftScheduleRole""
        WHERE EXISTS (SELECT 1 FROM ""CrmShiftSchedule"" css WHERE css.""Id"" = ""CrmShiftScheduleRole"".""CrmShiftScheduleId"" AND css.""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""CrmShiftScheduleRole"" WHERE EXISTS (SELECT 1 FROM ""CrmShiftSchedule"" css WHERE css.""Id"" = ""CrmShiftScheduleRole"".""CrmShiftScheduleId"" AND css.""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+CrmShiftScheduleRole'; END IF;

        DELETE FROM ""CrmShiftScheduleEntry""
        WHERE EXISTS (SELECT 1 FROM ""CrmShiftDefinition"" csd WHERE csd.""Id"" = ""CrmShiftScheduleEntry"".""CrmShiftDefinitionId"" AND EXISTS (SELECT 1 FROM ""CrmShiftSchedule"" css WHERE css.""Id"" = csd.""CrmShiftScheduleId"" AND css.""MissionId"" = _mission_id));
        SELECT COUNT(*) INTO _count FROM ""CrmShiftScheduleEntry"" WHERE EXISTS (SELECT 1 FROM ""CrmShiftDefinition"" csd WHERE csd.""Id"" = ""CrmShiftScheduleEntry"".""CrmShiftDefinitionId"" AND EXISTS (SELECT 1 FROM ""CrmShiftSchedule"" css WHERE css.""Id"" = csd.""CrmShiftScheduleId"" AND css.""MissionId"" = _mission_id));
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+CrmShiftScheduleEntry'; END IF;

        DELETE FROM ""CrmShiftDefinition""
        WHERE EXISTS (SELECT 1 FROM ""CrmShiftSchedule"" css WHERE css.""Id"" = ""CrmShiftDefinition"".""CrmShiftScheduleId"" AND css.""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""CrmShiftDefinition"" WHERE EXISTS (SELECT 1 FROM ""CrmShiftSchedule"" css WHERE css.""Id"" = ""CrmShiftDefinition"".""CrmShiftScheduleId"" AND css.""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+CrmShiftDefinition'; END IF;

        DELETE FROM ""CrmShiftSchedule"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""CrmShiftSchedule"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+CrmShiftSchedule'; END IF;

-- MESSAGES
        DELETE FROM ""MessageAttachment"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MessageAttachment"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MessageAttachment'; END IF;

        DELETE FROM ""MessageHistory"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MessageHistory"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MessageHistory'; END IF;

        DELETE FROM ""MessageNumber"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MessageNumber"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MessageNumber'; END IF;

        DELETE FROM ""MessageMarkerHistory"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MessageMarkerHistory"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MessageMarkerHistory'; END IF;

        DELETE FROM ""MessageFavouriteForRole"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MessageFavouriteForRole"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MessageFavouriteForRole'; END IF;

        DELETE FROM ""MessageRelation""
        WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id)
        OR ""OtherMessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MessageRelation"" WHERE ""MessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id) OR ""OtherMessageId"" IN (SELECT ""Id"" FROM ""Message"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MessageRelation'; END IF;

        DELETE FROM ""PlannedMessageAttachment""
        WHERE ""PlannedMessageId"" IN (SELECT ""Id"" FROM ""PlannedMessage"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""PlannedMessageAttachment"" WHERE ""PlannedMessageId"" IN (SELECT ""Id"" FROM ""PlannedMessage"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+PlannedMessageAttachment'; END IF;

        DELETE FROM ""PlannedMessageReceiver""
        WHERE ""PlannedMessageId"" IN (SELECT ""Id"" FROM ""PlannedMessage"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""PlannedMessageReceiver"" WHERE ""PlannedMessageId"" IN (SELECT ""Id"" FROM ""PlannedMessage"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+PlannedMessageReceiver'; END IF;


        DELETE FROM ""PlannedMessage"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""PlannedMessage"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+PlannedMessage'; END IF;

        DELETE FROM ""Message"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""Message"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+Message'; END IF;

-- SIMULATION
        DELETE FROM ""TrainingSimulatorTimer"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""TrainingSimulatorTimer"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+TrainingSimulatorTimer'; END IF;

        DELETE FROM ""SimulationInformation"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SimulationInformation"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SimulationInformation'; END IF;

        DELETE FROM ""SimulationWeather"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SimulationWeather"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SimulationWeather'; END IF;

        DELETE FROM ""SimulationMessageAttachment""
        WHERE EXISTS (SELECT 1 FROM ""SimulationMessage"" sm WHERE sm.""MissionId"" = _mission_id AND sm.""Id"" = ""SimulationMessageAttachment"".""SimulationMessageId"");
        SELECT COUNT(*) INTO _count FROM ""SimulationMessageAttachment"" WHERE EXISTS (SELECT 1 FROM ""SimulationMessage"" sm WHERE sm.""MissionId"" = _mission_id AND sm.""Id"" = ""SimulationMessageAttachment"".""SimulationMessageId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SimulationMessageAttachment'; END IF;

        DELETE FROM ""SimulationMessage"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SimulationMessage"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SimulationMessage'; END IF;

        DELETE FROM ""SimulationEvent"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SimulationEvent"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SimulationEvent'; END IF;

        DELETE FROM ""SimulationTimer"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""SimulationTimer"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SimulationTimer'; END IF;

        DELETE FROM ""SimulationMessageSender""
        WHERE ""MissionId"" = _mission_id
        OR ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""SimulationMessageSender"" WHERE ""MissionId"" = _mission_id OR ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+SimulationMessageSender'; END IF;

-- VICTIMS
        DELETE FROM ""VictimHistory"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""VictimHistory"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+VictimHistory'; END IF;

        DELETE FROM ""VictimTriageHistory"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""VictimTriageHistory"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+VictimTriageHistory'; END IF;

        DELETE FROM ""VictimMarkerHistory"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""VictimMarkerHistory"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+VictimMarkerHistory'; END IF;

        DELETE FROM ""VictimInjuryPoint"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""VictimInjuryPoint"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+VictimInjuryPoint'; END IF;

        DELETE FROM ""VictimFavouriteForRole"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""VictimFavouriteForRole"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+VictimFavouriteForRole'; END IF;

        DELETE FROM ""EntityExtendedProperty"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""EntityExtendedProperty"" WHERE ""VictimId"" IN (SELECT ""Id"" FROM ""Victim"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+EntityExtendedProperty'; END IF;

        DELETE FROM ""Victim"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""Victim"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+Victim'; END IF;

-- DAMAGE
        DELETE FROM ""DamageMarkerHistory""
        WHERE EXISTS (SELECT 1 FROM ""Damage"" d JOIN ""OrganogramArea"" oa ON d.""AreaId"" = oa.""Id"" WHERE oa.""MissionId"" = _mission_id AND d.""Id"" = ""DamageMarkerHistory"".""DamageId"");
        SELECT COUNT(*) INTO _count FROM ""DamageMarkerHistory"" WHERE EXISTS (SELECT 1 FROM ""Damage"" d JOIN ""OrganogramArea"" oa ON d.""AreaId"" = oa.""Id"" WHERE oa.""MissionId"" = _mission_id AND d.""Id"" = ""DamageMarkerHistory"".""DamageId"");
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+DamageMarkerHistory'; END IF;

        DELETE FROM ""Damage"" WHERE ""AreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""Damage"" WHERE ""AreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+Damage'; END IF;

-- ENFORCEMENT
        DELETE FROM ""EnforcementContact"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""EnforcementContact"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+EnforcementContact'; END IF;

        DELETE FROM ""EnforcementTask"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""EnforcementTask"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+EnforcementTask'; END IF;

        DELETE FROM ""MissionEnforcementInformation"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionEnforcementInformation"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionEnforcementInformation'; END IF;

-- ORGANOGRAM
        DELETE FROM ""OrganogramAreaMarkerHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""OrganogramAreaMarkerHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+OrganogramAreaMarkerHistory'; END IF;

        DELETE FROM ""OrganogramAreaHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""OrganogramAreaHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+OrganogramAreaHistory'; END IF;

        DELETE FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""OrganogramArea"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+OrganogramArea'; END IF;

        CREATE TEMP TABLE _deleted_organogram_area_ids ON COMMIT DROP AS
        SELECT ""Id"" FROM ""OrganogramArea"" WHERE ""MissionAsOrganogramAreaId"" = _mission_id;

        DELETE FROM ""OrganogramAreaMarkerHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM _deleted_organogram_area_ids);
        SELECT COUNT(*) INTO _count FROM ""OrganogramAreaMarkerHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM _deleted_organogram_area_ids);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+OrganogramAreaMarkerHistory'; END IF;

        DELETE FROM ""OrganogramAreaHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM _deleted_organogram_area_ids);
        SELECT COUNT(*) INTO _count FROM ""OrganogramAreaHistory"" WHERE ""OrganogramAreaId"" IN (SELECT ""Id"" FROM _deleted_organogram_area_ids);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+OrganogramAreaHistory'; END IF;

        DELETE FROM ""OrganogramArea"" WHERE ""Id"" IN (SELECT ""Id"" FROM _deleted_organogram_area_ids);
        SELECT COUNT(*) INTO _count FROM ""OrganogramArea"" WHERE ""Id"" IN (SELECT ""Id"" FROM _deleted_organogram_area_ids);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+OrganogramArea'; END IF;

        DROP TABLE IF EXISTS _deleted_organogram_area_ids;

-- MAP
        DELETE FROM ""MapLinkedMap"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapLinkedMap"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapLinkedMap'; END IF;

        DELETE FROM ""MapEvent"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapEvent"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapEvent'; END IF;

        DELETE FROM ""MapLayer"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapLayer"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapLayer'; END IF;

        DELETE FROM ""MapElement"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapElement"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapElement'; END IF;

        DELETE FROM ""MapSetting"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapSetting"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapSetting'; END IF;

        DELETE FROM ""MapUserSetting"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapUserSetting"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapUserSetting'; END IF;

        DELETE FROM ""MapHistoricalVersion"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MapHistoricalVersion"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapHistoricalVersion'; END IF;

        DELETE FROM ""MapMarkerHistory""
        WHERE ""MapMarkerId"" IN (SELECT ""Id"" FROM ""MapMarker"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapMarkerHistory"" WHERE ""MapMarkerId"" IN (SELECT ""Id"" FROM ""MapMarker"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapMarkerHistory'; END IF;

        DELETE FROM ""MapMarker"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MapMarker"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapMarker'; END IF;

        DELETE FROM ""MapEventBuffer""
        WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        SELECT COUNT(*) INTO _count FROM ""MapEventBuffer"" WHERE ""MapId"" IN (SELECT ""Id"" FROM ""Map"" WHERE ""MissionId"" = _mission_id);
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapEventBuffer'; END IF;

        DELETE FROM ""Map"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""Map"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; END IF;

        DELETE FROM ""MapStreamLayerFeatures"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MapStreamLayerFeatures"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MapStreamLayerFeatures'; END IF;

-- MISSION
        DELETE FROM ""ElsMissionTakeOverHistory"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""ElsMissionTakeOverHistory"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+ElsMissionTakeOverHistory'; END IF;

        DELETE FROM ""MissionDepartmentData"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionDepartmentData"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionDepartmentData'; END IF;

        DELETE FROM ""MissionHistory"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionHistory"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionHistory'; END IF;

        DELETE FROM ""MissionChecklistState"" WHERE ""MissionId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""MissionChecklistState"" WHERE ""MissionId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+MissionChecklistState'; END IF;

        DELETE FROM ""OrganogramTemplateMission"" WHERE ""MissionTemplateId"" = _mission_id;
        SELECT COUNT(*) INTO _count FROM ""OrganogramTemplateMission"" WHERE ""MissionTemplateId"" = _mission_id;
        IF _count > 0 THEN _failed := true; _failed_step := _failed_step || '+OrganogramTemplateMission'; END IF;

        -- Only delete the mission if no data remains
        IF NOT _failed THEN
            DELETE FROM ""Mission"" WHERE ""Id"" = _mission_id;
        ELSE
            INSERT INTO temp_failed_mission_ids (""Id"", ""Step"") VALUES (_mission_id, _failed_step);
        END IF;

        _failed := false;
        _failed_step := '';

        PERFORM pg_sleep(0.05);
    END LOOP;
END
$$;

SELECT * FROM temp_failed_mission_ids;";
    }

    /// <summary>
    /// Re-reads the failure table that the mission delete script fills. PostgreSQL temp tables are
    /// visible only to the session that created them, so this must run on the same connection, and
    /// it errors if that script has not run there.
    /// </summary>
    public string GetSelectFailedMissionIdsSql()
    {
        return @"SELECT * FROM temp_failed_mission_ids;";
    }

    /// <summary>
    /// Deletes rows by id from any table. tableName goes inside double quotes, so its case is kept,
    /// and idsClause is spliced as-is: ("SimulationEvent", "'a','b'") gives DELETE FROM
    /// "SimulationEvent" where "Id" in ('a','b').
    /// </summary>
    public string GetDeleteSimulationEntitiesSql(string tableName, string idsClause)
    {
        return $@"DELETE FROM ""{tableName}"" where ""Id"" in ({idsClause})";
    }

    /// <summary>
    /// Fills temp_archive_mission_ids, whose column is lowercase id, with missions due for
    /// archiving. archiveDateParameter is appended verbatim after '&lt;', so it must be a SQL
    /// expression, such as a parameter name that the caller binds.
    /// </summary>
    public string GetSelectMissionIdsForArchivingSql(string archiveDateParameter)
    {
        // The CASE uses the first date that is set, in the order DeleteDate, LockDate, EndDate: a
        // mission with only LockDate and EndDate is judged by LockDate. If all three are NULL the
        // comparison is NULL and the mission is left out; so are missions with isElsTakenover
        // true. The INSERT adds to any rows already in the table, so a second run in the same
        // session repeats ids.
        return @"CREATE TEMP TABLE IF NOT EXISTS temp_archive_mission_ids (id uuid);
INSERT INTO temp_archive_mission_ids 
SELECT ""Id"" FROM ""Mission""
WHERE 
    ""isElsTakenover"" = false AND
       CASE WHEN ""DeleteDate"" IS NOT NULL THEN ""DeleteDate""
          WHEN ""LockDate"" IS NOT NULL THEN ""LockDate""
          ELSE ""EndDate""
     END < " + archiveDateParameter;
    }

    /// <summary>
    /// Deletes video stream URLs in one of two modes. The FormattableString keeps prefix as a
    /// format argument apart from the SQL text, so how it reaches the database is up to the
    /// consumer. It is matched with LIKE and needs its own wildcard, for example 'cam%'. Orphan
    /// mode does not use prefix.
    /// </summary>
    public FormattableString GetClearVideoStreamUrlsSql(string prefix, bool includeOrphans)
    {
        // Orphan mode removes every VideoStreamUrl that no ResourceStreamUrl references, whatever
        // its name.
        if (includeOrphans)
        {
            // The LEFT JOIN keeps URLs without a link row, and the IS NULL test selects exactly
            // those. Only the id column is read by the DELETE that follows.
            return $@"CREATE TEMP TABLE IF NOT EXISTS temp_rsu (id uuid, resource_stream_id uuid, video_stream_url_id uuid);
INSERT INTO temp_rsu 
SELECT vsu.""Id"", rsu.""ResourceStreamId"", rsu.""VideoStreamUrlId"" 
FROM ""VideoStreamUrl"" vsu 
LEFT JOIN ""ResourceStreamUrl"" rsu ON rsu.""VideoStreamUrlId"" = vsu.""Id"" 
WHERE rsu.""ResourceStreamId"" IS NULL;

DELETE FROM ""VideoStreamUrl"" WHERE ""Id"" IN (SELECT id FROM temp_rsu);
DROP TABLE IF EXISTS temp_rsu;";
        }

        // Default mode targets streams of resources that have a DeleteDate. It deletes their link
        // rows, then the streams, then the URLs those links used whose name matches prefix, and
        // finally any other unreferenced URL matching prefix. temp_rsu is filled before anything
        // is deleted, so the stream and URL ids are still known after their link rows are gone.
        return $@"CREATE TEMP TABLE IF NOT EXISTS temp_rsu (id uuid, resource_stream_id uuid, video_stream_url_id uuid);
INSERT INTO temp_rsu 
SELECT rsu.""Id"", rsu.""ResourceStreamId"", rsu.""VideoStreamUrlId"" 
FROM ""ResourceStreamUrl"" rsu 
WHERE rsu.""ResourceStreamId"" IN (
    SELECT ""Id"" FROM ""ResourceStream"" rs 
    WHERE rs.""ResourceId"" IN (
        SELECT ""Id"" FROM ""Resource"" r WHERE r.""DeleteDate"" IS NOT NULL
    )
);
DELETE FROM ""ResourceStreamUrl"" WHERE ""Id"" IN (SELECT id FROM temp_rsu);
DELETE FROM ""ResourceStream"" WHERE ""Id"" IN (SELECT resource_stream_id FROM temp_rsu);
DELETE FROM ""VideoStreamUrl"" WHERE ""Id"" IN (SELECT video_stream_url_id FROM temp_rsu) AND ""Name"" LIKE {prefix};
DELETE FROM ""VideoStreamUrl"" WHERE ""Id"" NOT IN (SELECT ""VideoStreamUrlId"" FROM ""ResourceStreamUrl"") AND ""Name"" LIKE {prefix};
DROP TABLE IF EXISTS temp_rsu;";
    }

    /// <summary>
    /// Returns a format string rather than final SQL: the doubled braces become literal {0} and
    /// {1}, which a later formatting step fills with the site id and the row limit.
    /// </summary>
    public string GetActiveDirectoryUserCacheDeleteSql(string tableName)
    {
        // A PostgreSQL DELETE has no LIMIT clause, so the subquery picks up to {1} physical row
        // ids (ctid) for the site, and the outer DELETE removes exactly those rows. Each execution
        // therefore removes at most {1} rows.
        return $@"DELETE FROM ""{tableName}"" WHERE ctid IN (SELECT ctid FROM ""{tableName}"" WHERE ""SiteId"" = {{0}} LIMIT {{1}})";
    }

    /// <summary>
    /// Deletes refresh tokens whose ExpirationDate is strictly earlier than date; a token expiring
    /// exactly at date is kept.
    /// </summary>
    public string GetDeleteExpiredUserRefreshTokensSql(DateTime date)
    {
        // The date is inlined as text to whole seconds, dropping fractional seconds, and
        // DateTime.Kind is ignored. The caller must therefore pass it in the same time basis as
        // the stored column.
        return $@" Delete FROM ""UserRefreshToken"" Where ""ExpirationDate"" < '{date:yyyy-MM-dd HH:mm:ss}'";
    }
}
