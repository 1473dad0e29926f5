/*
 * Internal contract for one building step that applies itself to a given Message and returns
 * nothing.
 */
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.Messages;
using System.Linq.Expressions;

namespace DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions
{
    internal interface IMessageBuildingPartDefinition
    {
        void Apply(Message message);
    }
}
