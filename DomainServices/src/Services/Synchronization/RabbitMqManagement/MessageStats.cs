/*
 * JSON models for the RabbitMQ management HTTP API's queue listing, bound by System.Text.Json
 * through snake_case property names. QueueInfo mirrors one queue entry, with nested MessageStats
 * and RateDetails holding per-second rates. QueueRates is a flat, init-only result that the
 * management service builds from a QueueInfo.
 */
using System.Text.Json.Serialization;

namespace Services.Synchronization.RabbitMqManagement;

public sealed class MessageStats
{
    /// <summary>
    /// Each details object, and message_stats itself, may be absent from the response, so all are
    /// nullable and callers must fall back.
    /// </summary>
    [JsonPropertyName("publish_details")]     public RateDetails? PublishDetails { get; set; }
    [JsonPropertyName("deliver_get_details")] public RateDetails? DeliverGetDetails { get; set; }
    [JsonPropertyName("ack_details")]         public RateDetails? AckDetails { get; set; }
    [JsonPropertyName("redeliver_details")]   public RateDetails? RedeliverDetails { get; set; }
}

public sealed class RateDetails
{
    [JsonPropertyName("rate")] public double Rate { get; set; }
}

public sealed class QueueInfo
{
    [JsonPropertyName("name")]                   public string Name { get; set; } = "";
    [JsonPropertyName("vhost")]                  public string VHost { get; set; } = "";

    /// <summary>
    /// Message counts are long to hold large backlogs; the ready and unacknowledged counts are
    /// separate fields alongside the total.
    /// </summary>
    [JsonPropertyName("messages")]               public long Messages { get; set; }
    [JsonPropertyName("messages_ready")]         public long MessagesReady { get; set; }
    [JsonPropertyName("messages_unacknowledged")]public long MessagesUnacknowledged { get; set; }

    [JsonPropertyName("consumers")]              public int Consumers { get; set; }

    [JsonPropertyName("message_stats")]          public MessageStats? MessageStats { get; set; }

    // Convenience
    [JsonIgnore] public double AckRate     => MessageStats?.AckDetails?.Rate ?? 0;
    /// <summary>
    /// JsonIgnore keeps these derived values out of serialized output. A missing stats block or
    /// details object yields 0, so 0 can mean either no traffic or no data.
    /// </summary>
    [JsonIgnore] public double PublishRate => MessageStats?.PublishDetails?.Rate ?? 0;
    [JsonIgnore] public double DeliverRate => MessageStats?.DeliverGetDetails?.Rate ?? 0;
}

public sealed class QueueRates
{
    /// <summary>
    /// This type has no JSON name attributes, so it serializes with its C# property names.
    /// </summary>
    public string Queue { get; init; } = "";
    public string VHost { get; init; } = "";

    public double PublishPerSec { get; init; }
    public double DeliverPerSec { get; init; }
    public double AckPerSec { get; init; }
    public double RedeliverPerSec { get; init; }

    public long Messages { get; init; }
    public long Ready { get; init; }
    public long Unacked { get; init; }

    public int Consumers { get; init; }
}
