/*
 * Change event carrying the receiver and sender lists available for a mission's message form,
 * scoped to a mission and optionally to a department station.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using System;

namespace DomainServices.Contracts.Messages.ReceiversAndSenders.ChangeEvents
{
    public class AvailableMessageReceiversAndSendersChangeEvent : ChangeEventBase
    {
        public GetMessageFormReceiversContract Receivers { get; set; }
        public GetMessageFormSendersContract Senders { get; set; }
        public Guid MissionId { get; set; }
        public Guid? DepartmentStationId { get; set; }

        public AvailableMessageReceiversAndSendersChangeEvent(
            Guid missionId, 
            Guid? departmentStationId, 
            GetMessageFormReceiversContract receivers,
            GetMessageFormSendersContract senders)
        {
            Receivers = receivers;
            Senders = senders;
            MissionId = missionId;
            DepartmentStationId = departmentStationId;
            // The action type is fixed to Update, so this constructor cannot produce an event with
            // any other action.
            ActionType = ActionTypeEnum.Update;
        }
    }
}
