/*
 * Values start at 1, and SettingsProcessorFileService maps these same numbers to provider names.
 */
namespace MiviZo.SettingsProcessor.Enums;

public enum DatabaseTypeEnum
{
    SqlServer = 1,
    LocalDB = 2,
    PostgreSQL = 3
}
