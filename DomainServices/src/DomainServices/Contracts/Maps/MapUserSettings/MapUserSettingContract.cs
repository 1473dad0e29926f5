/*
 * Per-user map setting that may or may not have an Id yet, and ToUpdateContract turns a stored one
 * into an update request.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.MapUserSettings;

public class MapUserSettingContract
{
    public Guid? Id { get; set; }
    public Guid MapId { get; set; }
    public MapUserSettingEnum SettingType { get; set; }
    public string JsonData { get; set; }

    /// <summary>
    /// Throws InvalidOperationException when Id is missing, and carries over only Id and JsonData
    /// while dropping MapId and SettingType.
    /// </summary>
    public UpdateMapUserSettingContract ToUpdateContract()
    {
        if (!Id.HasValue)
        {
            throw new InvalidOperationException("Cannot create UpdateMapUserContract from MapUserContract without id");
        }
        return new UpdateMapUserSettingContract()
        {
            Id = Id.Value,
            JsonData = JsonData
        };
    }
}
