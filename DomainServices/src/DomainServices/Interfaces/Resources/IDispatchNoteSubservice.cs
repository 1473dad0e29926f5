/*
 * Internal contract for dispatch notes: a synchronous qualification check, sending one note, and
 * loading note data for several mission resources.
 */
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Resources;

internal interface IDispatchNoteSubservice
{
    bool CheckIfQualifiesForDispatchNote(CheckDispatchNoteQualificationContract contract);
    Task SendDispatchNote(SendDispatchNoteContract sendDispatchNoteContract);
    Task<IEnumerable<DispatchNoteDataContract>> GetDispatchNotesData(IEnumerable<Guid> missionResourceIds);
}
