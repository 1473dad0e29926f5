/*
 * Builds one SQL Server batch that removes a set of department stations. It first sets to NULL
 * each listed column in other tables that holds one of the given ids, then deletes the link,
 * filter and settings rows keyed by those ids, and finally deletes the DepartmentStation rows
 * themselves. The caller passes the ids as ready-made text for an IN list, and that same text is
 * pasted into every statement, so each statement acts on the same set.
 */
using Common.Database;

namespace DomainModel.Migrations.SqlServer;

/// <summary>
/// Supplies SQL Server text behind the IDatabaseOperationsSqlProvider contract. This part holds
/// only the department-station removal batch and keeps no state.
/// </summary>
internal class SqlServerOperationsSqlProvider : IDatabaseOperationsSqlProvider
{
    /// <summary>
    /// departmentIdsInClause is placed verbatim between the parentheses of each IN, so it must
    /// already be valid SQL, such as a comma-separated list of quoted id literals. Nothing here
    /// parameterizes, escapes or checks it. An empty string yields IN (), which SQL Server rejects
    /// as a syntax error.
    /// </summary>
    public string GetDeleteDepartmentStationsSql(string departmentIdsInClause)
    {
        // The order of steps matters. The UPDATE statements detach rows that merely point at a
        // station, so messages, resources, organogram areas, maps, missions and tokens survive.
        // The DELETE statements then remove rows that exist only for a station, and
        // DepartmentStation goes last, once no listed table still names a removed id. Some tables
        // keep the id in columns named DepartmentId, CreatorDepartmentId or
        // PoliceOrganogramDepartmentId, and these are matched against the same list.
        return $@"
UPDATE SimulationMessageReceiver SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE SimulationMessageSender SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE PlannedMessageReceiver SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE PlannedMessageSender SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MessageReceiver SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MessageSender SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MessageReceiverGroupMember SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE Message SET CreatorDepartmentStationId = NULL WHERE CreatorDepartmentStationId IN ({departmentIdsInClause});

UPDATE ResourceGroupTemplate SET DepartmentId = NULL WHERE DepartmentId IN ({departmentIdsInClause});
UPDATE ResourceHistory SET DepartmentId = NULL WHERE DepartmentId IN ({departmentIdsInClause});
UPDATE Resource SET DepartmentId = NULL WHERE DepartmentId IN ({departmentIdsInClause});

UPDATE OrganogramAreaPredefinedData SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE OrganogramAreaHistory SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE OrganogramArea SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MissionEnforcementInformation SET PoliceOrganogramDepartmentId = NULL WHERE PoliceOrganogramDepartmentId IN ({departmentIdsInClause});

UPDATE MapHistoricalVersion SET CreatorDepartmentId = NULL WHERE CreatorDepartmentId IN ({departmentIdsInClause});
UPDATE Map SET CreatorDepartmentId = NULL WHERE CreatorDepartmentId IN ({departmentIdsInClause});

UPDATE CrmTask SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MissionChecklistState SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE MissionShareConfiguration SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE Mission SET MainDepartmentStationId = NULL WHERE MainDepartmentStationId IN ({departmentIdsInClause});
UPDATE Mission SET PoliceOrganogramDepartmentId = NULL WHERE PoliceOrganogramDepartmentId IN ({departmentIdsInClause});
UPDATE Mission SET CreatorDepartmentId = NULL WHERE CreatorDepartmentId IN ({departmentIdsInClause});
UPDATE MissionDepartmentData SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});
UPDATE SecurityToken SET DepartmentStationId = NULL WHERE DepartmentStationId IN ({departmentIdsInClause});

DELETE FROM UserDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM DepartmentStationActiveDirectoryGroup WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM Filter WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM DepartmentSetting WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM ResourceTypeDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM SynchronizationMasterClientDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM SynchronizationClientAvailableDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM RoleDepartmentStation WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM MobileDeviceDepartment WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM LandmarkObjectShareConfiguration WHERE DepartmentStationId IN ({departmentIdsInClause});
DELETE FROM DepartmentStation WHERE Id IN ({departmentIdsInClause});";
    }
}
