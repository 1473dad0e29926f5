/*
 * Reduces a PlannedMessageSender to a kind, a single related object id, its department station id
 * and its text, the same way receivers are reduced.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Messages;

public class GetPlannedMessageSenderContract
{
    public MessageSenderKindEnum Type { get; set; }

    public Guid? RelatedObjectId { get; set; }
    
    public Guid? DepartmentStationId { get; set; }

    public string Text { get; set; }

    public GetPlannedMessageSenderContract(PlannedMessageSender sender)
    {
        if (sender == null)
            throw new ArgumentNullException(nameof(sender));
        
        // The first non-null id wins, in the order role, mission resource, organogram area,
        // department station; if all are null, RelatedObjectId stays null.
        var ids = new Guid?[] { sender.RoleId, sender.MissionResourceId, sender.OrganogramAreaId, sender.DepartmentStationId };
        RelatedObjectId = ids.Where(x => x.HasValue).FirstOrDefault();
        Text = sender.Text;
        DepartmentStationId = sender.DepartmentStationId;
        Type = sender.GetMessageSenderKind();
    }
}
