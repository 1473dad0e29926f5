/*
 * Settable sender shape with a Guid Id and a Name.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageSender
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
