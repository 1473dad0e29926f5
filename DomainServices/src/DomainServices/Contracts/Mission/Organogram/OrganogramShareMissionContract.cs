/*
 * Sets the mission share status of one organogram area; both fields carry the translated required
 * validation attribute.
 */
using System;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Organogram;

public class OrganogramShareMissionContract
{
    [TranslatedRequiredAttribute]
    public Guid OrganogramAreaId { get; set; }

    [TranslatedRequiredAttribute]
    public MissionShareStatusEnum ShareStatus { get; set; }
}
