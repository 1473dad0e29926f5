/*
 * Narrows the base existence filter to an optional department station and a list of role ids,
 * which may contain nulls.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.MessageExistence;

public class MessageExistenceForSpecificRolesFilterContract: MessageExistenceFilterContract
{
    public Guid? DepartmentStationId { get; set; }

    public List<Guid?> RolesIds { get; set; }
}
