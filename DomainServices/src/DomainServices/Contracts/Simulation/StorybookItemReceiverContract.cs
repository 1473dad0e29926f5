/*
 * Storybook view of a message receiver, built from a SimulationMessageReceiver entity.
 */
using System;
using System.Linq;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Simulation;

public class StorybookItemReceiverContract
{
    public MessageReceiverKindEnum Type { get; set; }
    public Guid? RelatedObjectId { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public string? Text { get; set; }

    public StorybookItemReceiverContract(SimulationMessageReceiver receiver)
    {
        // A null receiver throws at once instead of failing on the first property read.
        if (receiver is null)
        {
            throw new ArgumentNullException(nameof(receiver));
        }

        // Takes the first set id in the order role, mission resource, organogram area, department
        // station. For example, only MissionResourceId and DepartmentStationId set gives
        // MissionResourceId, and none set gives null.
        RelatedObjectId = new Guid?[] { receiver.RoleId, receiver.MissionResourceId, receiver.OrganogramAreaId, receiver.DepartmentStationId }.Where(x => x.HasValue).FirstOrDefault();
        Text = receiver.Text;
        DepartmentStationId = receiver.DepartmentStationId;
        Type = receiver.GetMessageReceiverKind();
    }
}
