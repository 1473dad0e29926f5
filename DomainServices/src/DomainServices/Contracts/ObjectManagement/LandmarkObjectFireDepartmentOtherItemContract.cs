/*
 * One entry of a fire department contract's OtherItems list, with optional id, header and notes.
 */
using System;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectFireDepartmentOtherItemContract
    {
        public Guid? Id { get; set; }
        public string? Header { get; set; }
        public string? Notes { get; set; }
    }
}
