/*
 * Adds multiple victims to a mission in synchronization, pairing the add request with per-victim
 * ids.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Synchronization.Mission;
using MediatR;
using DomainServices.Contracts.Common;
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization.Mission;

public class AddMultipleVictimsSynchronizationContract
{
    public AddMultipleVictimsContract AddMultipleVictimsContract { get; set; }
    public List<VictimForAddMultipleSynchronizationContract> MultipleVictimsSynchronizationInfo { get; set; }
}

/// <summary>
/// One victim's synchronization data: its id, triage type, optional gender-age value and Number.
/// </summary>
public class VictimForAddMultipleSynchronizationContract
{
    public Guid Id { get; set; }
    public VictimTriageEnum TriageType { get; set; }
    public VictimGenderAgeEnum? GenderAge { get; set; }
    public int Number { get; set; }
}
