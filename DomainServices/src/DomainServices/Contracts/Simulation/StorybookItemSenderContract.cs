/*
 * Storybook view of a message sender, built from a SimulationMessageSender entity.
 */
using System;
using System.Linq;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Simulation;

public class StorybookItemSenderContract
{
    public MessageSenderKindEnum Type { get; set; }
    public Guid? RelatedObjectId { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public string? Text { get; set; }

    public StorybookItemSenderContract(SimulationMessageSender sender)
    {
        if (sender is null)
        {
            // A null sender throws at once instead of failing on the first property read.
            throw new ArgumentNullException(nameof(sender));
        }

        // Takes the first set id in the order role, mission resource, organogram area, department
        // station. For example, only RoleId set gives RoleId, and none set gives null.
        RelatedObjectId = new Guid?[] { sender.RoleId, sender.MissionResourceId, sender.OrganogramAreaId, sender.DepartmentStationId }.Where(x => x.HasValue).FirstOrDefault();
        Text = sender.Text;
        DepartmentStationId = sender.DepartmentStationId;
        Type = sender.GetMessageSenderKind();
    }
}
