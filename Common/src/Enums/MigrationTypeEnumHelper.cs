/*
 * Decides from their connection states whether CommandX and the document archive each need
 * creating or updating, and answers membership questions about the resulting MigrationTypeEnum.
 * Get folds the two states into one combined value. The Contains_ predicates then split that value
 * back into per-database create or update checks. The predicates build their sets on each call and
 * share no state.
 */
namespace Common.Enums;

/// <summary>
/// Should we migrate x or y, decided by the status of the 2 databases.
/// </summary>
public static class MigrationTypeEnumHelper
{
    public static MigrationTypeEnum Get(ConnectionForConfigurationEnum commandX, ConnectionForConfigurationEnum documentArchive)
    {
        // These are the three states meaning a database needs work. States matched by
        // ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists lead to a create; the others in this
        // list fall to the update branches.
        List<ConnectionForConfigurationEnum> connectionErrors = new()
        {
            ConnectionForConfigurationEnum.PendingMigrationsExists,
            ConnectionForConfigurationEnum.ConnectedToServerNoDb,
            ConnectionForConfigurationEnum.EmptyDatabaseAlreadyExists,
        };

        // Each flag is true when the state is outside that list, meaning that database needs
        // neither a create nor an update.
        bool commandXHasNoNormalState = !connectionErrors.Contains(commandX);
        bool documentArchiveHasNoNormalState = !connectionErrors.Contains(documentArchive);

        // Checks run from single-database cases to combined ones; each create case is tested
        // before its update case, because update is only the fallback once the create test fails.
        if (commandXHasNoNormalState && documentArchiveHasNoNormalState)
        {
            return MigrationTypeEnum.None;
        }

        else if (ConnectionForConfigurationEnumHelper.ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists(commandX) && documentArchiveHasNoNormalState)
        {
            return MigrationTypeEnum.CreateCommandX;
        }
        else if (documentArchiveHasNoNormalState)
        {
            // Reached when only commandX is in the list and the helper did not match it.
            return MigrationTypeEnum.UpdateCommandX;
        }

        else if (commandXHasNoNormalState && ConnectionForConfigurationEnumHelper.ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists(documentArchive))
        {
            return MigrationTypeEnum.CreateDocumentArchive;
        }
        else if (commandXHasNoNormalState)
        {
            // Reached when only documentArchive is in the list and the helper did not match it.
            return MigrationTypeEnum.UpdateDocumentArchive;
        }

        //Create CommandX and create Document Archive : both db is in error status
        else if (ConnectionForConfigurationEnumHelper.ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists(commandX) && ConnectionForConfigurationEnumHelper.ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists(documentArchive))
        {
            // From here on both databases are in the list, and the remaining branches pick create
            // or update for each.
            return MigrationTypeEnum.CreateCommandX_CreateDocumentArchive;
        }
        //Create commandX and Update document archive
        else if (ConnectionForConfigurationEnumHelper.ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists(commandX))
        {
            return MigrationTypeEnum.CreateCommandX_UpdateDocumentArchive;
        }
        //Update commandX and Create document Archive
        else if (ConnectionForConfigurationEnumHelper.ConnectedToServerNoDb_or_EmptyDatabaseAlreadyExists(documentArchive))
        {
            // Example: with commandX PendingMigrationsExists and documentArchive
            // ConnectedToServerNoDb, and the helper matching only the latter, every earlier check
            // fails and this branch returns; if neither matches, the method ends with
            // UpdateCommandX_UpdateDocumentArchive.
            return MigrationTypeEnum.UpdateCommandX_CreateDocumentArchive;
        }

        //Update commandX and Update document Archive
        return MigrationTypeEnum.UpdateCommandX_UpdateDocumentArchive;
    }

    /// <summary>
    /// Each Contains_ predicate tests membership in a fixed set of combined values, and None is in
    /// none of them.
    /// </summary>
    public static bool Contains_Update_CommnadX(MigrationTypeEnum t)
    {
        List<MigrationTypeEnum> powerTypesForCheck = new()
        {
            MigrationTypeEnum.UpdateCommandX,
            MigrationTypeEnum.UpdateCommandX_CreateDocumentArchive,
            MigrationTypeEnum.UpdateCommandX_UpdateDocumentArchive
        };

        return powerTypesForCheck.Contains(t);
    }

    public static bool Contains_Update_DocumentArchive(MigrationTypeEnum t)
    {
        List<MigrationTypeEnum> powerTypesForCheck = new()
        {

            MigrationTypeEnum.UpdateDocumentArchive,
            MigrationTypeEnum.CreateCommandX_UpdateDocumentArchive,
            MigrationTypeEnum.UpdateCommandX_UpdateDocumentArchive
        };

        return powerTypesForCheck.Contains(t);
    }

    public static bool Contains_Create_CommnadX(MigrationTypeEnum t)
    {
        List<MigrationTypeEnum> powerTypesForCheck = new()
        {
            MigrationTypeEnum.CreateCommandX,
            MigrationTypeEnum.CreateCommandX_CreateDocumentArchive,
            MigrationTypeEnum.CreateCommandX_UpdateDocumentArchive,

        };

        return powerTypesForCheck.Contains(t);
    }

    public static bool Contains_Create_DocumentArchive(MigrationTypeEnum t)
    {
        List<MigrationTypeEnum> powerTypesForCheck = new()
        {
            MigrationTypeEnum.CreateDocumentArchive,
            MigrationTypeEnum.CreateCommandX_CreateDocumentArchive,
            MigrationTypeEnum.UpdateCommandX_CreateDocumentArchive
        };

        return powerTypesForCheck.Contains(t);
    }

    /// <summary>
    /// Union of the create and update sets for CommandX, covering every value that touches
    /// CommandX.
    /// </summary>
    public static bool Contains_CommandX(MigrationTypeEnum t)
    {
        List<MigrationTypeEnum> powerTypesForCheck = new()
        {
            MigrationTypeEnum.CreateCommandX,
            MigrationTypeEnum.UpdateCommandX,

            MigrationTypeEnum.CreateCommandX_CreateDocumentArchive,
            MigrationTypeEnum.CreateCommandX_UpdateDocumentArchive,
            MigrationTypeEnum.UpdateCommandX_CreateDocumentArchive,
            MigrationTypeEnum.UpdateCommandX_UpdateDocumentArchive,

        };
        return powerTypesForCheck.Contains(t);
    }
    /// <summary>
    /// Union of the create and update sets for the document archive.
    /// </summary>
    public static bool Contains_DocumentArchive(MigrationTypeEnum t)
    {
        List<MigrationTypeEnum> powerTypesForCheck = new()
        {
            MigrationTypeEnum.CreateDocumentArchive,
            MigrationTypeEnum.UpdateDocumentArchive,

            MigrationTypeEnum.CreateCommandX_CreateDocumentArchive,
            MigrationTypeEnum.CreateCommandX_UpdateDocumentArchive,
            MigrationTypeEnum.UpdateCommandX_CreateDocumentArchive,
            MigrationTypeEnum.UpdateCommandX_UpdateDocumentArchive
        };

        return powerTypesForCheck.Contains(t);
    }
}
