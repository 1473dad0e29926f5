/*
 * Keeps message-number assignment requests per site on top of the base job-items container,
 * returning each site's requests oldest first and keying new ones by their own key id.
 */
#nullable enable

namespace DomainServices.Services.Messages.Access;

using System;
using System.Collections.Generic;
using System.Linq;

using HostedService;

using Dto.Container.MessageNumbering;

using Interfaces.Messages.Access;

/// <inheritdoc cref="IAssignMessageNumberRequestContainer" />
public class AssignMessageNumberRequestContainer : BaseJobItemsContainer<AssignMessageNumberRequestDto>, IAssignMessageNumberRequestContainer
{
    public override IEnumerable<AssignMessageNumberRequestDto> GetAll(Guid siteId)
    {
        // Sorting by CreateDate and copying to a list evaluates the order once, here, instead of
        // on every enumeration by the caller.
        return base.GetAll(siteId)
                   .OrderBy(x => x.CreateDate)
                   .ToList();
    }

    /// <inheritdoc />
    public bool TryAdd(AssignMessageNumberRequestDto request)
    {
        return TryAdd(request.GetKeyId(), request);
    }
}
