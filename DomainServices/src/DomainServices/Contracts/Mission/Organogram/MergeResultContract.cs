/*
 * Reports whether a merge succeeded and carries the data for a structure-change message.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class MergeResultContract
    {
        public bool Success { get; set; }
        public StructureChangeMessageDataContract StructureChangeMessageData { get; set; }
    }
}
