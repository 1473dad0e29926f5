/*
 * Identifies the message marker to delete by its map id and message id.
 */
namespace DomainServices.Contracts.MapObjects.Messages;
public class DeleteMessageMarkerContract
{
    public Guid MapId { get; set; }
    public Guid MessageId { get; set; }
}
