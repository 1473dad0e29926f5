/*
 * Message building part that turns a list of role ids into the message's favourite-for-role
 * entries when applied.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;
using System.Collections.Generic;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

public class MessageFavouriteForRolesDefinition : IMessageBuildingPartDefinition
{
    public Guid[] FavouriteForRoleIds { get; }

    public MessageFavouriteForRolesDefinition(Guid[] favouriteForRoleIds)
    {
        FavouriteForRoleIds = favouriteForRoleIds;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        // A null or empty id array leaves FavouriteForRoles untouched. Otherwise the collection is
        // replaced, not appended to, so entries already on the message are dropped; for example,
        // ids {A, B} yield exactly two entries with RoleId A and B.
        if (FavouriteForRoleIds is
            {
                Length: > 0,
            })
        {
            message.FavouriteForRoles = new List<MessageFavouriteForRole>();
            // Duplicate ids are not filtered, so each one adds its own entry.
            foreach (var guid in FavouriteForRoleIds)
            {
                message.FavouriteForRoles.Add(new MessageFavouriteForRole
                                              {
                                                  RoleId = guid,
                                              });
            }
        }
    }
}
