/*
 * Update request for a per-user map setting, holding its Id and new JSON.
 */
using System;

namespace DomainServices.Contracts.Maps.MapUserSettings;

public class UpdateMapUserSettingContract
{
    public Guid Id { get; set; }
    public string JsonData { get; set; }
}
