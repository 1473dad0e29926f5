/*
 * Event carried between synchronization sites: ids, category and type, headers, a retry count, the
 * session, and a contract payload held as a JSON string. Callers either create a new event from a
 * contract object or rebuild a stored one from its JSON, then serialize it with ToJson.
 */
using Common.Enums.EntityEnums;
using Common;
using DomainServices.Contracts.Security;
using Newtonsoft.Json;
using Common.Extensions;

namespace DomainServices.Contracts.Synchronization.Events;

public class BaseSynchronizationEvent
{
    public List<string> Headers { get; set; } = new();

    public Guid Id { get; set; }

    public int Attempts { get; set; }

    public Guid? SiteId { get; set; }

    /// <summary>
    /// Kontrakt ulozeny jako string
    /// </summary>
    public object Contract
    {
        // Each read turns ContractJson into a new object through JsonHelper, and each write
        // replaces the string. Because ContractJson is JsonIgnore, serialized output carries the
        // payload only through this property, and reading that output back calls this setter,
        // which restores ContractJson.
        get { return JsonHelper.ToObjectOrNull(ContractJson); }
        set { ContractJson = JsonHelper.ToJsonOrNull(value); }
    }

    /// <summary>
    /// kontrakt, ktory bol ulozeny vo formate json
    /// </summary>
    [JsonIgnore]
    public string ContractJson { get; private set; }

    public Guid? Key { get; set; }

    public UserSessionContract CurrentSession { get; set; }

    public string CustomClientName { get; set; }

    public SynchronizationEventType EventType { get; set; }

    public SynchronizationEventCategory EventCategory { get; set; }

    public DateTime PublishDate { get; set; }

    public string ContractType { get; set; }

    public BaseSynchronizationEvent()
    {
        
    }

    public BaseSynchronizationEvent(SynchronizationEventType eventType,
        SynchronizationEventCategory eventCategory, object contract, Guid? key, Guid? siteId)
    {
        if (contract == null)
            throw new ArgumentException(nameof(contract));
        // The runtime type's full name is kept alongside the JSON, since the JSON alone does not
        // record the payload's class.
        ContractType = contract?.GetType().FullName;
        Id = Guid.NewGuid();
        SiteId = siteId;
        Key = key;
        Contract = contract;
        EventType = eventType;
        EventCategory = eventCategory;
        // Stamped in UTC at creation; the rebuild constructor keeps the original date instead.
        PublishDate = DateTime.UtcNow;
    }

    public BaseSynchronizationEvent(Guid id, SynchronizationEventType eventType, SynchronizationEventCategory eventCategory,
        string contractJson, DateTime publishDate)
    {
        // A stored event must come with its contract JSON; a null or empty string is rejected
        // before any field is set.
        if (contractJson.IsNullOrEmpty())
        {
            throw new ArgumentException(nameof(contractJson));
        }

        Id = id;
        ContractJson = contractJson;
        EventType = eventType;
        EventCategory = eventCategory;
        PublishDate = publishDate;
    }

    public string ToJson()
    {
        // Serializes the whole event, including Headers and Attempts; ContractJson is omitted and
        // the payload appears under Contract.
        return JsonConvert.SerializeObject(this);
    }

}
