/*
 * Department receiver that reports kind Department and nests further receivers in Children, which
 * starts as an empty list.
 */
using Common.Enums.EntityEnums;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageDepartmentReceiverContract : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.Department;

        public List<MessageReceiverContract> Children { get; set; } = new();
    }
}
