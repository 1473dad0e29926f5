/*
 * Operation result for a sector deletion that also carries structure change message data.
 */
using DomainServices.Contracts.Common;
using Enums;

namespace DomainServices.Contracts.Mission.Organogram;

public class DeleteSectorResultContract : OperationResultContract
{
    public StructureChangeMessageDataContract StructureChangeMessageData { get; set; }
}
