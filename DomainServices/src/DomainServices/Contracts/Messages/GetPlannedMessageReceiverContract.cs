/*
 * Reduces a PlannedMessageReceiver to a kind, a single related object id, its department station
 * id and its text.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Messages;

public class GetPlannedMessageReceiverContract
{
    public MessageReceiverKindEnum Type { get; set; }

    public Guid? RelatedObjectId { get; set; }
    
    public Guid? DepartmentStationId { get; set; }

    public string Text { get; set; }

    public GetPlannedMessageReceiverContract(PlannedMessageReceiver receiver)
    {
        if (receiver == null)
            throw new ArgumentNullException(nameof(receiver));


        // RelatedObjectId takes the first non-null id in this order: role, mission resource,
        // organogram area, department station. For example, a receiver with both a role id and a
        // station id gets the role id. If all four are null, the result is null.
        var ids = new Guid?[] { receiver.RoleId, receiver.MissionResourceId, receiver.OrganogramAreaId, receiver.DepartmentStationId };
        RelatedObjectId = ids.Where(x => x.HasValue).FirstOrDefault();
        Text = receiver.Text;
        DepartmentStationId = receiver.DepartmentStationId;
        Type = receiver.GetMessageReceiverKind();
    }
}
