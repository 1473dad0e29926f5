/*
 * Converts synchronization events to and from the JSON string sent through a queue. The
 * constructor wraps the event in a QueueMessage envelope and serializes it into Body; ToEvent
 * reads the envelope's Data and picks the event class from which keys it holds.
 */
using Common.Extensions;
using DomainServices.Contracts.Synchronization.Events;
using JsonSubTypes;
using MediatR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DomainServices.Contracts.Synchronization.Rabbit;

public class ConsumableMessage
{
    public string Body { get; }

    /// <summary>
    ///     Required for json serialization
    /// </summary>
    public ConsumableMessage(string body)
    {
        this.Body = body;
    }

    public ConsumableMessage(BaseSynchronizationEvent baseSynchronizationEvent)
    {
        if (baseSynchronizationEvent is BaseDocumentArchiveSynchronizationEvent baseDocumentArchiveEvent)
        {
            this.Body = JsonConvert.SerializeObject(new QueueMessage<BaseDocumentArchiveSynchronizationEvent>(baseDocumentArchiveEvent));
        }
        else if (baseSynchronizationEvent is BaseMissionSynchronizationEvent baseMissionSynchronizationEvent)
        {
            this.Body = JsonConvert.SerializeObject(new QueueMessage<BaseMissionSynchronizationEvent>(baseMissionSynchronizationEvent));
        }
        else
            this.Body = JsonConvert.SerializeObject(new QueueMessage<BaseSynchronizationEvent>(baseSynchronizationEvent));
    }

    public BaseSynchronizationEvent ToEvent()
    {
        // Data is read as a raw JObject first, so its keys can be inspected before a class is
        // chosen.
        var rabbitMessage = JsonConvert.DeserializeObject<QueueMessage<JObject>>(Body);
        // This check must come first: a document archive event also has a MissionId key, null or
        // not, so testing MissionId first would turn it into a mission event. A body whose Data
        // holds neither key becomes a plain base event.
        if (rabbitMessage.Data.ContainsKey("DocumentArchiveId"))
            return rabbitMessage.Data.ToObject<BaseDocumentArchiveSynchronizationEvent>();
        if (rabbitMessage.Data.ContainsKey("MissionId"))
            return rabbitMessage.Data.ToObject<BaseMissionSynchronizationEvent>();
        return rabbitMessage.Data.ToObject<BaseSynchronizationEvent>();
    }
}
