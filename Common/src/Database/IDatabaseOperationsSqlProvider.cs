/*
 * Declares the SQL that each database provider supplies for overview queries, deletions, archiving
 * selections, temp tables and token or cache cleanup. Most methods return raw SQL text and take
 * SQL fragments or names built by the caller.
 */
namespace Common.Database;

public interface IDatabaseOperationsSqlProvider
{
	string GetOverviewMessageContractsQuery(string groupKeyWhere);
	string GetDeleteUsersSql(string tempTableQuery, string currentUserId);
	string GetDeleteDepartmentStationsSql(string departmentIdsInClause);
	string GetDeleteLandmarkObjectSql();
	string GetDeleteMissionDataSql(string tempMissionIdsQuery);
	string GetDeleteSimulationEntitiesSql(string tableName, string idsClause);
	string GetSelectMissionIdsForArchivingSql(string archiveDateParameter);
	/// <summary>
	/// This is the only member that returns a FormattableString, which keeps the interpolated
	/// arguments separate from the format text.
	/// </summary>
	FormattableString GetClearVideoStreamUrlsSql(string prefix, bool includeOrphans);
	string GetActiveDirectoryUserCacheDeleteSql(string tableName);
	string GetDeleteExpiredUserRefreshTokensSql(DateTime date);
	string GetSelectIntoTempTableQuery(string selectQuery, string tempTableName);
	string GetSelectIntoTempTableQueryFromIds(IReadOnlyCollection<Guid> ids, string tempTableName);
	string GetSelectFailedMissionIdsSql();
}
