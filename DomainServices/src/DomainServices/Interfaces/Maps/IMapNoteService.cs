/*
 * Declares senders for briefing, crisis alarm, press conference and general map notes, each
 * returning a Guid.
 */
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using System;
using System.Threading.Tasks;
using global::DomainServices.Contracts.Maps.MapNotes;

namespace DomainServices.Interfaces.Maps;

public interface IMapNoteService
{
    Task<Guid> SendBriefingNote(Guid missionId, DateTime? briefingTime);
    /// <summary>
    /// Unlike the briefing and conference times, the crisis alarm date is not nullable.
    /// </summary>
    Task<Guid> SendCrisisAlarmNote(Guid missionId, CrisisAlarmEnum alarmEnum, DateTime alarmDate);
    Task<Guid> SendPressConferenceNote(Guid missionId, string location, DateTime? conferenceTime);
    Task<Guid> SendMapNote(SendMapNoteContract sendMapNoteContract);
}
