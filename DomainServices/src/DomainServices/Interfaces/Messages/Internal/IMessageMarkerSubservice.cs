using DomainServices.Dto.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal;

/// <summary>
/// Subservice for managing message markers (Meldemarker)
/// </summary>
internal interface IMessageMarkerSubservice
{
    /// <summary>
    /// Get the current markers. There is only a few of them, because they are not available every time.
    /// </summary>
    Task<IEnumerable<MessageMarkerDto>> GetCurrentMarkersAsync(Guid missionId);

    /// <summary>
    /// Creates or updates marker for message
    /// </summary>
    Task AddMarkerHistoryEntryAsync(Guid messageId, bool sendNotification = true);

    /// <summary>
    /// Updates an existing marker for message
    /// </summary>
    Task UpdateMarkerAsync(UpdateMessageMarkerDto dto, DateTime? dateModified = null, bool updateHistory = true);

    /// <summary>
    /// Delete marker for message
    /// </summary>
    Task DeleteMarkerAsync(Guid messageId);
}
