/*
 * An add result that also returns structure change message data. The constructor passes id,
 * success and message to the base, with message defaulting to an empty string.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Mission.Organogram;

public class AddOrganogramResultContract : AddOperationResultContract
{
    public StructureChangeMessageDataContract StructureChangeMessageData { get; set; }


    public AddOrganogramResultContract(Guid id, bool success, StructureChangeMessageDataContract structureChangeMessageData, string message= "") : base(id, success, message)
    {
        StructureChangeMessageData = structureChangeMessageData;
    }
}
