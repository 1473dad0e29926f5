/*
 * Holds three database context names as public static strings that are not readonly.
 */
namespace Common.Constans;
public static class DBNames
{
	public static string COMMANDX_WEB_DBNAME = "CoreEntitiesContext";
	public static string COMMANDX_WEB_DOCUMENTS_DBNAME = "DocumentArchiveContext";
	public static string COMMANDX_WEB_LOGSNAME = "LogEntitiesContext";
}
