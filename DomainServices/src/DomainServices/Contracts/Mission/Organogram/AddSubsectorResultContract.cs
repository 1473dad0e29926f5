/*
 * Result of adding a subsector: success flag, structure change message data and an optional
 * message.
 */
using DomainModel.Common;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class AddSubsectorResultContract
    {
        public bool Success { get; set; }
        public StructureChangeMessageDataContract StructureChangeMessageData { get; set; }
        public string? Message { get; set; }
    }
}
