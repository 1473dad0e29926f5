/*
 * Responsible-role entry reporting kind Role, without the extra fields of
 * MessageRoleReceiverContract.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages.Receivers;

namespace DomainServices.Contracts.Messages
{
    public class SimulationMessageResponsibleRoleContrat : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.Role;
    }
}
