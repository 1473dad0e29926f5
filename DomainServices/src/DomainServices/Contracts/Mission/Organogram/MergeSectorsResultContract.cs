/*
 * Reports whether a sector merge succeeded and carries data for a structure-change message.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class MergeSectorsResultContract
    {
        public bool Success { get; set; }
        public StructureChangeMessageDataContract StructureChangeMessageData { get; set; }
    }
}
