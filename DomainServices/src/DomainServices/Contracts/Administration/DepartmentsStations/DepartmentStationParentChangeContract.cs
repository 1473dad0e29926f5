/*
 * Requests moving a department station under a new parent; the new parent id may be null.
 */
using System;
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Administration.DepartmentsStations
{
    public class DepartmentStationParentChangeContract
    {
        [TranslatedRequired]
        public Guid DepartmentStationId { get; set; }

        public Guid? NewParentDepartmentStationId { get; set; }
    }
}
