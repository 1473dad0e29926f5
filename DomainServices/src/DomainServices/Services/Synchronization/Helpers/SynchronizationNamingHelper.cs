/*
 * Supplies the fixed names of the message exchanges and queues used by synchronization. Exchange
 * names are constant strings. Per-client queue names are built by appending one of the private
 * suffix fields to the client name, and GetClientNameFromQueueName reverses this for the personal
 * and offline suffixes only.
 */
namespace DomainServices.Services.Synchronization.Helpers;

public static class SynchronizationNamingHelper
{
    public static string GetSessionExchangeName()
    {
        return "session";
    }

    public static string GetToClientsSessionHeaderExchangeName()
    {
        return "toClients_session";
    }

    public static string GetToMasterSessionHeaderExchangeName()
    {
        return "toMaster_session";
    }

    public static string GetToClientsHeaderExchangeName()
    {
        return "toClients";
    }

    public static string GetToMasterHeaderExchangeName()
    {
        return "toMaster";
    }
    public static string GetDocsToMasterHeaderExchangeName()
    {
        return "docsToMaster";
    }
    


    public static string GetDocsToClientsHeaderExchangeName()
    {
        return "docsToClients";
    }

    /// <summary>
    /// The heartbeat exchange and the heartbeat queue share the same system_heartbeat name.
    /// </summary>
    public static string GetSystemHeartbeatExchangeName()
    {
        return system_heartbeat;
    }
    
    public static string GetSystemHeartbeatQueueName()
    {
        return system_heartbeat;
    }

    public static string GetMasterNackHeaderExchangeName()
    {
        return "masterNacks";
    }

    public static string GetClientsNackHeaderExchangeName()
    {
        return "clientsNacks";
    }

    public static string GetGlobalExchangeName()
    {
        return "global";
    }

    public static string GetApiResourceUpdateExchangeName()
    {
        return "apiResourceUpdate";
    }

    /// <summary>
    /// For client "siteA" this yields "siteA_offline".
    /// </summary>
    public static string GetOfflineQueueName(string clientName)
    {
        return $"{clientName}{offlienSuffix}";
    }

    public static string GetPersonalSessionQueueName(string clientName)
    {
        return $"{clientName}{sessionSuffix}";
    }

    public static string GetPersonalMasterSessionQueueName(string clientName)
    {
        return $"{clientName}{master_sessionSuffix}";
    }

    public static string GetPersonalQueueName(string clientName)
    {
        return $"{clientName}{personalSuffix}";
    }

    /// <summary>
    /// Checks the personal suffix first, then the offline one, and removes at most one suffix.
    /// "siteA_personal" and "siteA_offline" both give "siteA", while "siteA_session" or any other
    /// name comes back unchanged. A null queue name throws on EndsWith.
    /// </summary>
    public static string GetClientNameFromQueueName(string queueName)
    {
        if(queueName.EndsWith(personalSuffix))
            return queueName.Substring(0, queueName.Length - personalSuffix.Length);

        if(queueName.EndsWith(offlienSuffix))
            return queueName.Substring(0, queueName.Length - offlienSuffix.Length);

        return queueName;
    }

    public static string GetPersonalFailedMessageQueueName(string clientName)
    {
        return $"{clientName}{personal_failedSuffix}";
    }

    public static string GetPersonalMasterFailedMessageQueueName(string clientName)
    {
        return $"{clientName}{master_failedSuffix}";
    }

    /// <summary>
    /// A new Guid is appended on every call, so repeated calls for the same client give different
    /// names, for example "siteA_" followed by a hyphenated 36-character Guid.
    /// </summary>
    public static string GetUniqueQueueForClient(string clientName)
    {
        return $"{clientName}_{Guid.NewGuid()}";
    }

    public static string GetInitialQueueForClient(string clientName)
    {
        return $"{clientName}{initialSuffix}";
    }

    /// <summary>
    /// The mission queue name is just the Guid's default hyphenated text, with no prefix or suffix.
    /// </summary>
    public static string GetMissionEventQueueName(Guid missionId)
    {
        return $"{missionId}";
    }

    public static string GetMissionInitialInternalQueueName(Guid missionId)
    {
        // Uses the same _initial suffix as the per-client initial queue, applied to the mission
        // Guid text.
        return $"{missionId}{initialSuffix}";
    }

    public static string GetGlobalInternalQueueName()
    {
        return "global_internal_queue";
    }

    public static string AllClientsString = "AllClients";

    #region files

    public static string GetPersonalFilePublishQueueName(string clientName)
    {
        return $"{clientName}{fileSuffix}";
    }

    public static string GetPersonalMasterFilePublishQueueName(string clientName)
    {
        return $"{clientName}{master_fileSuffix}";
    }

    #endregion
    #region api_resource_update

    public static string GetPersonalApiResourceUpdateQueueName(string clientName)
    {
        return $"{clientName}{personal_apiResourceUpdateSuffix}";
    }
    #endregion

    /// <summary>
    /// Suffixes are appended directly after the client name, so each one starts with an underscore
    /// to separate it from the name.
    /// </summary>
    private static string offlienSuffix = "_offline";

    private static string sessionSuffix = "_session";
    private static string fileSuffix = "_documents";
    private static string master_fileSuffix = "_toMaster_documents";

    private static string personalSuffix = "_personal";
    private static string faildPersonalSuffix = "_personal";
    private static string initialSuffix = "_initial";
    /// <summary>
    /// Master-bound queues use the _toMaster_ or _master_ forms. This keeps them apart from the
    /// client-bound _session, _documents and _personal_nack names.
    /// </summary>
    private static string master_sessionSuffix = "_toMaster_session";
    private static string master_failedSuffix = "_master_nack";
    private static string personal_failedSuffix = "_personal_nack";
    private static string system_heartbeat = "system_heartbeat";
    private static string personal_apiResourceUpdateSuffix = "_apiResourceUpdate";

    public static string GetPrimaryNodeName()
    {
        return "Primary";
    }
}
